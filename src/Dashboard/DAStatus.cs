/*
 * Defines three values, Read, BRead and BUnread, implicitly numbered 0 to 2.
 */
namespace Shared.Sydero.Dashboard
{
	public enum DAStatus
	{
		Read, BRead, BUnread
	}


}
