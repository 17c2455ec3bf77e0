/*
 * View holder callbacks for selection, clearing and sideways swipes.
 */
namespace Shared.Sydero.Android
{
    public interface IItemTouchHelperViewHolder
    {
         void OnItemSelected();
         void OnItemClear();
         void OnItemSwiped_Left();
         void OnItemSwiped_Right();
    }
}
