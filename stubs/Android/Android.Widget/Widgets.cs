// Stand-in for Android.Widget's views: text, edit text, buttons, images, check boxes, radio
// groups and the three layouts. Each holds its state and raises its events; LinearLayout stacks
// its children, the other layouts place them at their margins.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        private string _text = "";
        private string _hint;
        private float _textSize = 14f;
        private Typeface _typeface;
        private TypefaceStyle _style;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            if (attrs == null)
            {
                return;
            }
            string value;
            if ((value = attrs.GetAttributeValue(null, "text")) != null)
            {
                _text = Resources.Resolve(value);
            }
            if ((value = attrs.GetAttributeValue(null, "hint")) != null)
            {
                _hint = Resources.Resolve(value);
            }
            if ((value = attrs.GetAttributeValue(null, "textSize")) != null)
            {
                // sp is read as dp here, so the user's font scale is not applied to sizes from
                // XML. Android scales sp by the font scale, and SetTextSize below does use
                // ScaledDensity.
                _textSize = Resources.ParseDimension(value.Replace("sp", "dp"));
            }
            if ((value = attrs.GetAttributeValue(null, "textStyle")) != null)
            {
                _style = value.Contains("bold") && value.Contains("italic") ? TypefaceStyle.BoldItalic
                    : value.Contains("bold") ? TypefaceStyle.Bold : value.Contains("italic") ? TypefaceStyle.Italic : TypefaceStyle.Normal;
            }
            if ((value = attrs.GetAttributeValue(null, "textColor")) != null)
            {
                CurrentTextColor = Color.ParseColor(Resources.Resolve(value));
            }
            if ((value = attrs.GetAttributeValue(null, "maxLength")) != null)
            {
                MaxLength = int.Parse(value, CultureInfo.InvariantCulture);
            }
            if ((value = attrs.GetAttributeValue(null, "imeOptions")) != null)
            {
                // Only actionDone and actionNext are recognised. Other actions, such as
                // actionSearch or actionGo, and any flags fall back to Unspecified, unlike
                // Android.
                ImeOptions = value.Contains("actionDone") ? ImeAction.Done : value.Contains("actionNext") ? ImeAction.Next : ImeAction.Unspecified;
            }
            if ((value = attrs.GetAttributeValue(null, "inputType")) != null)
            {
                // Any value containing "number" becomes ClassNumber and every other value becomes
                // ClassText. Variations such as textPassword and any flags are dropped, unlike
                // Android.
                InputType = value.Contains("number") ? InputTypes.ClassNumber : InputTypes.ClassText;
            }
        }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public virtual string Text
        {
            get => _text;
            set
            {
                string text = value ?? "";
                if (MaxLength >= 0 && text.Length > MaxLength)
                {
                    text = text.Substring(0, MaxLength);
                }
                string old = _text;
                BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, text.Length));
                _text = text;
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, old.Length, text.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
                RequestLayout();
            }
        }

        public void SetText(int resid)
        {
            Text = Resources.GetString(resid);
        }

        public string Hint
        {
            get => _hint;
            set => _hint = value;
        }

        public int MaxLength { get; set; } = -1;
        public ImeAction ImeOptions { get; set; }
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public GravityFlags Gravity { get; set; }
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public Color CurrentTextColor { get; private set; } = Color.Black;

        /// <summary>The text size in pixels.</summary>
        public float TextSize => _textSize;

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            // Every unit except Px is scaled by ScaledDensity here. Android scales dp by the
            // density and pt, in or mm by their own factors.
            _textSize = unit == ComplexUnitType.Px ? size : size * Resources.DisplayMetrics.ScaledDensity;
            RequestLayout();
        }

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color;
        }

        /// <summary>The font of the text, with its style (textStyle, or the style it was set with).</summary>
        public Typeface Typeface
        {
            get => Typeface.Create(_typeface ?? Typeface.Default, _style);
            set
            {
                _typeface = value;
                _style = value?.Style ?? TypefaceStyle.Normal;
            }
        }

        public void SetTypeface(Typeface typeface, TypefaceStyle style)
        {
            _typeface = typeface;
            _style = style;
        }

        /// <summary>
        /// Each read returns a fresh Paint that holds only the size. Android returns the view's own
        /// paint, and changes to it affect how the text is drawn.
        /// </summary>
        public Paint Paint => new Paint { TextSize = _textSize };

        /// <summary>The keyboard's action key (Done, Next ...) on this field.</summary>
        public void OnEditorAction(ImeAction actionCode)
        {
            // This only raises the event. When no handler deals with the action, Android also
            // takes a default step, such as moving the focus on for Next.
            EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode, null));
        }

        protected internal override (int Width, int Height) MeasureContent(int maxWidth, int maxHeight)
        {
            string shown = _text.Length > 0 ? _text : _hint ?? "";
            string[] lines = shown.Split('\n');
            return ((int)Math.Ceiling(lines.Max(l => Paint.MeasureText(l))), (int)Math.Ceiling(lines.Length * _textSize * 1.25f));
        }

        protected override void OnDraw(Canvas canvas)
        {
            var paint = new Paint { TextSize = _textSize, Color = CurrentTextColor };
            // Draws the text as a single line at the padding and never draws the hint, which
            // Android shows in an empty field.
            canvas.DrawText(_text, PaddingLeft, PaddingTop + _textSize, paint);
        }

        internal override string Describe()
        {
            string s = " \"" + _text.Replace("\n", "\\n") + "\"";
            if (_text.Length == 0 && !string.IsNullOrEmpty(_hint))
            {
                s += " hint=\"" + _hint + "\"";
            }
            if (CurrentTextColor != Color.Black)
            {
                s += " color=" + CurrentTextColor;
            }
            return s;
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Focusable = true;
            FocusableInTouchMode = true;
            Clickable = true;
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Focusable = attrs.GetAttributeValue(null, "focusable") != "false";
            FocusableInTouchMode = Focusable;
            Clickable = true;
        }

        /// <summary>Touching a field gives it the focus, as the soft keyboard would come up.</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up && Enabled)
            {
                RequestFocus();
            }
            return base.OnTouchEvent(e);
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }
    }

    public abstract class CompoundButton : Button
    {
        private bool _checked;

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _checked = attrs?.GetAttributeValue(null, "checked") == "true";
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked != value)
                {
                    _checked = value;
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                    (Parent as RadioGroup)?.ChildChecked(this);
                }
            }
        }

        public virtual void Toggle()
        {
            Checked = !Checked;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up && Enabled)
            {
                Toggle();
            }
            return base.OnTouchEvent(e);
        }

        internal override string Describe()
        {
            return base.Describe() + (_checked ? " checked" : "");
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>A radio button is checked by a touch, never unchecked by one.</summary>
        public override void Toggle()
        {
            Checked = true;
        }
    }

    public class ImageView : View
    {
        private Drawable _drawable;
        private Matrix _matrix = new Matrix();
        private ScaleType _scaleType = ScaleType.FitCenter;

        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            if (attrs == null)
            {
                return;
            }
            string value;
            if ((value = attrs.GetAttributeValue(null, "src")) != null)
            {
                _drawable = LayoutInflater.ResolveDrawable(Resources, value);
            }
            if ((value = attrs.GetAttributeValue(null, "scaleType")) != null)
            {
                _scaleType = ScaleType.Parse(value);
            }
        }

        public Drawable Drawable => _drawable;

        /// <summary>As on Android, only a new image size needs a layout pass; otherwise the view is redrawn.</summary>
        public void SetImageDrawable(Drawable drawable)
        {
            bool resized = _drawable?.IntrinsicWidth != drawable?.IntrinsicWidth || _drawable?.IntrinsicHeight != drawable?.IntrinsicHeight;
            _drawable = drawable;
            if (resized)
            {
                RequestLayout();
            }
            else
            {
                Invalidate();
            }
        }

        public virtual void SetImageResource(int resId)
        {
            SetImageDrawable(Resources.GetDrawable(resId));
        }

        public void SetImageBitmap(Bitmap bitmap)
        {
            SetImageDrawable(bitmap == null ? null : new BitmapDrawable(Resources, bitmap));
        }

        public void SetImageURI(Android.Net.Uri uri)
        {
            SetImageDrawable(uri == null ? null : Drawable.CreateFromPath(uri.Path));
        }

        public void SetScaleType(ScaleType scaleType)
        {
            _scaleType = scaleType;
            RequestLayout();
        }

        /// <summary>
        /// The body is empty in this stub. Android resizes the view so that it keeps the image's
        /// aspect ratio.
        /// </summary>
        public void SetAdjustViewBounds(bool adjustViewBounds)
        {
        }

        /// <summary>
        /// The value is only stored, since OnDraw never applies it. Android draws the image with
        /// this alpha.
        /// </summary>
        public int ImageAlpha { get; set; } = 255;

        /// <summary>The matrix the image is drawn with: set by the code, or the fit worked out at layout.</summary>
        public Matrix ImageMatrix
        {
            get => new Matrix(_matrix);
            set
            {
                _matrix = new Matrix(value);
                Invalidate();
            }
        }

        internal override void OnLayoutChildren()
        {
            if (_drawable == null || _scaleType == ScaleType.Matrix)
            {
                return;
            }
            float iw = _drawable.IntrinsicWidth;
            float ih = _drawable.IntrinsicHeight;
            float vw = Width - PaddingLeft - PaddingRight;
            float vh = Height - PaddingTop - PaddingBottom;
            if (iw <= 0 || ih <= 0)
            {
                return;
            }
            // Every scale type except Matrix gets this centred fit-to-view scale, with
            // CenterInside capped at 1. Android instead stretches for FitXy, aligns to the start
            // for FitStart, keeps the image size for Center and fills with cropping for
            // CenterCrop.
            float scale = Math.Min(vw / iw, vh / ih);
            if (_scaleType == ScaleType.CenterInside)
            {
                scale = Math.Min(scale, 1f);
            }
            var m = new Matrix();
            m.SetScale(scale, scale);
            m.PostTranslate(PaddingLeft + (vw - iw * scale) / 2f, PaddingTop + (vh - ih * scale) / 2f);
            _matrix = m;
        }

        protected internal override (int Width, int Height) MeasureContent(int maxWidth, int maxHeight)
        {
            return _drawable == null ? (0, 0) : (Math.Max(0, _drawable.IntrinsicWidth), Math.Max(0, _drawable.IntrinsicHeight));
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (_drawable == null)
            {
                return;
            }
            canvas.Save();
            canvas.Concat(_matrix);
            _drawable.SetBounds(0, 0, _drawable.IntrinsicWidth, _drawable.IntrinsicHeight);
            _drawable.Draw(canvas);
            canvas.Restore();
        }

        internal override string Describe()
        {
            return _drawable == null ? "" : " image=" + _drawable.Name;
        }

        public sealed class ScaleType : Java.Lang.Object
        {
            private readonly string _name;

            private ScaleType(string name)
            {
                _name = name;
            }

            public static readonly ScaleType Matrix = new ScaleType("matrix");
            public static readonly ScaleType FitXy = new ScaleType("fitXY");
            public static readonly ScaleType FitCenter = new ScaleType("fitCenter");
            public static readonly ScaleType FitStart = new ScaleType("fitStart");
            public static readonly ScaleType Center = new ScaleType("center");
            public static readonly ScaleType CenterCrop = new ScaleType("centerCrop");
            public static readonly ScaleType CenterInside = new ScaleType("centerInside");

            internal static ScaleType Parse(string name)
            {
                return new[] { Matrix, FitXy, FitCenter, FitStart, Center, CenterCrop, CenterInside }.FirstOrDefault(s => s._name == name) ?? FitCenter;
            }

            public override string ToString() => _name;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
            Clickable = true;
            Focusable = true;
        }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
            Focusable = attrs.GetAttributeValue(null, "focusable") != "false";
        }

        public ImageButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Clickable = true;
            Focusable = true;
        }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    /// <summary>Stacks its children side by side or one below the other; weights share the space left.</summary>
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Orientation = attrs?.GetAttributeValue(null, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
        }

        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; private set; }

        /// <summary>
        /// The gravity is only stored, and the layout code below never reads it. Android uses it to
        /// place the children.
        /// </summary>
        public void SetGravity(GravityFlags gravity)
        {
            Gravity = gravity;
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            return new LayoutParams(Orientation == Orientation.Vertical ? LayoutParams.MatchParent : LayoutParams.WrapContent, LayoutParams.WrapContent);
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs)
        {
            return new LayoutParams(Context, attrs);
        }

        private bool Vertical => Orientation == Orientation.Vertical;

        /// <summary>Measures the children along the stack and returns each one's place.</summary>
        private List<(View Child, int Offset)> Stack(int width, int height, out int extentAlong, out int extentAcross)
        {
            var places = new List<(View, int)>();
            int along = Vertical ? height : width;
            int across = Vertical ? width : height;
            int used = 0;
            float weights = 0;
            extentAcross = 0;
            var visible = Children.Where(c => c.Visibility != ViewStates.Gone).ToList();
            foreach (View child in visible)
            {
                var m = Margins(child);
                float weight = (child.LayoutParameters as LayoutParams)?.Weight ?? 0;
                if (weight > 0)
                {
                    weights += weight;
                    used += Vertical ? m.Top + m.Bottom : m.Left + m.Right;
                    continue;
                }
                int left = Math.Max(0, along - used - (Vertical ? m.Top + m.Bottom : m.Left + m.Right));
                if (Vertical)
                {
                    child.MeasureView(across - m.Left - m.Right, left);
                    used += m.Top + child.MeasuredHeight + m.Bottom;
                }
                else
                {
                    child.MeasureView(left, across - m.Top - m.Bottom);
                    used += m.Left + child.MeasuredWidth + m.Right;
                }
            }
            int free = Math.Max(0, along - used);
            int offset = 0;
            foreach (View child in visible)
            {
                var m = Margins(child);
                var lp = child.LayoutParameters as LayoutParams;
                if (lp != null && lp.Weight > 0)
                {
                    int share = (int)(free * lp.Weight / weights);
                    var saved = (lp.Width, lp.Height);
                    if (Vertical)
                    {
                        lp.Height = share;
                    }
                    else
                    {
                        lp.Width = share;
                    }
                    child.MeasureView(Vertical ? across - m.Left - m.Right : share, Vertical ? share : across - m.Top - m.Bottom);
                    (lp.Width, lp.Height) = saved;
                }
                offset += Vertical ? m.Top : m.Left;
                places.Add((child, offset));
                offset += (Vertical ? child.MeasuredHeight + m.Bottom : child.MeasuredWidth + m.Right);
                extentAcross = Math.Max(extentAcross, Vertical ? m.Left + child.MeasuredWidth + m.Right : m.Top + child.MeasuredHeight + m.Bottom);
            }
            extentAlong = offset;
            return places;
        }

        protected internal override (int Width, int Height) MeasureContent(int maxWidth, int maxHeight)
        {
            Stack(maxWidth, maxHeight, out int along, out int across);
            return Vertical ? (across, along) : (along, across);
        }

        internal override void OnLayoutChildren()
        {
            int width = Width - PaddingLeft - PaddingRight;
            int height = Height - PaddingTop - PaddingBottom;
            foreach (var (child, offset) in Stack(width, height, out _, out _))
            {
                var m = Margins(child);
                if (Vertical)
                {
                    child.LayoutView(PaddingLeft + m.Left, PaddingTop + offset);
                }
                else
                {
                    child.LayoutView(PaddingLeft + offset, PaddingTop + m.Top);
                }
            }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(Context context, IAttributeSet attrs) : base(context, attrs)
            {
                string weight = attrs.GetAttributeValue(null, "layout_weight");
                Weight = weight == null ? 0 : float.Parse(weight, CultureInfo.InvariantCulture);
            }

            public float Weight { get; set; }
            /// <summary>
            /// This value is neither read from layout_gravity in XML nor used during layout here,
            /// unlike Android.
            /// </summary>
            public GravityFlags Gravity { get; set; }
        }
    }

    public class RadioGroup : LinearLayout
    {
        private int _checkedId = -1;

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = attrs.GetAttributeValue(null, "orientation") == "horizontal" ? Orientation.Horizontal : Orientation.Vertical;
            string check = attrs.GetAttributeValue(null, "checkedButton");
            if (check != null)
            {
                _checkedId = LayoutInflater.ResolveId(check);
            }
        }

        public int CheckedRadioButtonId => _checkedId;

        public override void AddView(View child, int index, ViewGroup.LayoutParams lp)
        {
            base.AddView(child, index, lp);
            if (child is RadioButton button)
            {
                if (button.Checked)
                {
                    ChildChecked(button);
                }
                else if (button.Id == _checkedId)
                {
                    button.Checked = true;
                }
            }
        }

        /// <summary>
        /// Android treats -1 as clearing the check. This stub only looks the id up and checks that
        /// button.
        /// </summary>
        public void Check(int id)
        {
            (FindViewById(id) as RadioButton).Checked = true;
        }

        internal void ChildChecked(CompoundButton button)
        {
            if (!button.Checked)
            {
                if (_checkedId == button.Id)
                {
                    _checkedId = -1;
                }
                return;
            }
            _checkedId = button.Id;
            foreach (View child in Children)
            {
                if (child != button && child is RadioButton other)
                {
                    other.Checked = false;
                }
            }
        }
    }

    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        Above = 2,
        Below = 3,
        AlignBaseline = 4,
        AlignLeft = 5,
        AlignTop = 6,
        AlignRight = 7,
        AlignBottom = 8,
        AlignParentLeft = 9,
        AlignParentTop = 10,
        AlignParentRight = 11,
        AlignParentBottom = 12,
        CenterInParent = 13,
        CenterHorizontal = 14,
        CenterVertical = 15
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public GravityFlags Gravity { get; private set; }

        public void SetGravity(GravityFlags gravity)
        {
            Gravity = gravity;
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs)
        {
            return new LayoutParams(Context, attrs);
        }

        public new class LayoutParams : MarginLayoutParams
        {
            private readonly Dictionary<LayoutRules, int> _rules = new Dictionary<LayoutRules, int>();

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            /// <summary>
            /// Unlike Android, this constructor reads no layout_* positioning rules from XML.
            /// </summary>
            public LayoutParams(Context context, IAttributeSet attrs) : base(context, attrs)
            {
            }

            public void AddRule(LayoutRules verb)
            {
                // Rules are only stored, and nothing here reads them to place children. Android
                // positions each child by its rules.
                _rules[verb] = -1;
            }

            public void AddRule(LayoutRules verb, int anchor)
            {
                _rules[verb] = anchor;
            }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public GravityFlags ForegroundGravity { get; private set; }

        public void SetForegroundGravity(GravityFlags gravity)
        {
            ForegroundGravity = gravity;
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height)
            {
                Gravity = gravity;
            }

            public GravityFlags Gravity { get; set; }
        }
    }
}
