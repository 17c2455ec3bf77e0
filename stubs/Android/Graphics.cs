// Stand-in for Mono.Android's Android.Graphics: colours are real ARGB values; bitmaps, drawables,
// typefaces and canvases are blank placeholders.
using System;

namespace Android.Graphics
{
    public partial struct Color : IEquatable<Color>
    {
        public Color(int argb) { ToArgb_ = argb; }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { ToArgb_ = (a << 24) | (r << 16) | (g << 8) | b; }
        readonly int ToArgb_;
        public int ToArgb() { return ToArgb_; }
        public byte A { get { return (byte)(ToArgb_ >> 24); } }
        public byte R { get { return (byte)(ToArgb_ >> 16); } }
        public byte G { get { return (byte)(ToArgb_ >> 8); } }
        public byte B { get { return (byte)ToArgb_; } }
        public static Color ParseColor(string s)
        {
            if (string.IsNullOrEmpty(s) || s[0] != '#') throw new ArgumentException("Unknown color");
            var hex = s.Substring(1);
            if (hex.Length == 6) return new Color(unchecked((int)(0xFF000000 | Convert.ToUInt32(hex, 16))));
            if (hex.Length == 8) return new Color(unchecked((int)Convert.ToUInt32(hex, 16)));
            throw new ArgumentException("Unknown color");
        }
        public static Color Argb(int a, int r, int g, int b) { return new Color(r, g, b, a); }
        public static Color Rgb(int r, int g, int b) { return new Color(r, g, b); }
        public static int GetAlphaComponent(int c) { return (c >> 24) & 0xff; }
        public static int GetRedComponent(int c) { return (c >> 16) & 0xff; }
        public static int GetGreenComponent(int c) { return (c >> 8) & 0xff; }
        public static int GetBlueComponent(int c) { return c & 0xff; }
        public static void ColorToHSV(Color c, float[] hsv)
        {
            float r = c.R / 255f, g = c.G / 255f, b = c.B / 255f, max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b)), d = max - min;
            float h = d == 0 ? 0 : max == r ? 60 * (((g - b) / d) % 6) : max == g ? 60 * ((b - r) / d + 2) : 60 * ((r - g) / d + 4);
            hsv[0] = h < 0 ? h + 360 : h; hsv[1] = max == 0 ? 0 : d / max; hsv[2] = max;
        }
        public static Color HSVToColor(float[] hsv)
        {
            float h = hsv[0], s = hsv[1], v = hsv[2], c = v * s, x = c * (1 - Math.Abs((h / 60) % 2 - 1)), m = v - c;
            float r, g, b;
            if (h < 60) { r = c; g = x; b = 0; } else if (h < 120) { r = x; g = c; b = 0; } else if (h < 180) { r = 0; g = c; b = x; }
            else if (h < 240) { r = 0; g = x; b = c; } else if (h < 300) { r = x; g = 0; b = c; } else { r = c; g = 0; b = x; }
            return new Color((int)((r + m) * 255), (int)((g + m) * 255), (int)((b + m) * 255));
        }
        public static readonly Color Black = new Color(0, 0, 0), White = new Color(255, 255, 255), Transparent = new Color(0),
            Red = new Color(255, 0, 0), Green = new Color(0, 255, 0), Blue = new Color(0, 0, 255), Gray = new Color(136, 136, 136),
            DarkGray = new Color(68, 68, 68), LightGray = new Color(204, 204, 204), Yellow = new Color(255, 255, 0), Orange = new Color(255, 165, 0);
        public static implicit operator int(Color c) { return c.ToArgb_; }
        public bool Equals(Color other) { return other.ToArgb_ == ToArgb_; }
        public override bool Equals(object obj) { return obj is Color c && Equals(c); }
        public override int GetHashCode() { return ToArgb_; }
        public static bool operator ==(Color a, Color b) { return a.ToArgb_ == b.ToArgb_; }
        public static bool operator !=(Color a, Color b) { return a.ToArgb_ != b.ToArgb_; }
        public override string ToString() { return "#" + ((uint)ToArgb_).ToString("X8"); }
    }

    public partial class Bitmap : Java.Lang.Object
    {
        public int Width { get; set; } = 1;
        public int Height { get; set; } = 1;
        public static Bitmap CreateBitmap(int w, int h, Config config) { return new Bitmap { Width = w, Height = h }; }
        public static Bitmap CreateScaledBitmap(Bitmap src, int w, int h, bool filter) { return new Bitmap { Width = w, Height = h }; }
        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream) { stream.WriteByte(0); return true; }
        public void Recycle() { }
        public bool IsRecycled { get { return false; } }
        public partial class Config : Java.Lang.Object { public static readonly Config Argb8888 = new Config(), Rgb565 = new Config(); }
        public partial class CompressFormat : Java.Lang.Object { public static readonly CompressFormat Png = new CompressFormat(), Jpeg = new CompressFormat(); }
    }

    public static partial class BitmapFactory
    {
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) { return new Bitmap(); }
        public static Bitmap DecodeFile(string path) { return System.IO.File.Exists(path) ? new Bitmap() : null; }
        public static Bitmap DecodeStream(System.IO.Stream s) { return new Bitmap(); }
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) { return new Bitmap(); }
    }

    public partial class Typeface : Java.Lang.Object
    {
        public TypefaceStyle Style { get; private set; }
        public static readonly Typeface Default = new Typeface(), DefaultBold = new Typeface(), Monospace = new Typeface(), SansSerif = new Typeface(), Serif = new Typeface();
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) { return new Typeface(); }
        public static Typeface Create(Typeface family, TypefaceStyle style) { return new Typeface { Style = style }; }
        public static Typeface Create(string family, TypefaceStyle style) { return new Typeface { Style = style }; }
    }
    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public partial class Paint : Java.Lang.Object
    {
        public Paint() { } public Paint(PaintFlags f) { }
        public Color Color { get; set; }
        public float StrokeWidth { get; set; }
        public bool AntiAlias { get; set; }
        public float TextSize { get; set; }
        public void SetStyle(Style s) { }
        public void SetTypeface(Typeface t) { }
        public Shader Shader { get; private set; }
        public Shader SetShader(Shader s) { Shader = s; return s; }
        public float MeasureText(string s) { return (s?.Length ?? 0) * 10f; }
        [Flags] public enum PaintFlags { AntiAlias = 1, UnderlineText = 8, StrikeThruText = 16, FakeBoldText = 32 }
        public partial class Style : Java.Lang.Object { public static readonly Style Fill = new Style(), Stroke = new Style(), FillAndStroke = new Style(); }
    }

    public partial class Canvas : Java.Lang.Object
    {
        public Canvas() { } public Canvas(Bitmap b) { }
        public int Width { get; } = 1080;
        public int Height { get; } = 1920;
        public void DrawColor(Color c) { }
        public void DrawRect(RectF r, Paint p) { }
        public void DrawRect(float l, float t, float r, float b, Paint p) { }
        public void DrawBitmap(Bitmap b, float x, float y, Paint p) { }
        public void DrawText(string s, float x, float y, Paint p) { }
        public void DrawCircle(float x, float y, float r, Paint p) { }
        public void DrawRoundRect(RectF r, float rx, float ry, Paint p) { }
        public int Save() { return 0; }
        public void Restore() { }
        public void ClipRect(float l, float t, float r, float b) { }
        public void Translate(float x, float y) { }
    }

    public partial class Rect : Java.Lang.Object
    {
        public Rect() { } public Rect(int l, int t, int r, int b) { Left = l; Top = t; Right = r; Bottom = b; }
        public int Left { get; set; } public int Top { get; set; } public int Right { get; set; } public int Bottom { get; set; }
        public int Width() { return Right - Left; } public int Height() { return Bottom - Top; }
        public void Set(int l, int t, int r, int b) { Left = l; Top = t; Right = r; Bottom = b; }
    }
    public partial class RectF : Java.Lang.Object
    {
        public RectF() { } public RectF(float l, float t, float r, float b) { Left = l; Top = t; Right = r; Bottom = b; }
        public float Left { get; set; } public float Top { get; set; } public float Right { get; set; } public float Bottom { get; set; }
    }
    public partial class Point : Java.Lang.Object { public int X { get; set; } public int Y { get; set; } }
    public partial class PointF : Java.Lang.Object { public PointF() { } public PointF(float x, float y) { X = x; Y = y; } public float X { get; set; } public float Y { get; set; } }

    public partial class PorterDuff : Java.Lang.Object
    {
        public partial class Mode : Java.Lang.Object { public static readonly Mode SrcIn = new Mode(), SrcAtop = new Mode(), Multiply = new Mode(), Clear = new Mode(), Src = new Mode(); }
    }
    public partial class PorterDuffColorFilter : Java.Lang.Object { public PorterDuffColorFilter(Color c, PorterDuff.Mode m) { } }
}

