/*
 * Gathers string constants for save keys and file names in one static class. Most are plain names;
 * several join PLAYER_DATA_FILE with a ?tag= suffix, and the three FlatBuffers names start with a
 * slash. Every member is const, so each value is copied into callers at compile time and changing
 * one means rebuilding them.
 */
namespace VellaDor.Zombie.Controller {
	public static class SaveGameKeyManager {
		public const string VERSION_TWO_DATA = "version2_data";
		public const string ROOM_DATA = "RoomData";
		public const string PLAYER_DATA_FILE = "data.alley";
		/// <summary>
		/// Evaluates to "data.alley?tag=PL"; TUTORIAL_STEP, LAST_TIME_PLAYED and the other tagged
		/// keys follow the same pattern with their own tag.
		/// </summary>
		public const string PLAYER_DATA = PLAYER_DATA_FILE + "?tag=PL";
		public const string PLAYER_DATA_FLATBUFFERS = "/playerdata.flatbuffers";
		public const string ROOM_DATA_FLATBUFFERS = "/roomdata.flatbuffers";
		public const string WEAPON_AND_ABILITY_DATA_FLATBUFFERS = "/weaponandability.flatbuffers";
		public const string TUTORIAL_STEP = PLAYER_DATA_FILE + "?tag=T_T_S";
		public const string TUTORIAL_STEP_SURVIVOR = PLAYER_DATA_FILE + "?tag=T_T_S_SU";
		public const string LAST_TIME_PLAYED = PLAYER_DATA_FILE + "?tag=LTP";
		public const string ALREADY_OPENED_GAME = PLAYER_DATA_FILE + "?tag=AOG";
		public const string BUTTON_ENABLE = PLAYER_DATA_FILE + "?tag=BTN_EN";
		/// <summary>
		/// Uses its own file name, serverData.alley, rather than PLAYER_DATA_FILE, with the same
		/// ?tag= form.
		/// </summary>
		public const string SERVER_DATA = "serverData.alley?tag=server";
		public const string ROOM_FILE = "Room";
		public const string PUSH_DATA_DONE = "PushDataDone";
		public const string ACCEPT_PUSH_DATA_TO_SERVER = "CanPushDataToServer";
		public const string FORCE_PUSH_DATA_TO_SERVER = "ForcePushDataToServer";
		public const string ALLOW_USING_SERVER_DATA = "AllowUsingServerData";
		public const string FIRST_TIME_LOGIN_TO_GAMECENTER = "FirstTimeLoginToGameCenter";

		public const string POST_PROCESS_DATA = "post_process_data";

		public const string TUTORIAL_BLUEPRINT = "TUTORIAL_BLUEPRINT";

		public const string FIRST_BATTLE = "first_battle";
		public const string FIRST_LOAD_FLATBUFFERS = "FirstLoadFlatBuffers";
		public const string VERIFIED_BLUEPRINT = "blueprint_verified";
		public const string PLAYER_LEVEL = "player_level";
		public const string PLAYER_GAS = "player_gas";

		public const string SEND_DEVICE_INFO = "send_device_info";
        public const string GAME_CENTER_ID = "game_center_id";
	}
}
