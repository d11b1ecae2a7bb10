namespace VellaDor.Zombie.Battle
{
	/// <summary>
	/// What the main game asks of the battle.
	/// </summary>
	public interface IBattleGameBridge
	{
		/// <summary>
		/// Whether a battle is being fought now.
		/// </summary>
		bool IsFighting { get; }
	}

	/// <summary>
	/// Reads the battle's state from the game state: a battle is fought while the game is in it.
	/// </summary>
	public class BattleGameBridge : IBattleGameBridge
	{
		[Inject]
		public IGlobalGameState gameState { get; set; }

		public bool IsFighting
		{
			get { return gameState.currentState == GameState.Battle; }
		}
	}
}
