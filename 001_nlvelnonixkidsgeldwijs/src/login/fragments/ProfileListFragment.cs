/*
 * Shows the login profile strip through a ProfileListAdapter and keeps it in step with the store.
 * It loads once on view creation, reloads on each profile change event from BusinessLogic, and
 * drops that subscription when the view is destroyed. The selection is held as a profile id rather
 * than a row, so it survives reloads that shift rows.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.login.adapters;

namespace nl.velnonix.kidsgeldwijs.login.fragments
{
    /// <summary>
    /// The strip of every profile on the login screen. Tapping a profile selects it and raises
    /// ProfileChanged with its id; the strip reloads whenever the profiles change.
    /// </summary>
    public class ProfileListFragment : Fragment
    {
        public event ProfileChangedEvent ProfileChanged;

        private ProfileListAdapter adapter;
        /// <summary>
        /// -1 means no profile is selected, and it maps to no row.
        /// </summary>
        private int selectedProfileId = -1;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.profile_list_fragment, container, false);

            adapter = new ProfileListAdapter(Activity, false);
            ListView list = view.FindViewById<ListView>(Resource.Id.fragmentProfileList);
            list.SetAdapter(adapter);
            list.ItemClick += (sender, e) =>
            {
                int profileId = adapter[e.Position].Id;
                SetSelectedProfileId(profileId);
                if (ProfileChanged != null)
                {
                    ProfileChanged(profileId);
                }
            };

            // Calls the change handler directly for the first load, with arguments that the
            // handler does not read.
            OnProfileDataChangedEvent(typeof(Profiel), DatabaseAction.Update);
            BusinessLogic.Instance.ProfielChangedEvent += OnProfileDataChangedEvent;
            return view;
        }

        public override void OnDestroyView()
        {
            // Unsubscribing here stops the shared BusinessLogic instance from reloading an adapter
            // whose view is gone.
            BusinessLogic.Instance.ProfielChangedEvent -= OnProfileDataChangedEvent;
            base.OnDestroyView();
        }

        public void SetSelectedProfileId(int profileId)
        {
            selectedProfileId = profileId;
            // An id that is not in the list gives -1, which clears the row highlight.
            adapter.SelectedPosition = adapter.GetItemPosition(profileId);
        }

        /// <summary>
        /// Reloads the strip, keeping the selected profile selected.
        /// </summary>
        public void OnProfileDataChangedEvent(Type type, DatabaseAction action)
        {
            adapter.SetData(BusinessLogic.Instance.GetProfielen());
            // For example, id 7 sits in row 2; after a reload puts another profile before it, the
            // id is in row 3, and this lookup moves the highlight with it.
            adapter.SelectedPosition = adapter.GetItemPosition(selectedProfileId);
        }
    }
}
