/*
 * Declares two callbacks, one for a left swipe and one for a right swipe.
 */
namespace Shared.Sydero.Android
{
	public interface swipei
	{
		void onSwipeLeft();
		void onSwipeRight();
	}
}
