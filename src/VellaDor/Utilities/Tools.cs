namespace VellaDor.Utilities
{
	/// <summary>
	/// Reflection helpers.
	/// </summary>
	public static class Tools
	{
		/// <summary>
		/// The value of the named public property of obj.
		/// </summary>
		public static object GetPropValue(object obj, string propName)
		{
			return obj.GetType().GetProperty(propName).GetValue(obj, null);
		}
	}
}
