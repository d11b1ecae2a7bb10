namespace VellaDor.Zombie.Model.BluePrint
{
	/// <summary>
	/// Blueprint tuning of GlobalGameConfig.
	/// </summary>
	public class BluePrintConfig
	{
	}

	/// <summary>
	/// Blueprint drop rates of GlobalGameConfig.
	/// </summary>
	public class BluePrintDropRate
	{
	}
}
