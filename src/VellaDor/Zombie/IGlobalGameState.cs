/*
 * Holds one read-write GameState value as the current game state.
 */
namespace VellaDor.Zombie {
	public interface IGlobalGameState {
		GameState currentState { get; set; }
	}
}
