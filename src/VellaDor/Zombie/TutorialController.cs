using System;
using VellaDor.Utils;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Where the player is in the tutorial.
	/// </summary>
	public class TutorialController
	{
		[Inject]
		public IPlayerData playerData { get; set; }

		/// <summary>
		/// Whether the whole tutorial has been played, as the saved progress says.
		/// </summary>
		public bool IsDone
		{
			get { return playerData.Tutorial.IsDone; }
		}

		/// <summary>
		/// Whether a tutorial step is running now.
		/// </summary>
		public bool IsInTutorial { get; set; }

		/// <summary>
		/// The TutorialStepName number of the step reached.
		/// </summary>
		public int currentIndex { get; set; }

		/// <summary>
		/// Called when the last step of the tutorial ends.
		/// </summary>
		public Action OnTutorialFinished;

		[PostConstruct]
		public void PostConstruct()
		{
			ServiceLocator.Set(this);
		}
	}
}
