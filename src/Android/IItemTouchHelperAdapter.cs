/*
 * Adapter callbacks for rows moved by drag or dismissed by swipe.
 */
namespace Shared.Sydero.Android
{
    public interface IItemTouchHelperAdapter
    {
         bool OnItemMove(int fromPosition, int toPosition);
         void OnItemDismiss(int position);
    }
}
