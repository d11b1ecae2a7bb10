namespace VellaDor.HTTP
{
	/// <summary>
	/// Base of every answer the server sends and of the objects nested in one; filled from the
	/// answer's JSON by field name.
	/// </summary>
	public abstract class BaseResponse
	{
	}
}
