// Stand-in for Android.Graphics.Drawables: bitmaps, colours, layers and gradients that draw onto
// a Canvas. Each drawable knows the name of its source (resource or file) for the device's screen.
using System;
using System.IO;
using System.Linq;
using Android.Content.Res;
using SkiaSharp;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; } = new Rect();
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public int Alpha { get; set; } = 255;

        /// <summary>Where it came from: a resource name, a file name or its kind.</summary>
        internal string Name { get; set; }

        public void SetBounds(int left, int top, int right, int bottom)
        {
            Bounds.Set(left, top, right, bottom);
        }

        public abstract void Draw(Canvas canvas);

        /// <summary>The image file at a path, or null when there is none.</summary>
        public static Drawable CreateFromPath(string pathName)
        {
            Bitmap bitmap = pathName == null ? null : BitmapFactory.DecodeFile(pathName);
            return bitmap == null ? null : new BitmapDrawable(bitmap) { Name = System.IO.Path.GetFileName(pathName) };
        }

        internal static Drawable CreateFromResource(Resources res, int id)
        {
            Bitmap bitmap = BitmapFactory.DecodeResource(res, id);
            if (bitmap == null)
            {
                throw new Resources.NotFoundException("drawable " + res.GetResourceEntryName(id) + " is not an image");
            }
            return new BitmapDrawable(res, bitmap) { Name = res.GetResourceEntryName(id) };
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
            Name = bitmap?.Source ?? "bitmap";
        }

        /// <summary>
        /// The resources argument is ignored, so the intrinsic size is the bitmap's pixel size,
        /// whereas Android scales a BitmapDrawable's intrinsic size to the density of the given
        /// resources.
        /// </summary>
        public BitmapDrawable(Resources res, Bitmap bitmap) : this(bitmap)
        {
        }

        public Bitmap Bitmap { get; }
        public override int IntrinsicWidth => Bitmap.Width;
        public override int IntrinsicHeight => Bitmap.Height;

        public override void Draw(Canvas canvas)
        {
            var paint = new Paint(PaintFlags.FilterBitmap) { Alpha = Alpha };
            canvas.DrawBitmap(Bitmap, null, Bounds, paint);
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
            Name = color.ToString();
        }

        public Color Color { get; set; }

        /// <summary>
        /// Alpha is not applied in this stub, whereas Android's ColorDrawable multiplies the
        /// colour's alpha by it.
        /// </summary>
        public override void Draw(Canvas canvas)
        {
            canvas.DrawRect(Bounds, new Paint { Color = Color });
        }
    }

    /// <summary>Drawables drawn on top of each other, the first at the bottom.</summary>
    public class LayerDrawable : Drawable
    {
        private readonly Drawable[] _layers;

        public LayerDrawable(Drawable[] layers)
        {
            _layers = layers;
            Name = string.Join("+", layers.Where(l => l != null).Select(l => l.Name));
        }

        public Drawable GetDrawable(int index) => _layers[index];
        public override int IntrinsicWidth => _layers.Where(l => l != null).Select(l => l.IntrinsicWidth).DefaultIfEmpty(-1).Max();
        public override int IntrinsicHeight => _layers.Where(l => l != null).Select(l => l.IntrinsicHeight).DefaultIfEmpty(-1).Max();

        public override void Draw(Canvas canvas)
        {
            foreach (Drawable layer in _layers.Where(l => l != null))
            {
                layer.SetBounds(Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom);
                layer.Draw(canvas);
            }
        }
    }

    public enum ShapeType
    {
        Rectangle = 0,
        Oval = 1
    }

    public enum GradientType
    {
        LinearGradient = 0,
        RadialGradient = 1,
        SweepGradient = 2
    }

    /// <summary>A shape filled with a gradient of colours: linear along its orientation, or radial around its centre.</summary>
    public class GradientDrawable : Drawable
    {
        private readonly int[] _colors;
        private readonly Orientation _orientation;
        private ShapeType _shape;
        private GradientType _type;
        private float _radius;
        private float _centerX = 0.5f;
        private float _centerY = 0.5f;

        public GradientDrawable(Orientation orientation, int[] colors)
        {
            _orientation = orientation;
            _colors = colors;
            Name = "gradient";
        }

        public void SetShape(ShapeType shape) => _shape = shape;
        public void SetGradientType(GradientType gradient) => _type = gradient;
        public void SetGradientRadius(float gradientRadius) => _radius = gradientRadius;

        public void SetGradientCenter(float x, float y)
        {
            _centerX = x;
            _centerY = y;
        }

        public override void Draw(Canvas canvas)
        {
            SKColor[] colors = _colors.Select(c => new Color(c).ToSk()).ToArray();
            SKRect r = new SKRect(Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom);
            // A sweep gradient is drawn here as a linear one, and only LeftRight runs horizontally
            // while every other orientation runs top to bottom, whereas Android draws sweep
            // gradients and honours all eight orientations.
            SKShader shader = _type == GradientType.RadialGradient
                ? SKShader.CreateRadialGradient(new SKPoint(r.Left + _centerX * r.Width, r.Top + _centerY * r.Height), Math.Max(1, _radius), colors, SKShaderTileMode.Clamp)
                : SKShader.CreateLinearGradient(new SKPoint(r.Left, r.Top), _orientation == Orientation.LeftRight ? new SKPoint(r.Right, r.Top) : new SKPoint(r.Left, r.Bottom), colors, SKShaderTileMode.Clamp);
            using (var paint = new SKPaint { Shader = shader })
            {
                if (_shape == ShapeType.Oval)
                {
                    canvas.Value.DrawOval(r, paint);
                }
                else
                {
                    canvas.Value.DrawRect(r, paint);
                }
            }
        }

        public enum Orientation
        {
            TopBottom,
            TrBl,
            RightLeft,
            BrTl,
            BottomTop,
            BlTr,
            LeftRight,
            TlBr
        }
    }
}
