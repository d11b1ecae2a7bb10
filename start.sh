#!/usr/bin/env bash
# Starts the game: builds once, starts the game server stand-in, runs the host with this script's standard input,
# and stops the server when the host exits. Example: printf 'wait 5\nplayer\nquit\n' | ./start.sh
#
# Settings: GAME_SERVER_URL (default http://127.0.0.1:5080/; the server listens on its port), GAME_DATA_DIR (the
# game's PlayerPrefs and saves; default host/bin/Debug/net10.0/data), GAME_SERVER_DATA (what the server keeps;
# default stubs/GameServer/bin/data).
set -euo pipefail
cd "$(dirname "$0")"

export GAME_SERVER_URL="${GAME_SERVER_URL:-http://127.0.0.1:5080/}"
address="${GAME_SERVER_URL#*://}"
address="${address%%/*}"
if [[ "$address" == *:* ]]; then
	port="${address##*:}"
else
	port=80
fi
server_data="${GAME_SERVER_DATA:-stubs/GameServer/bin/data}"
mkdir -p "$server_data"
server_log="$server_data/server.log"

dotnet build --nologo -v q host/Host.csproj >&2
dotnet build --nologo -v q stubs/GameServer/GameServer.csproj >&2

dotnet run --project stubs/GameServer --no-build -- --port "$port" --data "$server_data" >"$server_log" 2>&1 &
server_pid=$!
trap 'kill "$server_pid" 2>/dev/null || true; wait "$server_pid" 2>/dev/null || true' EXIT

for _ in $(seq 600); do
	if grep -q "listening" "$server_log"; then
		break
	fi
	if ! kill -0 "$server_pid" 2>/dev/null; then
		echo "the game server did not start:" >&2
		cat "$server_log" >&2
		exit 1
	fi
	sleep 0.1
done
if ! grep -q "listening" "$server_log"; then
	echo "the game server did not say it is listening within 60 s (log: $server_log)" >&2
	exit 1
fi
echo "game server on port $port (log: $server_log)" >&2

dotnet run --project host --no-build
