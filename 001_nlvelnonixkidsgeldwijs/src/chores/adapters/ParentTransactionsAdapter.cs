/*
 * Renders a list of Transactie records as rows of the recent_transaction_listitem layout. GetView
 * inflates a row only when no recycled view is passed in. It hides and shrinks the avatar, picks a
 * header from bijaf and naam, shows waarde as a pay amount, and shows bereiktOp as a relative time
 * or a short date. SetItems and RemoveItem change the backing list and notify observers so the
 * list redraws. RegisterDataSetObserver remembers the latest observer before passing it on to the
 * base adapter.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Android.App;
using Android.Database;
using Android.Text.Format;
using Android.Util;
using Android.Views;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.main.helpers;
using Jeugdsparen_Common;

namespace nl.velnonix.kidsgeldwijs.chores.adapters
{
    internal class ParentTransactionsAdapter : BaseAdapter<Transactie>
    {
        /// <summary>
        /// Holds the list reference that was passed in, not a copy, so RemoveItem also removes from
        /// the caller's list.
        /// </summary>
        private List<Transactie> _items;
        /// <summary>
        /// Last observer given to RegisterDataSetObserver, readable through getCurrentObserver.
        /// </summary>
        private DataSetObserver currentObserver = null;
        private Activity _activity;

        private string TAG = "ParentTransactionsAdapter";

        public ParentTransactionsAdapter(Activity activity, List<Transactie> items)
        {
            _activity = activity;
            _items = items;
        }

        /// <summary>
        /// Ids are row positions, so an id names a slot in the current list rather than a
        /// particular Transactie, and it shifts after SetItems or RemoveItem.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        
        public override Java.Lang.Object GetItem(int position) {
            return _items[position];
        }

        public override Transactie this[int position]
        {
            get { return _items[position]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            Log.Debug(TAG, "GetView{0},{1},{2}", position, convertView, parent);

            var newView = convertView == null;
            if (newView) {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.recent_transaction_listitem, parent, false);
            }

            ImageView avatar = convertView.FindViewById(Resource.Id.iv_partner_avatar_picture) as ImageView;
            // Invisible still keeps the avatar's space in the row, which is why its height is also
            // cut to 10 pixels below.
            avatar.Visibility = ViewStates.Invisible;
            //The layout lineairlayout 1 overwrites the height we set in view.Height in ParentAddTaskAdapter.cs So therefore we made this peace of code.
            ViewGroup.LayoutParams layout = avatar.LayoutParameters;
            layout.Height = 10;
            avatar.LayoutParameters = layout;
            TextView header = convertView.FindViewById(Resource.Id.tv_task_name) as TextView;

            // Order matters: bijaf "stop" and "start" are checked first, as written by
            // PeriodicDepositFragment's delete and first confirm, so those rows get fixed texts
            // whatever their naam; other periodic_deposit rows put bijaf into their text, and
            // every remaining row uses the penalty format with bijaf.
            if(_items[position].bijaf == "stop") //periodic_deposit
            {
                header.SetText(Resource.String.task_name_removed_periodic_deposit);
            }
            else if (_items[position].bijaf == "start") //periodic_deposit
            {
                header.SetText(Resource.String.task_name_added_periodic_deposit);
            }
            else if (_items[position].naam == "periodic_deposit") //periodic_deposit
            {
                header.Text = string.Format(convertView.Resources.GetString(Resource.String.task_name_periodic_deposit), _items[position].bijaf);
            }
            else //Task
            {
                    header.Text = string.Format(convertView.Resources.GetString(Resource.String.task_name_penalty), _items[position].bijaf);
            }

            var reward = convertView.FindViewById(Resource.Id.tv_txreward) as TextView;
            // "#,##0.00" gives at least one integer digit, group separators and exactly two
            // decimals, so 1234.5 shows as 1,234.50 with the current culture's separators.
            reward.Text = string.Format(convertView.Resources.GetString(Resource.String.total_pocket_money_pay),
                _items[position].waarde.ToString("#,##0.00"));

            var amount = convertView.FindViewById(Resource.Id.tv_amount) as TextView;

            // Get time in millis and difference
            var time = _items[position].bereiktOp;
            System.DateTime now = System.DateTime.Now;

            // A DateTime tick is 100 nanoseconds, so dividing by 10000 gives milliseconds; both
            // values use the same tick base, so their difference is the real age of the entry.
            long timeInMillis = time.Ticks/10000;
            long deltaTimeInMillis = (now.Ticks/10000) - timeInMillis;

            //DateUtils wordt gebruikt omdat dit het enige is dat overeen komt met de iOS-versie
            var timeString = DateUtils.GetRelativeTimeSpanString(timeInMillis, now.Ticks / 10000, 0, FormatStyleFlags.AbbrevRelative);

            //Bij meer dan 6 dagen, te ouder
            if (deltaTimeInMillis >= DateUtils.DayInMillis * 6)
            {
                // Taken when the entry is at least 6 × 86,400,000 = 518,400,000 ms old; a
                // 3-day-old entry (259,200,000 ms) falls below that and gets the relative text
                // instead.
                amount.Text = time.ToShortDateString();
            }
            else
            { 
                // Under 6 days, the abbreviated relative text computed against the same now value
                // is shown.
                amount.Text = timeString;
            }

			//Only set font when view is created, not recycled
            if (newView) {
	            FontManager.SetFont((ViewGroup) convertView);
            }

            return convertView;
        }


        public void SetItems(List<Transactie> items)
        {
            _items = items;
            // Every change to the list must be followed by NotifyDataSetChanged, or the list view
            // keeps using the old Count and rows.
            NotifyDataSetChanged();
        }

        public void RemoveItem(Transactie item)
        {
            _items.Remove(item);
            NotifyDataSetChanged();
        }

        public override void RegisterDataSetObserver(DataSetObserver observer)
        {
            // Each registration overwrites the stored observer, so only the last one is kept here,
            // while every observer is still registered with the base adapter.
            SetCurrentObserver(observer);

            base.RegisterDataSetObserver(observer);
        }

        public DataSetObserver getCurrentObserver()
        {
            return currentObserver;
        }

        public void SetCurrentObserver(DataSetObserver currentObserver)
        {
            this.currentObserver = currentObserver;
        }

        public override int Count
        {
            get
            {
                // Count reads the list on every call, so it follows SetItems and RemoveItem right
                // away; an empty list gives 0 rows.
                if (_items.Count() == 0)
                {
                    return 0;
                }
                return _items.Count();
            }
        }

    }
}
