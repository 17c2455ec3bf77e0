using System.Collections.Generic;
using Android.Content;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The image-row form of ContextMenuAdapter: each row shows the menu's drawable and title, with
    /// no gradient.
    /// </summary>
    public class MenuAdapter : ContextMenuAdapter
    {
        public MenuAdapter(Context context, List<Menu> items) : base(context, items, false, true)
        {
        }
    }
}
