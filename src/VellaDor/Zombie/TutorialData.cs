/*
 * Holds a tutorial message string and an integer reward.
 */
namespace VellaDor.Zombie
{
	public class TutorialData
	{
        public string message;
        public int reward;
	}
}
