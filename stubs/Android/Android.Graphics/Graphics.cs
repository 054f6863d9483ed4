// Stand-in for Android.Graphics, handed on to SkiaSharp: bitmaps, canvases, paints, matrices and
// paths draw, decode and encode real pixels.
using System;
using System.IO;
using Android.Content.Res;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        private readonly uint _argb;

        public Color(int argb)
        {
            _argb = unchecked((uint)argb);
        }

        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            _argb = (uint)((a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff));
        }

        public byte A => (byte)(_argb >> 24);
        public byte R => (byte)(_argb >> 16);
        public byte G => (byte)(_argb >> 8);
        public byte B => (byte)_argb;

        public int ToArgb() => unchecked((int)_argb);

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

        /// <summary>"#rgb", "#rrggbb" or "#aarrggbb".</summary>
        public static Color ParseColor(string colorString)
        {
            // Only hex forms are read here, with the '#' and surrounding spaces optional and a
            // three-digit form doubled ("#1a3" becomes ff11aa33), whereas Android requires the
            // '#', rejects three digits and accepts colour names such as "red", which this stub
            // fails on with a FormatException.
            string s = colorString.Trim().TrimStart('#');
            if (s.Length == 3)
            {
                s = new string(new[] { s[0], s[0], s[1], s[1], s[2], s[2] });
            }
            if (s.Length == 6)
            {
                s = "ff" + s;
            }
            if (s.Length != 8)
            {
                throw new Java.Lang.IllegalArgumentException("Unknown color " + colorString);
            }
            return new Color(unchecked((int)Convert.ToUInt32(s, 16)));
        }

        public static implicit operator int(Color color) => color.ToArgb();

        internal SKColor ToSk() => new SKColor(R, G, B, A);

        public bool Equals(Color other) => _argb == other._argb;
        public static bool operator ==(Color a, Color b) => a.Equals(b);
        public static bool operator !=(Color a, Color b) => !a.Equals(b);
        public override bool Equals(object obj) => obj is Color c && Equals(c);
        public override int GetHashCode() => (int)_argb;
        public override string ToString() => "#" + _argb.ToString("x8");

        public static Color Black => new Color(0, 0, 0);
        public static Color White => new Color(255, 255, 255);
        public static Color Transparent => new Color(0, 0, 0, 0);
        public static Color Red => new Color(255, 0, 0);
        public static Color Green => new Color(0, 255, 0);
        public static Color Blue => new Color(0, 0, 255);
        public static Color Yellow => new Color(255, 255, 0);
        public static Color Azure => new Color(240, 255, 255);
        public static Color Beige => new Color(245, 245, 220);
    }

    public enum Format
    {
        Translucent = -3,
        Transparent = -2,
        Opaque = -1,
        Rgba8888 = 1
    }

    public enum ImageFormatType
    {
        Unknown = 0,
        Nv21 = 17,
        Jpeg = 256
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2
    }

    /// <summary>A font. The app's fonts are licensed art and not shipped: a typeface is known by its name.</summary>
    public class Typeface : Java.Lang.Object
    {
        private Typeface(string name, TypefaceStyle style)
        {
            Name = name;
            Style = style;
        }

        public string Name { get; }
        public TypefaceStyle Style { get; }

        public static readonly Typeface Default = new Typeface("default", TypefaceStyle.Normal);

        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            // No asset is opened, so any path gives a typeface named after its file, whereas
            // Android throws when the font asset cannot be found.
            return new Typeface(System.IO.Path.GetFileNameWithoutExtension(path), TypefaceStyle.Normal);
        }

        public static Typeface Create(Typeface family, TypefaceStyle style)
        {
            return new Typeface((family ?? Default).Name, style);
        }

        public override string ToString() => Name;
    }

    public class Rect : Java.Lang.Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
        public bool Contains(int x, int y) => x >= Left && x < Right && y >= Top && y < Bottom;

        internal SKRectI ToSk() => new SKRectI(Left, Top, Right, Bottom);
    }

    public class RectF : Java.Lang.Object
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        public RectF()
        {
        }

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Width() => Right - Left;
        public float Height() => Bottom - Top;

        internal SKRect ToSk() => new SKRect(Left, Top, Right, Bottom);
    }

    public class Point : Java.Lang.Object
    {
        public int X;
        public int Y;

        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public void Set(int x, int y)
        {
            X = x;
            Y = y;
        }

        public override bool Equals(object obj) => obj is Point p && p.X == X && p.Y == Y;
        public override int GetHashCode() => X * 31 + Y;
        public override string ToString() => "Point(" + X + ", " + Y + ")";
    }

    public class PointF : Java.Lang.Object
    {
        public float X;
        public float Y;

        public PointF()
        {
        }

        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public override bool Equals(object obj) => obj is PointF p && p.X == X && p.Y == Y;
        public override int GetHashCode() => X.GetHashCode() * 31 + Y.GetHashCode();
    }

    /// <summary>A 3x3 transform; Post* operations apply after the current one, as on Android.</summary>
    public class Matrix : Java.Lang.Object
    {
        public const int MscaleX = 0;
        public const int MscaleY = 4;

        internal SKMatrix Value = SKMatrix.Identity;

        public Matrix()
        {
        }

        public Matrix(Matrix src)
        {
            Value = src?.Value ?? SKMatrix.Identity;
        }

        public bool IsIdentity => Value.IsIdentity;

        public void Reset() => Value = SKMatrix.Identity;
        public void Set(Matrix src) => Value = src?.Value ?? SKMatrix.Identity;

        public void SetScale(float sx, float sy) => Value = SKMatrix.CreateScale(sx, sy);
        public void SetRotate(float degrees) => Value = SKMatrix.CreateRotationDegrees(degrees);
        public void SetRotate(float degrees, float px, float py) => Value = SKMatrix.CreateRotationDegrees(degrees, px, py);

        private bool Post(SKMatrix m)
        {
            Value = Value.PostConcat(m);
            return true;
        }

        private bool Pre(SKMatrix m)
        {
            Value = Value.PreConcat(m);
            return true;
        }

        public bool PostRotate(float degrees) => Post(SKMatrix.CreateRotationDegrees(degrees));
        public bool PostRotate(float degrees, float px, float py) => Post(SKMatrix.CreateRotationDegrees(degrees, px, py));
        public bool PostScale(float sx, float sy) => Post(SKMatrix.CreateScale(sx, sy));
        public bool PostScale(float sx, float sy, float px, float py) => Post(SKMatrix.CreateScale(sx, sy, px, py));
        public bool PostTranslate(float dx, float dy) => Post(SKMatrix.CreateTranslation(dx, dy));
        public bool PostConcat(Matrix other) => Post(other.Value);

        public void GetValues(float[] values)
        {
            Value.GetValues(values);
        }

        public bool MapRect(RectF rect)
        {
            SKRect r = Value.MapRect(rect.ToSk());
            rect.Left = r.Left;
            rect.Top = r.Top;
            rect.Right = r.Right;
            rect.Bottom = r.Bottom;
            // This stub always returns true, whereas Android returns whether the matrix keeps
            // rectangles rectangular, which is false after a 45 degree rotation.
            return true;
        }
    }

    public class Path : Java.Lang.Object
    {
        internal readonly SKPath Value = new SKPath();

        public bool IsEmpty => Value.IsEmpty;

        public void Reset() => Value.Reset();
        public void MoveTo(float x, float y) => Value.MoveTo(x, y);
        public void LineTo(float x, float y) => Value.LineTo(x, y);
        public void QuadTo(float x1, float y1, float x2, float y2) => Value.QuadTo(x1, y1, x2, y2);
        public void Close() => Value.Close();
    }

    public class MaskFilter : Java.Lang.Object
    {
        internal SKMaskFilter Value;
    }

    public class BlurMaskFilter : MaskFilter
    {
        public BlurMaskFilter(float radius, Blur style)
        {
            // Android's blur radius corresponds to Skia's sigma as radius / sqrt(3) + 0.5.
            float sigma = radius > 0 ? 0.57735f * radius + 0.5f : 0;
            SKBlurStyle s = style == Blur.Inner ? SKBlurStyle.Inner : style == Blur.Outer ? SKBlurStyle.Outer : style == Blur.Solid ? SKBlurStyle.Solid : SKBlurStyle.Normal;
            Value = SKMaskFilter.CreateBlur(s, sigma);
            // Skia does not apply mask filters to images; a normal blur of a bitmap is drawn as an image filter.
            ImageBlur = style == Blur.Normal && sigma > 0 ? SKImageFilter.CreateBlur(sigma, sigma) : null;
        }

        internal SKImageFilter ImageBlur { get; }

        public enum Blur
        {
            Normal,
            Solid,
            Outer,
            Inner
        }
    }

    public class Xfermode : Java.Lang.Object
    {
        internal SKBlendMode Mode = SKBlendMode.SrcOver;
    }

    public class PorterDuffXfermode : Xfermode
    {
        public PorterDuffXfermode(PorterDuff.Mode mode)
        {
            Mode = mode.Value;
        }
    }

    public static class PorterDuff
    {
        public sealed class Mode : Java.Lang.Object
        {
            internal readonly SKBlendMode Value;

            private Mode(SKBlendMode value)
            {
                Value = value;
            }

            public static readonly Mode Clear = new Mode(SKBlendMode.Clear);
            public static readonly Mode Src = new Mode(SKBlendMode.Src);
            public static readonly Mode Dst = new Mode(SKBlendMode.Dst);
            public static readonly Mode SrcOver = new Mode(SKBlendMode.SrcOver);
            public static readonly Mode DstOver = new Mode(SKBlendMode.DstOver);
            public static readonly Mode SrcIn = new Mode(SKBlendMode.SrcIn);
            public static readonly Mode DstIn = new Mode(SKBlendMode.DstIn);
            public static readonly Mode SrcOut = new Mode(SKBlendMode.SrcOut);
            public static readonly Mode DstOut = new Mode(SKBlendMode.DstOut);
            public static readonly Mode Multiply = new Mode(SKBlendMode.Multiply);
        }
    }

    public class Paint : Java.Lang.Object
    {
        internal readonly SKPaint Value = new SKPaint { Color = SKColors.Black };
        private MaskFilter _maskFilter;
        private Xfermode _xfermode;

        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            Flags = flags;
            Value.IsAntialias = (flags & PaintFlags.AntiAlias) != 0;
        }

        /// <summary>
        /// Setting Flags after construction changes neither anti-aliasing nor anything else on the
        /// Skia paint, whereas Android's setFlags applies the new flags.
        /// </summary>
        public PaintFlags Flags { get; set; }

        public Color Color
        {
            get => new Color(Value.Color.Red, Value.Color.Green, Value.Color.Blue, Value.Color.Alpha);
            set => Value.Color = value.ToSk();
        }

        public int Alpha
        {
            get => Value.Color.Alpha;
            set => Value.Color = Value.Color.WithAlpha((byte)value);
        }

        public bool AntiAlias
        {
            get => Value.IsAntialias;
            set => Value.IsAntialias = value;
        }

        public float StrokeWidth
        {
            get => Value.StrokeWidth;
            set => Value.StrokeWidth = value;
        }

        public float TextSize { get; set; } = 12f;

        public Typeface Typeface { get; set; }

        public void SetStyle(Style style)
        {
            Value.Style = style.Value;
        }

        internal MaskFilter MaskFilterValue => _maskFilter;

        public MaskFilter SetMaskFilter(MaskFilter maskfilter)
        {
            _maskFilter = maskfilter;
            Value.MaskFilter = maskfilter?.Value;
            return maskfilter;
        }

        public Xfermode SetXfermode(Xfermode xfermode)
        {
            _xfermode = xfermode;
            Value.BlendMode = xfermode?.Mode ?? SKBlendMode.SrcOver;
            return xfermode;
        }

        /// <summary>The width of a text: the fonts are not shipped, so each character is half the text size.</summary>
        public float MeasureText(string text)
        {
            return (text ?? "").Length * TextSize * 0.5f;
        }

        internal SKSamplingOptions Sampling => (Flags & PaintFlags.FilterBitmap) != 0 ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default;

        public sealed class Style : Java.Lang.Object
        {
            internal readonly SKPaintStyle Value;

            private Style(SKPaintStyle value)
            {
                Value = value;
            }

            public static readonly Style Fill = new Style(SKPaintStyle.Fill);
            public static readonly Style Stroke = new Style(SKPaintStyle.Stroke);
            public static readonly Style FillAndStroke = new Style(SKPaintStyle.StrokeAndFill);
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        internal SKBitmap Value;
        internal string Source;

        internal Bitmap(SKBitmap value)
        {
            Value = value;
        }

        public int Width => Value.Width;
        public int Height => Value.Height;
        public bool IsRecycled { get; private set; }

        public Config GetConfig() => Value.ColorType == SKColorType.Alpha8 ? Config.Alpha8 : Config.Argb8888;

        /// <summary>Frees the pixels; recycling again does nothing.</summary>
        public void Recycle()
        {
            // Only the flag is set and the pixels stay drawable, whereas Android frees them and
            // throws when a recycled bitmap is drawn.
            IsRecycled = true;
        }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            var info = new SKImageInfo(width, height, config == Config.Alpha8 ? SKColorType.Alpha8 : SKColorType.Rgba8888, SKAlphaType.Premul);
            var bitmap = new SKBitmap(info);
            bitmap.Erase(SKColors.Transparent);
            return new Bitmap(bitmap);
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        {
            return CreateBitmap(source, x, y, width, height, null, false);
        }

        /// <summary>A part of source, transformed by m: the result is as large as the transformed part.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            if (x < 0 || y < 0 || width <= 0 || height <= 0 || x + width > source.Width || y + height > source.Height)
            {
                throw new Java.Lang.IllegalArgumentException("x + width must be <= bitmap.width() and y + height <= bitmap.height()");
            }
            // A new bitmap is always made, even for the whole source with no matrix, whereas
            // Android returns the source itself when it is immutable and the subset is all of it.
            SKMatrix matrix = m?.Value ?? SKMatrix.Identity;
            SKRect bounds = matrix.MapRect(new SKRect(0, 0, width, height));
            int w = Math.Max(1, (int)Math.Round(bounds.Width));
            int h = Math.Max(1, (int)Math.Round(bounds.Height));
            Bitmap result = CreateBitmap(w, h, Config.Argb8888);
            using (var canvas = new SKCanvas(result.Value))
            using (var image = SKImage.FromBitmap(source.Value))
            using (var paint = new SKPaint())
            {
                canvas.Translate(-bounds.Left, -bounds.Top);
                canvas.Concat(matrix);
                canvas.DrawImage(image, new SKRect(x, y, x + width, y + height), new SKRect(0, 0, width, height),
                    filter ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default, paint);
            }
            return result;
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            Bitmap result = CreateBitmap(dstWidth, dstHeight, Config.Argb8888);
            using (var canvas = new SKCanvas(result.Value))
            using (var image = SKImage.FromBitmap(src.Value))
            {
                canvas.DrawImage(image, new SKRect(0, 0, dstWidth, dstHeight), filter ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default);
            }
            return result;
        }

        /// <summary>An alpha-only bitmap of this one's alpha channel.</summary>
        public Bitmap ExtractAlpha()
        {
            Bitmap result = CreateBitmap(Width, Height, Config.Alpha8);
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    result.Value.SetPixel(x, y, new SKColor(0, 0, 0, Value.GetPixel(x, y).Alpha));
                }
            }
            return result;
        }

        public int GetPixel(int x, int y)
        {
            SKColor c = Value.GetPixel(x, y);
            return new Color(c.Red, c.Green, c.Blue, c.Alpha);
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var image = SKImage.FromBitmap(Value))
            using (SKData data = image.Encode(format.Value, quality))
            {
                data.SaveTo(stream);
            }
            stream.Flush();
            return true;
        }

        public sealed class Config : Java.Lang.Object
        {
            private Config()
            {
            }

            public static readonly Config Alpha8 = new Config();
            public static readonly Config Argb4444 = new Config();
            public static readonly Config Argb8888 = new Config();
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            internal readonly SKEncodedImageFormat Value;

            private CompressFormat(SKEncodedImageFormat value)
            {
                Value = value;
            }

            public static readonly CompressFormat Png = new CompressFormat(SKEncodedImageFormat.Png);
            public static readonly CompressFormat Jpeg = new CompressFormat(SKEncodedImageFormat.Jpeg);
            public static readonly CompressFormat Webp = new CompressFormat(SKEncodedImageFormat.Webp);
        }
    }

    /// <summary>Decodes PNG and JPEG files, streams and drawable resources, optionally only their size or subsampled.</summary>
    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds;
            public int InSampleSize;
            public bool InPurgeable;
            public bool InInputShareable;
            public int OutWidth;
            public int OutHeight;
        }

        public static Bitmap DecodeFile(string pathName)
        {
            return DecodeFile(pathName, null);
        }

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (!File.Exists(pathName))
            {
                return null;
            }
            using (FileStream stream = File.OpenRead(pathName))
            {
                return DecodeStream(stream, null, opts);
            }
        }

        public static Bitmap DecodeResource(Resources res, int id)
        {
            return DecodeResource(res, id, null);
        }

        public static Bitmap DecodeResource(Resources res, int id, Options opts)
        {
            using (Stream stream = res.OpenRawResource(id))
            {
                return DecodeStream(stream, null, opts);
            }
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            return DecodeStream(stream, null, null);
        }

        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
        {
            // outPadding is never written here, whereas Android fills it from a nine-patch's
            // padding and otherwise sets all four sides to -1.
            if (stream == null)
            {
                return null;
            }
            var memory = new MemoryStream();
            stream.CopyTo(memory);
            memory.Position = 0;
            using (SKCodec codec = SKCodec.Create(memory))
            {
                if (codec == null)
                {
                    if (opts != null)
                    {
                        opts.OutWidth = -1;
                        opts.OutHeight = -1;
                    }
                    return null;
                }
                if (opts != null)
                {
                    // With InJustDecodeBounds these stay the full image size, ignoring
                    // InSampleSize, whereas Android reports the subsampled size.
                    opts.OutWidth = codec.Info.Width;
                    opts.OutHeight = codec.Info.Height;
                    if (opts.InJustDecodeBounds)
                    {
                        return null;
                    }
                }
                var info = new SKImageInfo(codec.Info.Width, codec.Info.Height, SKColorType.Rgba8888, SKAlphaType.Premul);
                var bitmap = new SKBitmap(info);
                codec.GetPixels(info, bitmap.GetPixels());
                int sample = opts == null ? 1 : Math.Max(1, opts.InSampleSize);
                // Android rounds the sample size down to a power of two.
                int power = 1;
                while (power * 2 <= sample)
                {
                    power *= 2;
                }
                if (power > 1)
                {
                    var smaller = bitmap.Resize(new SKImageInfo(Math.Max(1, info.Width / power), Math.Max(1, info.Height / power), SKColorType.Rgba8888, SKAlphaType.Premul), new SKSamplingOptions(SKFilterMode.Linear));
                    bitmap.Dispose();
                    bitmap = smaller;
                }
                if (opts != null)
                {
                    opts.OutWidth = bitmap.Width;
                    opts.OutHeight = bitmap.Height;
                }
                // A picture from the assets is listed on the screen by its asset name.
                return new Bitmap(bitmap) { Source = (stream as AssetManager.AssetInputStream)?.AssetName };
            }
        }
    }

    public class Canvas : Java.Lang.Object
    {
        internal readonly SKCanvas Value;

        public Canvas(Bitmap bitmap)
        {
            Value = new SKCanvas(bitmap.Value);
        }

        public int Save() => Value.Save();
        public void Restore() => Value.Restore();
        public void Translate(float dx, float dy) => Value.Translate(dx, dy);
        public void Scale(float sx, float sy) => Value.Scale(sx, sy);
        public void Rotate(float degrees) => Value.RotateDegrees(degrees);
        public void Concat(Matrix matrix) => Value.Concat(matrix.Value);

        public void DrawARGB(int a, int r, int g, int b) => Value.DrawColor(new SKColor((byte)r, (byte)g, (byte)b, (byte)a), SKBlendMode.SrcOver);
        public void DrawColor(Color color) => Value.DrawColor(color.ToSk(), SKBlendMode.SrcOver);

        public void DrawRect(Rect r, Paint paint) => Value.DrawRect(r.ToSk(), paint.Value);
        public void DrawRect(RectF r, Paint paint) => Value.DrawRect(r.ToSk(), paint.Value);
        public void DrawRect(float left, float top, float right, float bottom, Paint paint) => Value.DrawRect(new SKRect(left, top, right, bottom), paint.Value);
        public void DrawRoundRect(RectF r, float rx, float ry, Paint paint) => Value.DrawRoundRect(r.ToSk(), rx, ry, paint.Value);
        public void DrawCircle(float cx, float cy, float radius, Paint paint) => Value.DrawCircle(cx, cy, radius, paint.Value);
        public void DrawPath(Path path, Paint paint) => Value.DrawPath(path.Value, paint.Value);
        public void DrawLine(float x1, float y1, float x2, float y2, Paint paint) => Value.DrawLine(x1, y1, x2, y2, paint.Value);

        public void DrawText(string text, float x, float y, Paint paint)
        {
            // The paint's Typeface is not used, so text is drawn in Skia's default font at
            // TextSize, whereas Android draws it in the paint's typeface.
            using (var font = new SKFont { Size = paint.TextSize })
            {
                Value.DrawText(text ?? "", x, y, font, paint.Value);
            }
        }

        /// <summary>An alpha-only bitmap is drawn in the paint's colour, as on Android.</summary>
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
            using (var image = SKImage.FromBitmap(bitmap.Value))
            using (SKPaint p = paint?.Value.Clone())
            {
                if (paint?.MaskFilterValue is BlurMaskFilter blur && blur.ImageBlur != null)
                {
                    p.MaskFilter = null;
                    p.ImageFilter = blur.ImageBlur;
                    p.ColorFilter = bitmap.GetConfig() == Bitmap.Config.Alpha8 ? SKColorFilter.CreateBlendMode(p.Color, SKBlendMode.SrcIn) : null;
                }
                Value.DrawImage(image, left, top, paint?.Sampling ?? SKSamplingOptions.Default, p);
            }
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        {
            using (var image = SKImage.FromBitmap(bitmap.Value))
            {
                SKRect source = src == null ? new SKRect(0, 0, bitmap.Width, bitmap.Height) : (SKRect)src.ToSk();
                Value.DrawImage(image, source, (SKRect)dst.ToSk(), paint?.Sampling ?? SKSamplingOptions.Default, paint?.Value);
            }
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint)
        {
            using (var image = SKImage.FromBitmap(bitmap.Value))
            {
                SKRect source = src == null ? new SKRect(0, 0, bitmap.Width, bitmap.Height) : (SKRect)src.ToSk();
                Value.DrawImage(image, source, dst.ToSk(), paint?.Sampling ?? SKSamplingOptions.Default, paint?.Value);
            }
        }

        public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint)
        {
            Value.Save();
            Value.Concat(matrix.Value);
            DrawBitmap(bitmap, 0, 0, paint);
            Value.Restore();
        }
    }

    /// <summary>A camera frame in NV21, as the preview delivers it, that can be written as a JPEG.</summary>
    public class YuvImage : Java.Lang.Object
    {
        private readonly byte[] _data;

        public YuvImage(byte[] yuv, ImageFormatType format, int width, int height, int[] strides)
        {
            // The strides and the format are ignored, so every frame is read as NV21 with rows of
            // exactly Width bytes, whereas Android honours the given row strides and also reads
            // YUY2.
            _data = yuv;
            Width = width;
            Height = height;
            YuvFormat = format;
        }

        public int Width { get; }
        public int Height { get; }
        public ImageFormatType YuvFormat { get; }

        public bool CompressToJpeg(Rect rectangle, int quality, Stream stream)
        {
            int w = rectangle.Width();
            int h = rectangle.Height();
            using (var bitmap = new SKBitmap(new SKImageInfo(w, h, SKColorType.Rgba8888, SKAlphaType.Opaque)))
            {
                int frame = Width * Height;
                for (int y = 0; y < h; y++)
                {
                    for (int x = 0; x < w; x++)
                    {
                        int px = rectangle.Left + x;
                        int py = rectangle.Top + y;
                        int Y = _data[py * Width + px] & 0xff;
                        int uv = frame + (py / 2) * Width + (px & ~1);
                        int V = (_data[uv] & 0xff) - 128;
                        int U = (_data[uv + 1] & 0xff) - 128;
                        bitmap.SetPixel(x, y, new SKColor(Clamp(Y + 1.402 * V), Clamp(Y - 0.344 * U - 0.714 * V), Clamp(Y + 1.772 * U)));
                    }
                }
                using (var image = SKImage.FromBitmap(bitmap))
                using (SKData data = image.Encode(SKEncodedImageFormat.Jpeg, quality))
                {
                    data.SaveTo(stream);
                }
            }
            return true;
        }

        private static byte Clamp(double value) => (byte)Math.Max(0, Math.Min(255, value));
    }
}
