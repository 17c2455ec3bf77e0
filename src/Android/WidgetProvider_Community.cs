/*
 * A home-screen widget receiver registered for widget update broadcasts, with its layout and
 * settings taken from the widget_community XML. Both overrides only call the base implementation,
 * so this class adds no behaviour of its own.
 */
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Shared.Sydero.Android
{
    [BroadcastReceiver(Label = "Wondermail Widget")]
    [IntentFilter(new[] { "android.appwidget.action.APPWIDGET_UPDATE" })]
    [MetaData("android.appwidget.provider", Resource = "@xml/widget_community")]
    public class WidgetProvider_Community : AppWidgetProvider
    {
        public override void OnEnabled(Context context)
        {
            base.OnEnabled(context);
        }

        public override void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
            base.OnUpdate(context, appWidgetManager, appWidgetIds);
        }
    }
}
