/*
 * Defines three values, BUZZ, PERS and OTHER, implicitly numbered 0 to 2.
 */
namespace Shared.Sydero.Dashboard
{
	public enum DACType
	{
		BUZZ, PERS, OTHER
	}


}
