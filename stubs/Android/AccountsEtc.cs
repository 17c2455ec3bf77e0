// Stand-in for Android's contacts provider (ContactsContract, content://com.android.contacts/...) reading the device's data folder, and the Facebook share SDK (shares are recorded).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Android.Provider
{
    public static partial class ContactsContract
    {
        public const string Authority = "com.android.contacts";

        public static partial class Contacts
        {
            public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/contacts");

            public static partial class InterfaceConsts
            {
                public const string Id = "_id";
                public const string DisplayName = "display_name";
                public const string PhotoUri = "photo_uri";
            }
        }

        public static partial class CommonDataKinds
        {
            public static partial class Phone
            {
                public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/data/phones");
                public const string Number = "data1";

                public static partial class InterfaceConsts
                {
                    public const string Id = "_id";
                    public const string ContactId = "contact_id";
                    public const string DisplayName = "display_name";
                    public const string PhotoUri = "photo_uri";
                }
            }

            public static partial class Email
            {
                public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/data/emails");
                public const string Address = "data1";

                public static partial class InterfaceConsts
                {
                    public const string Id = "_id";
                    public const string ContactId = "contact_id";
                    public const string DisplayName = "display_name";
                    public const string PhotoUri = "photo_uri";
                }
            }
        }
    }
}

namespace StandIn
{
    public static partial class ContentProviders
    {
        static readonly bool contacts = Register(Android.Provider.ContactsContract.Authority, ContactStore.Rows);
    }

    /// <summary>
    /// The device's contacts: data/contacts.json under the data folder, a JSON array of contacts
    /// {"id", "name", "phones": [..], "emails": [..], "photo"}. content://com.android.contacts/contacts
    /// gives one row per contact, /data/phones and /data/emails one row per number or address
    /// (_id, contact_id, display_name, data1, photo_uri), as the provider's data table does.
    /// </summary>
    public static class ContactStore
    {
        public static string Path { get { return System.IO.Path.Combine(DeviceState.DataDir, "data", "contacts.json"); } }

        public static IList<IDictionary<string, object>> Rows(Android.Net.Uri uri)
        {
            var rows = new List<IDictionary<string, object>>();
            if (!File.Exists(Path)) return rows;
            var segments = uri.PathSegments;
            string kind = segments.Count >= 2 && segments[0] == "data" ? segments[1] : segments.Count > 0 ? segments[0] : "";
            long dataId = 1;
            foreach (JObject c in JArray.Parse(File.ReadAllText(Path)))
            {
                var id = (string)c["id"];
                var name = (string)c["name"];
                var photo = (string)c["photo"];
                if (kind == "contacts")
                {
                    rows.Add(new Dictionary<string, object> { ["_id"] = id, ["display_name"] = name, ["photo_uri"] = photo });
                    continue;
                }
                var values = kind == "phones" ? c["phones"] : kind == "emails" ? c["emails"] : null;
                if (values == null) continue;
                foreach (var v in values.Values<string>())
                    rows.Add(new Dictionary<string, object> { ["_id"] = dataId++, ["contact_id"] = id, ["display_name"] = name, ["data1"] = v, ["photo_uri"] = photo });
            }
            return rows;
        }
    }
}


namespace Xamarin.Facebook.Share.Model
{
    public partial class SharePhoto : Java.Lang.Object
    {
        public Android.Graphics.Bitmap Bitmap { get; private set; }
        public string Caption { get; private set; }

        public partial class Builder : Java.Lang.Object
        {
            readonly SharePhoto photo = new SharePhoto();
            public Builder SetBitmap(Android.Graphics.Bitmap bitmap) { photo.Bitmap = bitmap; return this; }
            public Builder SetCaption(string caption) { photo.Caption = caption; return this; }
            public SharePhoto Build() { return photo; }
        }
    }

    public partial class SharePhotoContent : Java.Lang.Object
    {
        public Android.Net.Uri ContentUrl { get; private set; }
        public IList<SharePhoto> Photos { get; } = new List<SharePhoto>();

        public partial class Builder : Java.Lang.Object
        {
            readonly SharePhotoContent content = new SharePhotoContent();
            public Builder SetContentUrl(Android.Net.Uri url) { content.ContentUrl = url; return this; }
            public Builder AddPhoto(SharePhoto photo) { content.Photos.Add(photo); return this; }
            public SharePhotoContent Build() { return content; }
        }
    }
}

namespace Xamarin.Facebook.Share.Widget
{
    /// <summary>The Facebook share screen; what is shown is recorded in Shared.</summary>
    public partial class ShareDialog : Java.Lang.Object
    {
        public enum Mode { Automatic, Native, Web, Feed }
        public static readonly List<Model.SharePhotoContent> Shared = new List<Model.SharePhotoContent>();
        public ShareDialog(Android.App.Activity activity) { }
        public void Show(Model.SharePhotoContent content, Mode mode) { lock (Shared) Shared.Add(content); }
    }
}
