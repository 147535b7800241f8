/*
 * Three outcomes for a request: none yet, success, or error.
 */
namespace NORMEVO
{
	public enum RequestStatus
	{
		None = 0,
		OK = 1,
		Error = 2
	}
}
