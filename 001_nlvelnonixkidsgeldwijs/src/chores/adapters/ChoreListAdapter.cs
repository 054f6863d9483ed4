using System.Collections.Generic;
using Android.Widget;
using Android.Views;
using Android.Database;
using Android.App;
using System;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Runtime;
using System.Linq;
using Android.OS;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.main.helpers;

namespace nl.velnonix.kidsgeldwijs.chores.adapters
{
	/// <summary>
	/// Custom listview adapter for the chores (karwei) overview
	/// </summary>
	internal class ChoreListAdapter : BaseAdapter<Java.Lang.Object>
	{
		// private members
		private List<Java.Lang.Object> _items;
		/// <summary>
		/// This holds the position of the last header that was rendered; it is only written and
		/// never read.
		/// </summary>
		private int _headerPosition = -1;

		// version 2 items
		public Java.Lang.Object item {get;set;}
		private DataSetObserver currentObserver;
		private Activity _activity;

		/// <summary>
		/// Initializes a new instance of the <see cref="nl.velnonix.kidsgeldwijs.chores.adapters.ChoreListAdapter"/> class.
		/// </summary>
		/// <param name="activity">Activity</param>
		/// <param name="items">Items</param>
		public ChoreListAdapter(Activity activity, List<Java.Lang.Object> items) {
			_activity = activity;
			_items = items;
		}

		/// <summary>
		/// Get item unique id.
		/// </summary>
		/// <returns>The item identifier.</returns>
		/// <param name="position">Position.</param>
		public override long GetItemId(int position)
		{
			// The id is just the position, so ids change whenever an item is removed or the list
			// is replaced.
			return position;
		}

		/// <summary>
		/// Get the item object.
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="position">Position.</param>
		public override Java.Lang.Object GetItem(int position)
		{
			return _items[position];
		}

		public override Java.Lang.Object this[int position] {
			get { return _items[position]; }
		}

		/// <summary>
		/// Render a view for a given row item (either header or item)
		/// </summary>
		/// <returns>The view.</returns>
		/// <param name="position">Index</param>
		/// <param name="convertView">Convert view.</param>
		/// <param name="parent">Parent.</param>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Rows that are neither Karwei nor ChoreHeader return convertView unchanged, which may
			// be null.
			var item = GetItem(position);

			if (item is Karwei) {
				Karwei karwei = (Karwei)item;
				convertView = StyleChoreItem(karwei, convertView, parent);
			}
			else if (item is ChoreHeader){
				ChoreHeader header = (ChoreHeader)item;
				convertView = StyleChoreHeader(header, convertView, parent);
				_headerPosition = position;
			}

			return convertView;
		}

		/// <summary>
		/// Style the chore item header
		/// </summary>
		/// <returns>The chore header.</returns>
		/// <param name="header">Header text</param>
		/// <param name="convertView">Convert view.</param>
		/// <param name="parent">Parent.</param>
		private View StyleChoreHeader(ChoreHeader header, View convertView, ViewGroup parent) {
			Log.Debug("ChoreListAdapter", "StyleChoreHeader {0}, {1}", header, convertView);
			// Headers and chores share one list, so a recycled view is only reused when its Tag
			// holder matches the row type; otherwise a fresh view is inflated.
			if (convertView == null || !(convertView.Tag is HeaderHolder)) {
				convertView = _activity.LayoutInflater.Inflate(Resource.Layout.ChoreHeader, parent, false);
				FontManager.SetFont((ViewGroup)convertView);
				HeaderHolder holder = new HeaderHolder();
				holder.headerText = convertView.FindViewById<TextView>(Resource.Id.ChoreHeaderText);
				convertView.Tag = holder;
			}
			HeaderHolder viewHolder = (HeaderHolder)convertView.Tag;

			viewHolder.headerText.Text = header.title;
			return convertView;
		}
		
