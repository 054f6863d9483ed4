/*
 * Feeds a list view with profile rows. SetData replaces the backing list and SelectedPosition
 * marks one row, and both call NotifyDataSetChanged so the list redraws through GetView. GetView
 * reuses recycled rows, sets the name and picks the picture file by selection state, falling back
 * to a built-in picture. GetItemPosition turns a profile id into the row index that
 * SelectedPosition expects.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.main.helpers;

namespace nl.velnonix.kidsgeldwijs.login.adapters
{
    /// <summary>
    /// One row per profile with its picture and name; the selected row shows the picture with its
    /// selected glow. The parent overview's child list has its own row layout.
    /// </summary>
    public class ProfileListAdapter : BaseAdapter<Profiel>
    {
        private Activity activity;
        /// <summary>
        /// Chooses the row layout at inflation: true gives the parent-overview cell, false the
        /// plain cell.
        /// </summary>
        private bool parentOverview;
        private List<Profiel> profiles = new List<Profiel>();
        /// <summary>
        /// -1 matches no row, so nothing shows as selected; GetItemPosition also yields -1 for an
        /// id that is not in the list.
        /// </summary>
        private int selectedPosition = -1;

        public ProfileListAdapter(Activity activity, bool parentOverview)
        {
            this.activity = activity;
            this.parentOverview = parentOverview;
        }

        public int SelectedPosition
        {
            get { return selectedPosition; }
            set
            {
                selectedPosition = value;
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Null empties the list.
        /// </summary>
        public void SetData(List<Profiel> data)
        {
            // The given list is kept as the backing list rather than copied into a new one.
            profiles = data ?? new List<Profiel>();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// The position of the profile with this id, or -1 when it is not in the list.
        /// </summary>
        public int GetItemPosition(int profileId)
        {
            return profiles.FindIndex(p => p.Id == profileId);
        }

        public override int Count
        {
            get { return profiles.Count; }
        }

        public override Profiel this[int position]
        {
            get { return profiles[position]; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return profiles[position];
        }

        public override long GetItemId(int position)
        {
            // Row ids are the profile ids, so a row keeps its id when the list is reordered.
            return profiles[position].Id;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null)
            {
                view = activity.LayoutInflater.Inflate(parentOverview ? Resource.Layout.kluis_cell_parent : Resource.Layout.kluis_cell, parent, false);
                // Fonts are set only when a row is inflated; a recycled row already has them.
                FontManager.SetFont((ViewGroup)view);
            }

            Profiel profile = profiles[position];
            bool selected = position == selectedPosition;
            // Set on every call because a recycled row may still carry the previous row's selected
            // state.
            view.Selected = selected;
            view.FindViewById<TextView>(Resource.Id.textViewName).Text = profile.naam;

            ImageView picture = view.FindViewById<ImageView>(Resource.Id.profileImageView);
            Drawable image = null;
            if (profile.foto != null)
            {
                // For a foto base such as "/p/3", a selected row loads "/p/3_border_selected.png"
                // and any other row loads "/p/3_border_normal.png".
                image = Drawable.CreateFromPath(profile.foto + (selected ? "_border_selected.png" : "_border_normal.png"));
            }
            if (image != null)
            {
                picture.SetImageDrawable(image);
            }
            else
            {
                // Reached when the profile has no picture or its file gave no drawable.
                picture.SetImageResource(Resource.Drawable.ProfielplaatjeKind);
            }
            return view;
        }
    }
}