namespace Android.Graphics.Drawables
{
    public partial class Drawable : Java.Lang.Object
    {
        public int ResourceId { get; set; }
        public int IntrinsicWidth { get; set; } = 1;
        public int IntrinsicHeight { get; set; } = 1;
        public int Alpha { get; set; } = 255;
        public Rect Bounds { get; set; } = new Rect();
        public void SetBounds(int l, int t, int r, int b) { Bounds = new Rect(l, t, r, b); }
        public void SetColorFilter(Color c, PorterDuff.Mode m) { }
        public void SetColorFilter(PorterDuffColorFilter f) { }
        public void ClearColorFilter() { }
        public Drawable Mutate() { return this; }
        public virtual void Draw(Canvas c) { }
        public void SetTint(int color) { }
    }
    public partial class ColorDrawable : Drawable
    {
        public ColorDrawable() { } public ColorDrawable(Color c) { Color = c; }
        public Color Color { get; set; }
    }
    public partial class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap b) { Bitmap = b; } public BitmapDrawable(Android.Content.Res.Resources r, Bitmap b) { Bitmap = b; }
        public Bitmap Bitmap { get; }
    }
    public partial class GradientDrawable : Drawable
    {
        public GradientDrawable() { } public GradientDrawable(Orientation o, int[] colors) { }
        public void SetColor(int c) { } public void SetColor(Color c) { } public void SetCornerRadius(float r) { } public void SetStroke(int w, Color c) { }
        public void SetShape(ShapeType s) { } public void SetColors(int[] colors) { }
        public partial class Orientation : Java.Lang.Object { public static readonly Orientation TopBottom = new Orientation(), LeftRight = new Orientation(), TlBr = new Orientation(), BottomTop = new Orientation(), RightLeft = new Orientation(); }
    }
    public enum ShapeType { Rectangle = 0, Oval = 1 }
    public partial class AnimationDrawable : Drawable { public void Start() { } public void Stop() { } }
}

namespace Android.Renderscripts
{
    public partial class ScriptIntrinsicBLAS : Java.Lang.Object { }
}

namespace Android.Graphics
{
    public partial class Shader : Java.Lang.Object
    {
        public enum TileMode { Clamp = 0, Repeat = 1, Mirror = 2 }
    }
    public partial class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile) { Colors = colors; }
        public LinearGradient(float x0, float y0, float x1, float y1, int color0, int color1, TileMode tile) { Colors = new[] { color0, color1 }; }
        public int[] Colors { get; }
    }
}

namespace Android.Support.V4.Content.Res
{
    public static partial class ResourcesCompat
    {
        public static Android.Graphics.Typeface GetFont(Android.Content.Context context, int id) { return new Android.Graphics.Typeface(); }
    }
}
