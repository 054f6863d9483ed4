/*
 * Builds the message list by inflating one row per message into a plain LinearLayout, so there is
 * no recycling and the list stays fixed until the view is created again. After the rows are built
 * and given fonts, the profile's messages are marked read in the store.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.main.helpers;

namespace nl.velnonix.kidsgeldwijs.messages.fragments
{
    /// <summary>
    /// The messages of the logged-in profile, newest first, each with its picture and date.
    /// Opening the list marks them all read, which clears the footer's badge.
    /// </summary>
    public class MessagesFragment : Fragment
    {
        /// <summary>
        /// Caps how many messages are fetched for the list.
        /// </summary>
        private const int MaxMessages = 50;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.messages_fragment, container, false);
            // Gets the logged-in profile's id, used both to fetch the messages and to mark them
            // read.
            int profielId = Global.GetUserId(Activity);

            LinearLayout list = view.FindViewById<LinearLayout>(Resource.Id.messages_list_view);
            foreach (Bericht bericht in BusinessLogic.Instance.GetBerichten(MaxMessages, profielId))
            {
                View row = inflater.Inflate(Resource.Layout.messages_row_layout, list, false);
                row.FindViewById<TextView>(Resource.Id.message).Text = bericht.bericht;
                row.FindViewById<TextView>(Resource.Id.timeStamp).Text = bericht.verzondenDatum.ToShortDateString();

                ImageView picture = row.FindViewById<ImageView>(Resource.Id.picture);
                // A missing picture, or a file that gives no drawable, falls back to the pig icon
                // below.
                Drawable image = bericht.plaatje == null ? null : Drawable.CreateFromPath(bericht.plaatje + "_border_normal.png");
                if (image != null)
                {
                    picture.SetImageDrawable(image);
                }
                else
                {
                    picture.SetImageResource(Resource.Drawable.iconPig);
                }
                list.AddView(row);
            }
            // Runs after the loop so the added rows get the app fonts too.
            FontManager.SetFont((ViewGroup)view);

            // Marking read comes after the fetch, so the messages already fetched still show in
            // the list.
            BusinessLogic.Instance.UpdateBerichtenAllesGelezen(profielId);
            return view;
        }
    }
}
