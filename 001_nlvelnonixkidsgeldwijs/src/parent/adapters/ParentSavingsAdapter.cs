/*
 * Renders Spaardoel savings goals as rows, reusing the recent_transaction_listitem layout. GetView
 * asks GetOrCreateViewHolder for a row. A new row is inflated, its four child views are looked up
 * once and kept in a ViewHolder stored in the row's Tag, and a recycled row hands back the holder
 * it already carries. PopulateItem then writes the goal's text, amount, date and picture through
 * the holder. It remembers the goal so that drawing an equal goal again in the same row is
 * skipped. Pictures for goals with a foto come from a SimpleImageCache owned by the adapter.
 */
using System.Collections.Generic;
using Android.App;
using Android.Database;
using Android.Graphics.Drawables;
using Android.Text.Format;
using Android.Util;
using Android.Views;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.main.helpers;
using Jeugdsparen_Common;

namespace nl.velnonix.kidsgeldwijs.parent.adapters
{
    internal class ParentSavingsAdapter : BaseAdapter<Jeugdsparen_Common.Spaardoel>
    {
        /// <summary>
        /// A class that is intended to optimize the generating of the any list.
        /// This contains the links to the UI elements of a layout.
        /// </summary>
        public class ViewHolder : Java.Lang.Object
        {
            /// <summary>
            /// ViewHolder derives from Java.Lang.Object because View.Tag only holds Java objects;
            /// these properties cache the row's child views so FindViewById runs once per inflated
            /// row.
            /// </summary>
            public ImageView Imageview { get; set; }

            public TextView Textview { get; set; }

            public TextView Amount { get; set; }

            public TextView TimeStamp { get; set; }

            /// <summary>
            /// Goal last written into this row; PopulateItem compares against it to skip repeat
            /// work and sets it only after all views are filled.
            /// </summary>
            public Jeugdsparen_Common.Spaardoel Savings { get; set; }
        }
        
        private List<Jeugdsparen_Common.Spaardoel> _items;
        private DataSetObserver currentObserver = null;
        private Activity _activity;
        private string TAG = "ParentSavingsAdapter";
        
        /// <summary>
        /// One cache per adapter instance; PopulateItem asks it for drawables by file name instead
        /// of setting the picture another way.
        /// </summary>
        private SimpleImageCache _imageCache;
        
