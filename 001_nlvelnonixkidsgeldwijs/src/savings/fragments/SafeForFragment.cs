/*
 * Shows the shop_safe_for_fragment screen, whose one button moves on to SaveForNewFragment with
 * the same position and callback. The click wraps that fragment in an OverlayFragment and puts it
 * into the overlay container under the back stack name "Overlay", so Back returns to this screen.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.login.activities;
using nl.velnonix.kidsgeldwijs.main.fragments;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.savings.interfaces;

namespace nl.velnonix.kidsgeldwijs.savings.fragments
{
    public class SafeForFragment : Fragment
    {
        private int position;
        private SavingCallback callback;
        private Fragment overlay;

        public SafeForFragment(int _position, SavingCallback _callback)
        {
            position = _position;
            callback = _callback;
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
        {
            base.OnCreateView(inflater, grp, bundle);
            var view = inflater.Inflate(Resource.Layout.shop_safe_for_fragment, grp, false);
            FontManager.SetFont((ViewGroup)view);
            var NextButton = view.FindViewById<ImageButton>(Resource.Id.imageButton_CloseButton_Fragment_SafeFor);
            NextButton.Click += (a, b) =>
            {          
                // Open popups are closed first so none stays above the next screen.
                Popup.Instance.DisposeAll();
                this.overlay = new OverlayFragment(new SaveForNewFragment(position, callback));
                this.FragmentManager.BeginTransaction().Replace(Resource.Id.fl_CreateRepeatDeposit_Overlay, overlay).AddToBackStack("Overlay").Commit();
            };

            return view;
        }
    }
}
