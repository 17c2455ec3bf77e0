/*
 * Defines five values; SMS to OUTLOOK take 0 to 3 implicitly, while MAIL is explicitly -1.
 */
namespace Shared.Sydero.Dashboard
{
	public enum DAType
	{
		SMS, 
		WDMAIL,
		GMAIL, 
		OUTLOOK,
		MAIL = -1
	}


}
