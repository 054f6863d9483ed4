/*
 * Adapts a caller-owned list of chores to a list view, reusing rows and filling each one from a
 * single chore. The date column shows relative text for recent chores and a short date for older
 * ones.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics.Drawables;
using Android.Text.Format;
using Android.Views;
using Android.Widget;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.main.helpers;

namespace nl.velnonix.kidsgeldwijs.parent.adapters
{
    /// <summary>
    /// List adapter for a child's chores in the parent view, one row per chore in the transaction
    /// row layout: picture, what and for whom, reward and date.
    /// </summary>
    internal class ParentChoresAdapter : BaseAdapter<Karwei>
    {
        private List<Karwei> _items;
        /// <summary>
        /// Gives access to the layout inflater and to string resources.
        /// </summary>
        private Activity _activity;

        public ParentChoresAdapter(Activity activity, List<Karwei> items)
        {
            _activity = activity;
            // The list is kept as given; Count and the indexer read it directly.
            _items = items;
        }

        public override long GetItemId(int position)
        {
            // Ids are positions, so they do not stay with a chore when the list changes.
            return position;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return _items[position];
        }

        public override Karwei this[int position]
        {
            get { return _items[position]; }
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.recent_transaction_listitem, parent, false);
                // Fonts are applied only to freshly inflated rows; recycled rows already have
                // them.
                FontManager.SetFont((ViewGroup)convertView);
            }
            Karwei karwei = _items[position];

            ImageView picture = convertView.FindViewById<ImageView>(Resource.Id.iv_partner_avatar_picture);
            Drawable image = karwei.foto == null ? null : Drawable.CreateFromPath(karwei.foto + "_border_normal.png");
            if (image != null)
            {
                picture.SetImageDrawable(image);
            }
            else
            {
                picture.SetImageResource(Resource.Drawable.CameraIcon);
            }

            // Joins what and for whom, with the literal word "voor" between them.
            convertView.FindViewById<TextView>(Resource.Id.tv_task_name).Text = string.Format("{0} voor {1}", karwei.wat, karwei.metWie);
            // Puts the reward amount into the total_pocket_money_pay format string resource.
            convertView.FindViewById<TextView>(Resource.Id.tv_txreward).Text = string.Format(_activity.Resources.GetString(Resource.String.total_pocket_money_pay), karwei._voorHoeveel);

            // Like the other rows: a relative time within six days, the date after that.
            long timeInMillis = karwei.bereiktOp.Ticks / 10000;
            // Ticks are 100-nanosecond units, so dividing by 10000 gives milliseconds.
            long nowInMillis = System.DateTime.Now.Ticks / 10000;
            // With DayInMillis at 86,400,000 the cutoff is 518,400,000 ms. A chore reached six or
            // more days ago shows its date, and one reached five days ago shows relative text.
            if (nowInMillis - timeInMillis >= DateUtils.DayInMillis * 6)
            {
                convertView.FindViewById<TextView>(Resource.Id.tv_amount).Text = karwei.bereiktOp.ToShortDateString();
            }
            else
            {
                // Minimum resolution 0 and the abbreviated style give short relative text.
                convertView.FindViewById<TextView>(Resource.Id.tv_amount).Text = DateUtils.GetRelativeTimeSpanString(timeInMillis, nowInMillis, 0, FormatStyleFlags.AbbrevRelative);
            }
            return convertView;
        }
    }
}
