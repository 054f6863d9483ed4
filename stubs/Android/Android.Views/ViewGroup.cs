// Stand-in for Android.Views.ViewGroup: holds its children in order, finds views below it,
// places children at their margins and draws them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// Android's ViewGroup is abstract and leaves onLayout to its subclasses; this stub can be
    /// built on its own and lays out each child at the padding plus its margins.
    /// </summary>
    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        IViewParent IViewParent.Parent => Parent;

        public int ChildCount => _children.Count;

        internal IReadOnlyList<View> Children => _children;

        /// <summary>Null for an index outside the children, as on Android.</summary>
        public View GetChildAt(int index)
        {
            return index >= 0 && index < _children.Count ? _children[index] : null;
        }

        public void AddView(View child) => AddView(child, -1, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        public void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        public void AddView(View child, LayoutParams lp) => AddView(child, -1, lp);
        public void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

        public virtual void AddView(View child, int index, LayoutParams lp)
        {
            if (child.Parent != null)
            {
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            // The parameters are stored as given, while Android first checks them with
            // checkLayoutParams and replaces any that fail through generateLayoutParams.
            child.LayoutParameters = lp;
            child.Parent = this;
            // An index above the child count appends here, where Android throws
            // IndexOutOfBoundsException; a negative index appends in both.
            if (index < 0 || index > _children.Count)
            {
                _children.Add(child);
            }
            else
            {
                _children.Insert(index, child);
            }
            if (IsAttachedToWindow)
            {
                child.DispatchAttached(true);
            }
            RequestLayout();
        }

        internal override void DispatchAttached(bool attached)
        {
            base.DispatchAttached(attached);
            foreach (View child in _children.ToArray())
            {
                child.DispatchAttached(attached);
            }
        }

        public virtual void RemoveView(View child)
        {
            int index = _children.IndexOf(child);
            if (index >= 0)
            {
                RemoveViewAt(index);
            }
        }

        public void RemoveViewAt(int index)
        {
            View child = _children[index];
            // The focus leaves a view that is taken out of the window.
            StandIn.Window window = Window;
            if (window != null && window.Focused != null && child.IsAncestorOf(window.Focused))
            {
                window.SetFocus(null);
            }
            _children.RemoveAt(index);
            child.Parent = null;
            if (window != null)
            {
                child.DispatchAttached(false);
            }
            RequestLayout();
        }

        public void RemoveAllViews()
        {
            while (_children.Count > 0)
            {
                RemoveViewAt(_children.Count - 1);
            }
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
            {
                return this;
            }
            foreach (View child in _children)
            {
                View found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        protected virtual LayoutParams GenerateDefaultLayoutParams()
        {
            return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        }

        /// <summary>The layout parameters of a child written in a layout file.</summary>
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs)
        {
            // Android's ViewGroup returns a plain LayoutParams here; this stub returns
            // MarginLayoutParams, so margins written in layout files apply to any ViewGroup.
            return new MarginLayoutParams(Context, attrs);
        }

        // Plain layout: each child at the padding plus its margins, sized within what is left.

        protected internal override (int Width, int Height) MeasureContent(int maxWidth, int maxHeight)
        {
            int w = 0;
            int h = 0;
            foreach (View child in _children)
            {
                if (child.Visibility == ViewStates.Gone)
                {
                    continue;
                }
                var m = Margins(child);
                child.MeasureView(maxWidth - m.Left - m.Right, maxHeight - m.Top - m.Bottom);
                w = Math.Max(w, m.Left + child.MeasuredWidth + m.Right);
                h = Math.Max(h, m.Top + child.MeasuredHeight + m.Bottom);
            }
            return (w, h);
        }

        internal override void OnLayoutChildren()
        {
            foreach (View child in _children)
            {
                if (child.Visibility == ViewStates.Gone)
                {
                    continue;
                }
                var m = Margins(child);
                child.MeasureView(Width - PaddingLeft - PaddingRight - m.Left - m.Right, Height - PaddingTop - PaddingBottom - m.Top - m.Bottom);
                child.LayoutView(PaddingLeft + m.Left, PaddingTop + m.Top);
            }
        }

        internal static (int Left, int Top, int Right, int Bottom) Margins(View child)
        {
            return child.LayoutParameters is MarginLayoutParams m ? (m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin) : (0, 0, 0, 0);
        }

        internal override void DispatchDraw(Canvas canvas)
        {
            foreach (View child in _children)
            {
                if (child.Visibility != ViewStates.Visible)
                {
                    continue;
                }
                canvas.Save();
                canvas.Translate(child.X, child.Y);
                child.Draw(canvas);
                canvas.Restore();
            }
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(Context context, IAttributeSet attrs)
            {
                Width = Size(context, attrs, "layout_width");
                Height = Size(context, attrs, "layout_height");
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height)
            {
            }

            public int Width { get; set; }
            public int Height { get; set; }

            private static int Size(Context context, IAttributeSet attrs, string name)
            {
                string value = attrs?.GetAttributeValue(null, name);
                switch (value)
                {
                    // A missing layout_width or layout_height becomes WrapContent in this stub,
                    // while Android throws when either attribute is absent.
                    case null:
                    case "wrap_content":
                        return WrapContent;
                    case "match_parent":
                    case "fill_parent":
                        return MatchParent;
                    default:
                        return (int)Math.Round(context.Resources.ParseDimension(value));
                }
            }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m)
                {
                    SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
                }
            }

            public MarginLayoutParams(Context context, IAttributeSet attrs) : base(context, attrs)
            {
                int all = Margin(context, attrs, "layout_margin", 0);
                LeftMargin = Margin(context, attrs, "layout_marginLeft", Margin(context, attrs, "layout_marginStart", all));
                TopMargin = Margin(context, attrs, "layout_marginTop", all);
                RightMargin = Margin(context, attrs, "layout_marginRight", Margin(context, attrs, "layout_marginEnd", all));
                BottomMargin = Margin(context, attrs, "layout_marginBottom", all);
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }

            private static int Margin(Context context, IAttributeSet attrs, string name, int fallback)
            {
                string value = attrs?.GetAttributeValue(null, name);
                return value == null ? fallback : (int)Math.Round(context.Resources.ParseDimension(value));
            }
        }
    }

    internal static class ViewExtensions
    {
        public static bool IsAncestorOf(this View ancestor, View view)
        {
            for (View v = view; v != null; v = v.Parent as View)
            {
                if (v == ancestor)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
