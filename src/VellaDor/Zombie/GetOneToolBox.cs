/*
 * Plain data record pairing a name with a float rate.
 */
namespace VellaDor.Zombie
{
	public class GetOneToolBox
	{
		public string name;
		public float rate;

		public GetOneToolBox()
		{
		}
	}
}
