using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Helpers of the mail screens: opening files and links, icon text, shape colours, image
    /// loader options and notification icons.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// Opens a downloaded attachment, found by its name in the downloaded folder.
        /// </summary>
        public static void viewfiledownloaded(string filename, Activity context)
        {
            viewfile(new Java.IO.File(Folder.GetExternal(Folder.Folders.downloaded), filename), context);
        }

        /// <summary>
        /// Opens a file by its full path, e.g. an attachment of an outgoing mail.
        /// </summary>
        public static void viewfilelocal(string path, Activity context)
        {
            viewfile(new Java.IO.File(path), context);
        }

        /// <summary>
        /// Hands the file to a viewer app with a VIEW intent and its mime type. Up to Lollipop the
        /// file uri is passed as is; later versions get a content uri from the FileProvider
        /// authority PackageName + ".provider", readable through the grant flags.
        /// </summary>
        static void viewfile(Java.IO.File file, Activity context)
        {
            try
            {
                Intent intent = new Intent();
                intent.SetAction(Intent.ActionView);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);
                string ext = file.Name.Substring(file.Name.LastIndexOf(".") + 1);
                string type = MimeTypeMap.Singleton.GetMimeTypeFromExtension(ext.ToLower());
                if (Build.VERSION.SdkInt <= BuildVersionCodes.Lollipop)
                {
                    intent.SetDataAndType(global::Android.Net.Uri.FromFile(file), type);
                }
                else
                {
                    intent.SetDataAndType(FileProvider.GetUriForFile(context, context.PackageName + ".provider", file), type);
                }
                context.StartActivity(intent);
            }
            catch (Exception ex)
            {
                Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                UpdateHockey("ViewFileError", new Dictionary<string, string>() { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "File", file.Name }, { "Error", ex.Message } }, true);
            }
        }

        /// <summary>
        /// Opens the link in the device's browser. With newtask the browser starts in a task of its
        /// own, as for the Gmail sign-in page whose redirect comes back to the app.
        /// </summary>
        public static void OpenUrl(Context context, string url, bool newtask = false)
        {
            Intent intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(url));
            if (newtask || !(context is Activity))
            {
                intent.AddFlags(ActivityFlags.NewTask);
            }
            context.StartActivity(intent);
        }

        /// <summary>
        /// The icon glyph drawn in the icon typeface, a space, then the text: "icon text". An empty
        /// text leaves just the icon.
        /// </summary>
        public static Java.Lang.ICharSequence GetIconPlusText(Typeface typeface, string icon, string text)
        {
            icon = icon ?? string.Empty;
            var value = new SpannableString(string.IsNullOrEmpty(text) ? icon : icon + " " + text);
            value.SetSpan(new TypefaceSpan(typeface), 0, icon.Length, SpanTypes.ExclusiveExclusive);
            return value;
        }

        /// <summary>
        /// Colours the view's shape (an avatar circle or badge): fill paints the inside, stroke the
        /// 1dp outline. A view without a shape gets an oval one.
        /// </summary>
        public static void SetBackgroundColorForShape(this View view, Color color, bool fill = true, bool stroke = false)
        {
            var shape = view.Background as GradientDrawable;
            if (shape == null)
            {
                shape = new GradientDrawable();
                shape.SetShape(ShapeType.Oval);
                view.Background = shape;
            }
            if (fill)
            {
                shape.SetColor(color);
            }
            if (stroke)
            {
                shape.SetStroke((int)dpToPx(view.Context, 1), color);
            }
        }

        /// <summary>
        /// Same for a hex colour such as "#4caf50".
        /// </summary>
        public static void SetBackgroundColorForShape(this View view, string color, bool fill, bool stroke)
        {
            SetBackgroundColorForShape(view, Color.ParseColor(color), fill, stroke);
        }

        /// <summary>
        /// The placeholder shows while loading, for a missing uri and on failure. Images are kept
        /// on disk; cacheinmemory keeps them in memory too.
        /// </summary>
        public static DisplayImageOptions ImageLoaderOptions(int placeholder, bool cacheinmemory = true)
        {
            return new DisplayImageOptions.Builder()
                .ShowImageOnLoading(placeholder)
                .ShowImageForEmptyUri(placeholder)
                .ShowImageOnFail(placeholder)
                .CacheInMemory(cacheinmemory)
                .CacheOnDisk(true)
                .ConsiderExifParams(true)
                .Build();
        }

        /// <summary>
        /// The small icon of a notification by mailbox: Gmail, Outlook/Hotmail, or the app's own
        /// for anything else (0). The builder gets the app colour.
        /// </summary>
        public static int GetNotificationIcon(NotificationCompat.Builder builder, int boxtype)
        {
            builder.SetColor(Color.ParseColor(ColorHelper.Color_Purple).ToArgb());
            switch (boxtype)
            {
                case (int)EmailBoxType.gmail:
                    return Resource.Drawable.gmailIcon;
                case (int)EmailBoxType.hotmail:
                    return Resource.Drawable.hotmailIcon;
                default:
                    return Resource.Drawable.icon;
            }
        }

        /// <summary>
        /// Sets the text in the typeface and hex colour, e.g. a white Font Awesome icon.
        /// </summary>
        public static void SetTypeFaceandColor(TextView view, Typeface typeface, string color, string text)
        {
            view.Typeface = typeface;
            view.SetTextColor(Color.ParseColor(color));
            view.Text = text;
        }

        public static float dpToPx(Context context, int dp)
        {
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, context.Resources.DisplayMetrics);
        }

        /// <summary>
        /// value1 when value is key1, value2 when it is key2, otherwise value unchanged; e.g. the
        /// saved language key gives the language's own name.
        /// </summary>
        public static string CompareAndReturnString(string value, string key1, string value1, string key2, string value2)
        {
            if (value == key1)
            {
                return value1;
            }
            if (value == key2)
            {
                return value2;
            }
            return value;
        }
    }
}
