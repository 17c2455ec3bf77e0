/*
 * Supplies color values as hex strings: some bare, without '#', for composing alpha-prefixed
 * colors through Get_Color_With_Trans, and most as full '#rrggbb' text. Palette methods build a
 * new string array on each call, and most delegate to Get_ListColors, so one list backs the mail,
 * contact, attachment and generic palettes. Get_Colors_Material reads the mutable Material_*
 * fields at call time, so reassigning one changes later results. Constants can be used before
 * their declaration, as Get_Colors_Mails_Smart does with the List_Color_* values.
 */
namespace Shared.Sydero
{
    /// <summary>
    /// color helper
    /// </summary>
    public class ColorHelper
    {
        /// <summary>
        /// yellow: #FF9800
        /// </summary>
        public const string Yellow = "ff9800";

        /// <summary>
        ///  green: #20BAA6
        /// </summary>
        public const string GreenO = "20BAA6";

        /// <summary>
        /// blue: #3f51b5
        /// </summary>
        public const string Blue = "3f51b5";
        /// <summary>
        /// Built with string.Format at type initialization, which is why it is static readonly
        /// rather than const; the result is "#ff9800", the bare Yellow value with '#' prepended.
        /// </summary>
        public readonly static string Color_Yellow = string.Format("#{0}", Yellow);
        /// <summary>
        /// purple: #7F2EE9
        /// </summary>
        public const string Purple = "7f2ee9";
        public readonly static string Color_Purple = string.Format("#{0}", Purple);

        /// <summary>
        /// #3f51b5
        /// </summary>
        public readonly static string Color_Blue = string.Format("#{0}", Blue);
        /// <summary>
        /// #4caf50
        /// </summary>
        public const string Green = "4caf50";
        /// <summary>
        /// Yields "#4caf50"; Green is a different value from GreenO, which has no '#'-prefixed
        /// counterpart in this class.
        /// </summary>
        public readonly static string Color_Green = string.Format("#{0}", Green);
        /// <summary>
        /// pink: #e91e63
        /// </summary>
        public const string Pink = "e91e63";
        public readonly static string Color_Pink = string.Format("#{0}", Pink);
        /// <summary>
        /// #f44336
        /// </summary>
        public const string Red = "f44336";
        /// <summary>
        /// Color_Red is "#f44336", the same color as Material_Red apart from letter case, so a
        /// case-sensitive string comparison treats the two as different.
        /// </summary>
        public readonly static string Color_Red = string.Format("#{0}", Red);

        /// <summary>
        /// Material_* fields are neither const nor readonly, so any code can reassign them;
        /// Get_Colors_Material picks up such changes on its next call.
        /// </summary>
        public static string Material_Red = "#F44336";
        public static string Material_Indigo = "#3F51B5";
        public static string Material_Green = "#4CAF50";
        public static string Material_Orange = "#FF9800";
        public static string Material_Pink = "#E91E63";
        public static string Material_Blue = "#2196F3";
        public static string Material_LightGreen = "#8BC34A";
        public static string Material_DeepOrange = "#FF5722";
        public static string Material_Light_Blue = "#03A9F4";
        public static string Material_Lime = "#CDDC39";
        public static string Material_Brown = "#795548";
        public static string Material_Purple = "#9C27B0";
        public static string Material_Cyan = "#00BCD4";
        public static string Material_Yellow = "#FFEB3B";
        public static string Material_Gray = "#9E9E9E";
        public static string Material_DeepPurple = "#673AB7";
        public static string Material_Teal = "#009688";
        public static string Material_Amber = "#FFC107";
        public static string Material_BlueGray = "#607D8B";



        /// <summary>
        /// Sixteen numbered lowercase '#rrggbb' values; the number suffix is their only
        /// distinguishing name.
        /// </summary>
        public static string Material_Color1 = "#d01716";
        public static string Material_Color2 = "#c2185b";
        public static string Material_Color3 = "#7b1fa2";
        public static string Material_Color4 = "#512da8";
        public static string Material_Color5 = "#303f9f";
        public static string Material_Color6 = "#455ede";
        public static string Material_Color7 = "#0288d1";
        public static string Material_Color8 = "#0097a7";
        public static string Material_Color9 = "#00796b";
        public static string Material_Color10 = "#0a7e07";
        public static string Material_Color11 = "#689f38";
        public static string Material_Color12 = "#afb42b";
        public static string Material_Color13 = "#fbc02d";
        public static string Material_Color14 = "#ffa000";
        public static string Material_Color15 = "#f57c00";
        public static string Material_Color16 = "#e64a19";


        public static string Contact_Color1 = "#AAB7C8";
        public static string Contact_Color2 = "#96B5B3";
        public static string Contact_Color3 = "#CDAC99";
        public static string Contact_Color4 = "#BEB290";
        public static string Contact_Color5 = "#8E9B76";