		/// <summary>
		/// Style the chore item
		/// </summary>
		/// <returns>The chore item.</returns>
		/// <param name="karwei">Karwei.</param>
		/// <param name="convertView">Convert view.</param>
		/// <param name="parent">Parent.</param>
		private View StyleChoreItem(Karwei karwei, View convertView, ViewGroup parent) {
			// A header view passed in here is replaced rather than reused, because its Tag is a
			// HeaderHolder.
			if (convertView == null || !(convertView.Tag is ChoreHolder)) {
				convertView = _activity.LayoutInflater.Inflate(Resource.Layout.GridChoreCell, parent, false);
				FontManager.SetFont((ViewGroup)convertView);
				ChoreHolder holder = new ChoreHolder();
				holder.choreImage = convertView.FindViewById<ImageView>(Resource.Id.wishItemImage);
				holder.choreText = convertView.FindViewById<TextView>(Resource.Id.wishItemText);
			
				convertView.Tag = holder;
			}
			ChoreHolder viewHolder = (ChoreHolder)convertView.Tag;
			viewHolder.choreText.Text = string.Format("{0} voor {1}", karwei.wat, karwei.metWie);

			if (karwei.foto != null) {
				// The photo is expected next to the stored path, with a "_border_normal.png"
				// suffix; if that file is missing, CreateFromPath gives null and the image is
				// cleared.
				Drawable imgDef = Drawable.CreateFromPath (karwei.foto + "_border_normal.png");
				viewHolder.choreImage.SetImageDrawable (imgDef);

			} else {
				// A recycled cell must always get an image, otherwise it would keep the previous
				// chore's photo.
				viewHolder.choreImage.SetImageResource (Resource.Drawable.CameraIcon);
			}

			viewHolder.choreImage.SetScaleType (ImageView.ScaleType.FitCenter);
			return convertView;
		}

		/// <summary>
		/// The holders derive from Java.Lang.Object because View.Tag only accepts Java objects.
		/// </summary>
		private class HeaderHolder : Java.Lang.Object
		{
			public TextView headerText { get; set; }

		}
		private class ChoreHolder : Java.Lang.Object
		{
			public TextView choreText { get; set; }
			public ImageView choreImage { get; set; }

		}

		/// <summary>
		/// Set items to display
		/// </summary>
		/// <param name="items">Items.</param>
		public void SetItems(List<Java.Lang.Object> items) {
			// The list is taken by reference, so later changes by the caller show up without a
			// notify.
			_items = items;
			NotifyDataSetChanged ();
		}

		/// <summary>
		/// Remove an item from the list
		/// </summary>
		/// <param name="item">Item.</param>
		public void RemoveItem(Java.Lang.Object item) {
			// Removal uses object equality, so the same instance must be passed as the one in the
			// list.
			_items.Remove(item);
			NotifyDataSetChanged ();
		}

		/// <summary>
		/// Overwrite Register Observer base function to allow for override
		/// </summary>
		/// <param name="observer">Observer.</param>
		public override void RegisterDataSetObserver (DataSetObserver observer)
		{
			// Only the most recently registered observer is kept.
			SetCurrentObserver (observer);	
			base.RegisterDataSetObserver (observer);
		}

		/// <summary>
		/// Get the current observer, to perform updates when required
		/// </summary>
		/// <returns>The current observer.</returns>
		public DataSetObserver getCurrentObserver()
		{
			return currentObserver;
		}

		/// <summary>
		/// Overwrite current observer variable,
		/// </summary>
		/// <param name="currentObserver">Data Observer.</param>
		public void SetCurrentObserver(DataSetObserver currentObserver) {
			this.currentObserver = currentObserver;
		}

		/// <summary>
		/// Get the amount of karwei items
		/// </summary>
		public override int Count {
			get {
				// Both branches return the same count; a null list throws here.
				if (_items.Count() == 0) {
					return 0;
				}
				return _items.Count();
			}
		}

		public override bool IsEnabled (int position)
		{
			// Header rows are disabled, so they cannot be clicked and the list does not draw them
			// as selectable.
			Java.Lang.Object _object = _items [position];
			if(_object is Karwei){
				return true;
			}
			else {
				// other objects are not enabled.
				return false;
			}
		}

		/// <summary>
		/// Get the amount of unfinished karweien
		/// </summary>
		/// <returns>The unfinished karweien.</returns>
		internal int GetUnfinishedChoreCount() {
			return CountChores (false);
		}

		/// <summary>
		/// Get the amount of finished karweien
		/// </summary>
		/// <returns>The finished karweien.</returns>
		internal int GetFinishedChoreCount() {
			return CountChores (true);
		}

		/// <summary>
		/// Count the amount of karweien given a certain flag (either finished or not)
		/// </summary>
		/// <returns>The amount of chores.</returns>
		/// <param name="finished">If true, count the finished karweien.</param>
		private int CountChores(bool finished) {
			// Only Karwei rows are counted, so headers never affect the totals.
			var count = 0;
			foreach (var item in _items) {
				if (item is Karwei) {
					Karwei karwei = (Karwei)item;
					if (karwei.karweiBereikt == finished)
						count += 1;
				}
			}
			return count;
		}
	}
}
