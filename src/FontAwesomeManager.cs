using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Shared.Sydero
{
    public class FontAwesomeManager
    {
        public static string Awesomify(FontAwesomeIcon icon)
        {
            string output = IconMap[icon];
            return output;
        }
        public static string DAwesomify(string icon)
        {
            return "\\" + icon;
        }


        public static readonly Dictionary<FontAwesomeIcon, string> IconMap =
                    new Dictionary<FontAwesomeIcon, string>()
                    {
                        {FontAwesomeIcon.Bars , "\uF0C9"},
                        {FontAwesomeIcon.Calendar , "\uF073"},
                        {FontAwesomeIcon.Child , "\uF1AE"},
                        {FontAwesomeIcon.Cog , "\uF013"},
                        {FontAwesomeIcon.Eye , "\uF06E"},
                        {FontAwesomeIcon.Filter , "\uF0B0"},
                        {FontAwesomeIcon.Link , "\uF0C1"},
                        {FontAwesomeIcon.ListOrderedList , "\uF0CB"},
                        {FontAwesomeIcon.PencilSquareOutline , "\uF044"},
                        {FontAwesomeIcon.Picture , "\uF03E"},
                        {FontAwesomeIcon.PlayCircleOutline , "\uF01D"},
                        {FontAwesomeIcon.SignOut , "\uF08B"},
                        {FontAwesomeIcon.Sliders , "\uF1DE"},

                        {FontAwesomeIcon.Attachment , "\uF0C6"},
                        {FontAwesomeIcon.Save , "\uF0C7"},
                        {FontAwesomeIcon.Folder , "\uF07B"},
                        {FontAwesomeIcon.Remove , "\uF00D"},
                        {FontAwesomeIcon.Download , "\uF019"},
                        {FontAwesomeIcon.Spinner , "\uF110"},
                        {FontAwesomeIcon.Envelope , "\uF0E0"},
                        {FontAwesomeIcon.Reply, "\uF112"},
                        {FontAwesomeIcon.Forward, "\uF064"},
                        {FontAwesomeIcon.Archive, "\uF187"},
                        {FontAwesomeIcon.Send, "\uF1D8"},
                        {FontAwesomeIcon.Inbox, "\uF01C"},
                        {FontAwesomeIcon.Tag, "\uF02B"},
                        {FontAwesomeIcon.Delete,"\uF1F8"},
                        {FontAwesomeIcon.Play,"\uF144"},
                        {FontAwesomeIcon.EllipsisV,"\uF142"},
                        {FontAwesomeIcon.Search,"\uF002"},
                        {FontAwesomeIcon.Contacts,"\uF0C0"},
                        {FontAwesomeIcon.Pencil,"\uF040"},
                        {FontAwesomeIcon.Star,"\uF005"},
                        {FontAwesomeIcon.Commmenting,"\uF27B"},

                        {FontAwesomeIcon.File,"\uF016"},
                        {FontAwesomeIcon.FileDocument,"\uF1C2"},
                        {FontAwesomeIcon.FileExcel,"\uF1C3"},
                        {FontAwesomeIcon.FileImage,"\uF1C5"},
                        {FontAwesomeIcon.FilePDF,"\uF1C1"},
                        {FontAwesomeIcon.FilePPT,"\uF1C4"},
                        {FontAwesomeIcon.FileText,"\uF0F6"},
                        {FontAwesomeIcon.Back,"\uF053"},
                        {FontAwesomeIcon.Home,"\uF015"},
                        {FontAwesomeIcon.NewsPaper,"\uF1EA"},
                        {FontAwesomeIcon.Group,"\uF0C0"},
                        {FontAwesomeIcon.Phone,"\uF095"},
                        {FontAwesomeIcon.Refresh,"\uF021"},
                        {FontAwesomeIcon.ShoppingCart,"\uF07A"},
                        {FontAwesomeIcon.Smiley,"\uF118"},
                        {FontAwesomeIcon.IconPlus,"\uF196"},
                        {FontAwesomeIcon.IconMinus,"\uF147"},
                        {FontAwesomeIcon.User,"\uF007"},
                        {FontAwesomeIcon.BackCircle,"\uF137"},
                        {FontAwesomeIcon.Translate,"\uF1AB"},

                        {FontAwesomeIcon.Toggle_On,"\uF205"},
                        {FontAwesomeIcon.Toggle_Off,"\uF204"},
                        {FontAwesomeIcon.Push_cloud,"\uF0ED"},
                        {FontAwesomeIcon.Circle_O,"\uF10C"},
                        {FontAwesomeIcon.Chevron_d,"\uF078"},

                        {FontAwesomeIcon.Chevron_u,"\uF077"},
                        {FontAwesomeIcon.Train,"\uF238"},
                        {FontAwesomeIcon.Sticky_note_o,"\uF24A"},
                        {FontAwesomeIcon.Credit_card,"\uF09D"},
                        {FontAwesomeIcon.Rupee,"\uF156"},
                        {FontAwesomeIcon.Globe,"\uF0AC"},

                        {FontAwesomeIcon.Map_Signs,"\uF277"},
                        {FontAwesomeIcon.Circle_Bg,"\uF111"},
                        {FontAwesomeIcon.Map_Marker,"\uF041"},
                        {FontAwesomeIcon.Mobile,"\uF10B"},
                        {FontAwesomeIcon.Map,"\uF279"},
                        {FontAwesomeIcon.Calendar_o,"\uF133"},
                        {FontAwesomeIcon.Square_bg,"\uF0C8"},
                        {FontAwesomeIcon.Music,"\uF001"},

                        {FontAwesomeIcon.Android,"\uF17B"},
                        {FontAwesomeIcon.Zip,"\uF1C6"},
                        {FontAwesomeIcon.Video,"\uF1C8"},
                        {FontAwesomeIcon.Keyboard,"\uF11C"},
                        {FontAwesomeIcon.Check,"\uF00C"},
                        {FontAwesomeIcon.Plus,"\uF067"},
                        {FontAwesomeIcon.AttheRate,"\uF1FA"},
                        {FontAwesomeIcon.Folder_O,"\uF114"},
                        {FontAwesomeIcon.Folder_Open_O,"\uF115"},

                        {FontAwesomeIcon.Bookmark,"\uF02E"},
                        {FontAwesomeIcon.Bookmark_O,"\uF097"},
                        {FontAwesomeIcon.Hashtag,"\uF292"},
                        {FontAwesomeIcon.UserPlus,"\uF234"},
                        {FontAwesomeIcon.Clock,"\uF017"},
                        {FontAwesomeIcon.Power_Off,"\uF011"},
                        {FontAwesomeIcon.Exclamation_circle,"\uF06A"},
                        {FontAwesomeIcon.Check_Circle,"\uF058"},
                        {FontAwesomeIcon.Envelope_Square,"\uF199"},
                        {FontAwesomeIcon.Envelope_O,"\uF003"},
                        {FontAwesomeIcon.Lock,"\uF023"},
                        {FontAwesomeIcon.Stop,"\uF04D"},
                        {FontAwesomeIcon.Hammer,"\uF0E3"},
                        {FontAwesomeIcon.Registered,"\uF25D"},
                        {FontAwesomeIcon.ReplyAll,"\uF122"},
                        {FontAwesomeIcon.AddressBook,"\uF2B9"},
                        {FontAwesomeIcon.AddressBook_O,"\uF2BA"},
                        {FontAwesomeIcon.Taxi,"\uF1BA"},
                        {FontAwesomeIcon.Aeroplane,"\uF072"},
                        { FontAwesomeIcon.Tags,"\uF02C"},
                        { FontAwesomeIcon.Film,"\uF008"},
                        { FontAwesomeIcon.Check_Square_O,"\uF046"},
                        { FontAwesomeIcon.Bell,"\uF0F3"},
                        { FontAwesomeIcon.Bell_O,"\uF0A2"},
                        { FontAwesomeIcon.Chevron_Circle_Down,"\uF13A"},
                        { FontAwesomeIcon.Expand,"\uF065"},
                        { FontAwesomeIcon.Angle_Double_Down,"\uF103"},
                        {FontAwesomeIcon.Heartbeat,"\uF21E"},
                        { FontAwesomeIcon.Angle_Left,"\uF104"},
                        {FontAwesomeIcon.Angle_Right,"\uF105"},

                        {FontAwesomeIcon.Comment_O,"\uF0E5"},
                        {FontAwesomeIcon.Info,"\uF129"},
                        {FontAwesomeIcon.Cycle,"\uF206"},
                        {FontAwesomeIcon.Bus,"\uF207"},
                        {FontAwesomeIcon.Hotel,"\uF236"},
                        {FontAwesomeIcon.InfoC,"\uF05A"},
                        {FontAwesomeIcon.CloseWindow,"\uF2D3"},
                        {FontAwesomeIcon.Barcode,"\uF02A"},
                        {FontAwesomeIcon.Send_O,"\uF1D9"},
                        {FontAwesomeIcon.User_O,"\uF2C0"},
                        {FontAwesomeIcon.QRCode,"\uF029"},
                        {FontAwesomeIcon.Desktop,"\uF108"},
                        {FontAwesomeIcon.Unlock,"\uF09C"}
                    };

    }
}