        /// <summary>
        /// Returns a new four-element array on each call, so a caller may change its copy without
        /// affecting later calls.
        /// </summary>
        public static string[] GetColorList_Personal()
        {

            return new string[] {

                "#1166dd",//blue
                "#f44336",//red
                "#cddc39",//yellow
                "#4caf50",//green
            };
        }


        /// <summary>
        /// "#99b90da4"
        /// </summary>
        /// <param name="trans">如99、30等</param>
        /// <param name="color">没有#</param>
        public static string Get_Color_With_Trans(string trans, string color)
        {
            // Concatenates '#', the alpha digits and the color digits into an alpha-first
            // eight-digit value: trans "30" with Blue ("3f51b5") gives "#303f51b5". The color must
            // be bare; passing Color_Blue instead gives "#30#3f51b5".
            return string.Format("#{0}{1}",trans,color);
        }


        public static string[] Get_Colors_Material()
        {
            // Nineteen entries in the order listed, rebuilt on every call from the fields' current
            // values.
            string[] colors = {
                Material_Red,
                Material_Indigo,
                Material_Green,
                Material_Orange,
                Material_Pink,
                Material_Blue,
                Material_LightGreen,
                Material_DeepOrange,
                Material_Light_Blue,
                Material_Lime,
                Material_Brown,
                Material_Purple,
                Material_Cyan,
                Material_Yellow,
                Material_Gray,
                Material_DeepPurple,
                Material_Teal,
                Material_Amber,
                Material_BlueGray
            };

            return colors;
        }

        public static string[] Get_Colors_Trans(string transparency)
        {
            return Get_ListColors();
        }

        public static string[] Get_Colors_Trans(string transparency, string[] remove)
        {
            return Get_ListColors();
        }

        /// <summary>
        /// Base palette for most methods here: Get_Colors, Get_Colors_Mails, Get_Colors_Contacts,
        /// Get_Colors_Attachments, Get_Colors_Trans and Get_ListColors_NewMore all return it, so
        /// editing this list changes every one of them.
        /// </summary>
        public static string[] Get_ListColors()
        {

            return new string[] {
                "#7f2ee9",
                "#3f51b5",
                "#f44336",
                "#607d8b",
                "#4162f1",
                "#4caf50",
                "#e60100",
            };
        }

        /// <summary>
        /// Its three entries are the last three of Get_ListColors, in the same order.
        /// </summary>
        public static string[] Get_ListColors_New()
        {

            return new string[] {
                "#4162f1",
                "#4caf50",
                "#e60100",
            };
        }

        /// <summary>
        /// Eight uppercase '#RRGGBB' entries, returned as a new array each call.
        /// </summary>
        public static string[] GetListColorsPallete1()
        {
            var color = new string[]{
        "#4CAF50",
        "#FF9800",
        "#F43B2D",
        "#9C27B0",
        "#673AB7",
        "#2095F3",
        "#009688",
        "#795548"
      };

            return color;
        }

        public static string[] Get_ListColors_NewMore()
        {
            return Get_ListColors();
        }
        /// <summary>
        /// Returns List_Color_Yellow, List_Color_Red and List_Color_Blue in that order; being
        /// const, they can be used here above their declarations.
        /// </summary>
        public static string[] Get_Colors_Mails_Smart()
        {

            return new string[] {
                List_Color_Yellow,
                List_Color_Red,
                List_Color_Blue
            };
        }

        public static string[] Get_Colors(string[] remove)
        {
            return Get_ListColors();
        }

        public static string[] Get_Colors_Mails()
        {
            return Get_ListColors();
        }

        public static string[] Get_Colors_Contacts()
        {

            return Get_ListColors();
        }

        public static string[] Get_Colors_Attachments()
        {

            return Get_ListColors();
        }

        public static string[] Get_Colors_Contacts(string[] remove)
        {
            return Get_ListColors();
        }

        public static string[] Get_Colors()
        {

            return Get_ListColors();
        }

        /// <summary>
        /// HeaderColorDark has each red, green and blue component lower than HeaderColor, for
        /// example 0x44 to 0x39 in red.
        /// </summary>
        public const string HeaderColor = "#4466ec";
        public const string HeaderColorDark = "#3956C8";

        public const string List_Color_Blue = "#00A0DC";
        public const string List_Color_Green = "#26DCC2";
        public const string List_Color_Purple = "#AE4FFF";
        public const string List_Color_Red = "#FF7973";
        public const string List_Color_Pink = "#FB73DD";
        public const string List_Color_Yellow = "#FFC24F";

        /// <summary>
        /// Format string for string.Format: string.Format(Color_Tag, Purple) gives "#7f2ee9", the
        /// same text as Color_Purple.
        /// </summary>
        public const string Color_Tag = "#{0}";

        public const string Gmail_Color_Red = "#D34537";
        public const string Gmail_Color_Gray = "#E2E2E2";

        public const string Outlook_Color_Blue = "#0072C6";
    }
}