        public ParentSavingsAdapter(Activity activity, List<Jeugdsparen_Common.Spaardoel> items)
        {
            _activity = activity;
            _items = items;
            _imageCache = new SimpleImageCache();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override Java.Lang.Object GetItem(int position) {
            return _items[position];
        }

        public override Jeugdsparen_Common.Spaardoel this[int position]
        {
            get { return _items[position]; }
        }
        
        public override View GetView(int position, View convertView, ViewGroup parent) {
            Log.Debug(TAG, "GetView{0},{1},{2}", position, convertView, parent);

            // The cast back to Spaardoel works because GetItem returns the list element itself.
            var item = (Jeugdsparen_Common.Spaardoel)GetItem(position);
            ViewHolder holder = null;
            
            // Captured before GetOrCreateViewHolder replaces convertView, since afterwards it is
            // never null.
            var newView = convertView == null;
            convertView = GetOrCreateViewHolder(convertView, parent, out holder);
                        
            PopulateItem(holder, item, position);

            //Only set font when view is created, not recycled
            if (newView) {
                FontManager.SetFont((ViewGroup) convertView);
            }

            return convertView;
        }
        
        private View GetOrCreateViewHolder(View convertView, ViewGroup parent, out ViewHolder holder)
        {
            if (convertView == null)
            {
                // No view to re-use, create new
                holder = new ViewHolder();
                convertView = _activity.LayoutInflater.Inflate (Resource.Layout.recent_transaction_listitem, parent, false);
                holder.Imageview = convertView.FindViewById<ImageView>(Resource.Id.iv_partner_avatar_picture);
                holder.Textview = convertView.FindViewById<TextView>(Resource.Id.tv_task_name);
                holder.Amount = convertView.FindViewById<TextView>(Resource.Id.tv_txreward);
                holder.TimeStamp = convertView.FindViewById<TextView>(Resource.Id.tv_amount);
                // Storing the holder in Tag is what lets the else branch get it back when the list
                // view hands this row over for reuse.
                convertView.Tag = holder;
            }
            else
            {
                // Re-use existing view
                holder = (ViewHolder)convertView.Tag;
            }

            return convertView;
        }
        
        private void PopulateItem(ViewHolder holder, Jeugdsparen_Common.Spaardoel savings, int position)
        {
            // If holder already contains current item, do nothing
            if (holder.Savings != null && holder.Savings.Equals(savings))
            {
                // The check uses Spaardoel.Equals, so a different object that compares equal also
                // leaves the row as it is.
                return;
            }
            
            // spaardoelBereikt chooses between the reached and the still-saving format; both put
            // the goal's naam in as {0}.
            if(savings.spaardoelBereikt)
            {
                holder.Textview.Text = string.Format(holder.Textview.Resources.GetString(Resource.String.savinggoal_reached_list), savings.naam);
            }
            else
            {
                holder.Textview.Text = string.Format(holder.Textview.Resources.GetString(Resource.String.savinggoal_save_list), savings.naam);
            }
            
            // Same "#,##0.00" pattern as the transactions list: 25 shows as 25.00.
            holder.Amount.Text = string.Format(holder.Amount.Resources.GetString(Resource.String.total_pocket_money_pay),
                savings.waarde.ToString("#,##0.00"));

            // Get time in millis and difference
            var time = savings.bereiktOp;
            System.DateTime now = System.DateTime.Now;

            // bereiktOp and now are both turned from 100-ns ticks into milliseconds on one base; a
            // goal reached 2 days ago gives 172,800,000 ms, below the 518,400,000 ms (6 days)
            // limit, and keeps the relative text.
            long timeInMillis = time.Ticks/10000;
            long deltaTimeInMillis = (now.Ticks/10000) - timeInMillis;

            //DateUtils wordt gebruikt omdat dit het enige is dat overeen komt met de iOS-versie
            var timeString = DateUtils.GetRelativeTimeSpanString(timeInMillis, now.Ticks / 10000, 0, FormatStyleFlags.AbbrevRelative);

            //Bij meer dan 6 dagen, te ouder
            if (deltaTimeInMillis >= DateUtils.DayInMillis * 6)
            {
                // At 6 days or more, the plain short date replaces the relative text.
                holder.TimeStamp.Text = time.ToShortDateString();
            }
            else
            { 
                holder.TimeStamp.Text = timeString;
            }
            
            if (savings.foto != null)
			{
				// Picture file name is foto plus "_border_normal.png", the same suffix
				// PeriodicDepositFragment uses for avatars; goals without a foto show the iconPig
				// drawable.
				string file = savings.foto + "_border_normal.png";
				holder.Imageview.SetImageDrawable(_imageCache.GetDrawable(file));
			}
			else
			{
				holder.Imageview.SetImageResource(Resource.Drawable.iconPig);
			}

			// Set on every fill, since a recycled row may have shown either kind of image before.
			holder.Imageview.SetScaleType(ImageView.ScaleType.FitCenter);

            // Set last, so a row counts as showing this goal only after every view has been
            // filled.
            holder.Savings = savings;
        }
        
        public void SetItems(List<Jeugdsparen_Common.Spaardoel> items)
        {
            _items = items;
            // Replacing the list needs NotifyDataSetChanged so Count and rows are read again.
            NotifyDataSetChanged();
        }

        public void RemoveItem(Jeugdsparen_Common.Spaardoel item)
        {
            // List.Remove drops the first element that Equals item; when none matches, the list is
            // unchanged but the view still redraws.
            _items.Remove(item);
            NotifyDataSetChanged();
        }

        public override int Count
        {
            get
            {
                // Count follows the current list, so an empty list gives no rows.
                if (_items.Count == 0)
                {
                    return 0;
                }
                return _items.Count;
            }
        }
    }
}
