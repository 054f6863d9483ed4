using System.IO;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.login.activities;
using nl.velnonix.kidsgeldwijs.login.helpers;
using nl.velnonix.kidsgeldwijs.main.fragments;
using nl.velnonix.kidsgeldwijs.main.helpers;

namespace nl.velnonix.kidsgeldwijs.login.fragments
{
    /// <summary>
    /// Asks whether a safe is to be deleted. Yes deletes the profile with everything in it and its
    /// picture, refreshes the profile strip and closes the safe with its overlays; no goes back to
    /// the edit screen.
    /// </summary>
    public class DeleteVaultFragment : Fragment
    {
        private Profiel profile;

        public DeleteVaultFragment(Profiel profile)
        {
            this.profile = profile;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.delete_vault, container, false);
            FontManager.SetFont((ViewGroup)view);

            view.FindViewById<TextView>(Resource.Id.deleteVaultText).SetText(profile.ouder ? Resource.String.delete_text_parent_one : Resource.String.delete_text_child_one);
            view.FindViewById<TextView>(Resource.Id.deleteVaultText2).SetText(profile.ouder ? Resource.String.delete_text_parent_two : Resource.String.delete_text_child_two);

            view.FindViewById<Button>(Resource.Id.buttonConfirm).Click += (a, b) => deleteVault();
            view.FindViewById<Button>(Resource.Id.buttonTerug).Click += (a, b) => FragmentManager.PopBackStack();
            return view;
        }

        private void deleteVault()
        {
            BusinessLogic.Instance.DeleteProfiel(profile);
            if (profile.foto != null)
            {
                File.Delete(profile.foto + "_regular.png");
                File.Delete(profile.foto + "_border_normal.png");
                File.Delete(profile.foto + "_border_selected.png");
            }

            LoginActivity activity = (LoginActivity)Activity;
            LoginMonitor.Instance.IsLoggedIn = false;
            activity.UpdateProfileList();
            // Closing the safe also pops every overlay above it; as on logout, the logged-in
            // screens go once it has closed.
            activity.AnimateSafe();
            FooterFragment footer = FragmentManager.FindFragmentById<FooterFragment>(Resource.Id.layout_toggle_safe_bottom);
            footer.View.PostDelayed(footer.RemoveCurrentFragment, 2500);
        }
    }
}
