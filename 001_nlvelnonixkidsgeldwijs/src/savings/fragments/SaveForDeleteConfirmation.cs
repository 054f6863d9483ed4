/*
 * Asks the user to confirm deleting a Spaardoel given at construction. No pops the back stack and
 * leaves the item alone. Yes deletes it through BusinessLogic, records an analytics event when GA
 * is set, and then hands this fragment to the SavingCallback, which is left to close the dialog.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.main.fragments;
using nl.velnonix.kidsgeldwijs.login.activities;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.savings.interfaces;

namespace nl.velnonix.kidsgeldwijs.savings.fragments
{
    public class SaveForDeleteConfirmation : Fragment
    {
        private Spaardoel spaardoel;
        SavingCallback callback;

        public SaveForDeleteConfirmation (Spaardoel _spaardoel, SavingCallback _callback)
        {
            spaardoel = _spaardoel;
            callback = _callback;
        }

        public override void OnCreate( Bundle savedInstanceState )
        {
            base.OnCreate( savedInstanceState );
        }

        public override View OnCreateView( LayoutInflater inflater, ViewGroup grp, Bundle bundle )
        {
            base.OnCreateView( inflater, grp, bundle );

            View view = inflater.Inflate( Resource.Layout.SaveForDeleteConfirmation, grp, false );
            FontManager.SetFont( (ViewGroup)view );

            var btnNo = view.FindViewById<ImageButton>(Resource.Id.btnNo);
            btnNo.Click += (a, b) => {
              // Popping the top back-stack entry closes this confirmation without deleting
              // anything.
              FragmentManager.PopBackStack();
            };

            var btnYes = view.FindViewById<ImageButton>(Resource.Id.btnYes);
            btnYes.Click += (a, b) => {
                BusinessLogic.Instance.DeleteSpaardoel( spaardoel );
                if (((LoginActivity)Activity).GA != null)
                    ((LoginActivity)Activity).GA.Track_App_Event ( "Spaardoel", "Spaardoel verwijderd", "Spaardoel verwijderd" );
                // The callback is reached only after DeleteSpaardoel returns, and it receives this
                // fragment itself.
                callback.SavingDeleted( this );
            };

            return view;
        }
    }


}
