// Stand-in for Android.Widget's adapter views: a list, grid or spinner shows one child view per
// item of its adapter, rebuilt when the adapter's data changes, and raises ItemClick or
// ItemSelected for the device's "item" command.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        private readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual bool IsEnabled(int position) => true;

        public virtual void RegisterDataSetObserver(DataSetObserver observer)
        {
            _observers.Add(observer);
        }

        public virtual void UnregisterDataSetObserver(DataSetObserver observer)
        {
            _observers.Remove(observer);
        }

        public void NotifyDataSetChanged()
        {
            foreach (DataSetObserver observer in _observers.ToList())
            {
                observer.OnChanged();
            }
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    /// <summary>An adapter over a list of texts, shown in plain text views.</summary>
    public class ArrayAdapter : BaseAdapter
    {
        private readonly Context _context;
        private readonly List<string> _items;

        /// <summary>
        /// The textViewResourceId argument is ignored. Android inflates that layout for each item,
        /// while this stub always shows a plain TextView (see GetView).
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, IList<string> items)
        {
            _context = context;
            _items = items.ToList();
        }

        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId)
        {
            return new ArrayAdapter(context, textViewResId, context.Resources.GetStringArray(textArrayResId));
        }

        /// <summary>
        /// The body is empty in this stub. Android stores this layout and uses it for the spinner's
        /// drop-down items.
        /// </summary>
        public void SetDropDownViewResource(int resource)
        {
        }

        public override int Count => _items.Count;
        public override Java.Lang.Object GetItem(int position) => _items[position];
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView as TextView ?? new TextView(_context);
            view.Text = _items[position];
            return view;
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        private View _emptyView;

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        internal abstract IAdapter RawAdapter { get; }

        public View EmptyView
        {
            get => _emptyView;
            set
            {
                _emptyView = value;
                UpdateEmptyStatus();
            }
        }

        public int SelectedItemPosition { get; private set; } = InvalidPosition;
        private int _dispatchedPosition = InvalidPosition;

        public virtual void SetSelection(int position)
        {
            SelectedItemPosition = position;
            // Like Android, listeners hear of the new selection after the current work.
            Post(DispatchSelection);
        }

        private void DispatchSelection()
        {
            if (SelectedItemPosition != _dispatchedPosition && RawAdapter != null && SelectedItemPosition < RawAdapter.Count)
            {
                _dispatchedPosition = SelectedItemPosition;
                // A cleared selection raises nothing here. Android calls the listener's
                // nothing-selected callback in that case.
                if (SelectedItemPosition >= 0)
                {
                    ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(SelectedItemPosition), SelectedItemPosition, RawAdapter.GetItemId(SelectedItemPosition)));
                }
            }
        }

        /// <summary>A tap on item position: a click for lists and grids, a choice for a spinner.</summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
            {
                return false;
            }
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        /// <summary>Rebuilds one child per item and shows the empty view when there is none.</summary>
        internal void Populate()
        {
            RemoveAllViews();
            IAdapter adapter = RawAdapter;
            if (adapter != null)
            {
                // Every item gets a child at once, so a child's index equals its position.
                // Android's list views create children only for the visible rows and recycle them
                // through convertView, which this stub always passes as null.
                for (int i = 0; i < adapter.Count; i++)
                {
                    View child = adapter.GetView(i, null, this);
                    AddView(child, child.LayoutParameters ?? new AbsListView.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent));
                }
                if (this is AbsSpinner && SelectedItemPosition == InvalidPosition && adapter.Count > 0)
                {
                    SetSelection(0);
                }
            }
            UpdateEmptyStatus();
        }

        private void UpdateEmptyStatus()
        {
            if (_emptyView == null)
            {
                return;
            }
            bool empty = RawAdapter == null || RawAdapter.Count == 0;
            _emptyView.Visibility = empty ? ViewStates.Visible : ViewStates.Gone;
            Visibility = empty ? ViewStates.Gone : ViewStates.Visible;
        }

        internal sealed class Observer : DataSetObserver
        {
            private readonly AdapterView _view;

            public Observer(AdapterView view)
            {
                _view = view;
            }

            public override void OnChanged()
            {
                _view.Populate();
            }
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        private T _adapter;
        private Observer _observer;

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public T Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null && _observer != null)
                {
                    _adapter.UnregisterDataSetObserver(_observer);
                }
                _adapter = value;
                if (_adapter != null)
                {
                    _observer = new Observer(this);
                    _adapter.RegisterDataSetObserver(_observer);
                }
                Populate();
            }
        }

        internal override IAdapter RawAdapter => _adapter;
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetAdapter(IListAdapter adapter)
        {
            Adapter = adapter;
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            return Adapter.IsEnabled(position) && base.PerformItemClick(view, position, id);
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    /// <summary>Its items one below the other.</summary>
    public class ListView : AbsListView
    {
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected internal override (int Width, int Height) MeasureContent(int maxWidth, int maxHeight)
        {
            int h = 0;
            int w = 0;
            foreach (View child in Children)
            {
                child.MeasureView(maxWidth, maxHeight);
                h += child.MeasuredHeight;
                w = Math.Max(w, child.MeasuredWidth);
            }
            return (w, h);
        }

        internal override void OnLayoutChildren()
        {
            int top = PaddingTop;
            foreach (View child in Children)
            {
                child.MeasureView(Width - PaddingLeft - PaddingRight, int.MaxValue / 2);
                child.LayoutView(PaddingLeft, top);
                top += child.MeasuredHeight;
            }
        }
    }

    /// <summary>Its items in rows of NumColumns (auto_fit: as many columns of columnWidth as fit).</summary>
    public class GridView : AbsListView
    {
        private readonly int _numColumns;
        private readonly int _columnWidth;

        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            string columns = attrs.GetAttributeValue(null, "numColumns");
            _numColumns = columns == null || columns == "auto_fit" ? -1 : int.Parse(columns);
            string width = attrs.GetAttributeValue(null, "columnWidth");
            _columnWidth = width == null ? 175 : (int)Resources.ParseDimension(width);
        }

        private int Columns(int width) => _numColumns > 0 ? _numColumns : Math.Max(1, width / Math.Max(1, _columnWidth));

        internal override void OnLayoutChildren()
        {
            int columns = Columns(Width - PaddingLeft - PaddingRight);
            int cellWidth = (Width - PaddingLeft - PaddingRight) / columns;
            int top = PaddingTop;
            int rowHeight = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                View child = GetChildAt(i);
                child.MeasureView(cellWidth, int.MaxValue / 2);
                child.LayoutView(PaddingLeft + (i % columns) * cellWidth, top);
                rowHeight = Math.Max(rowHeight, child.MeasuredHeight);
                if (i % columns == columns - 1)
                {
                    top += rowHeight;
                    rowHeight = 0;
                }
            }
        }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>Shows its items; choosing one (the device's "item" command) selects it.</summary>
    public class Spinner : AbsSpinner
    {
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            SetSelection(position);
            return true;
        }

        internal override string Describe()
        {
            return SelectedItemPosition >= 0 ? " selected=" + SelectedItemPosition : "";
        }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged()
        {
        }
    }
}
