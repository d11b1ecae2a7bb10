/*
 * The HTTP verbs a request reports through its Method: GET or POST.
 */
namespace VellaDor.HTTP
{
	public enum HTTPMethods
	{
		GET,
		POST,
	}
}
