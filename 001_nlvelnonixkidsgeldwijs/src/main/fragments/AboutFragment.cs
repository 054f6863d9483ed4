/*
 * Shows the about screen: it fills in the app's version name, sets fonts, and logs a page view
 * labelled parent or child when an analytics object exists. The login-as-parent button is wired
 * only when CheckParent is false or in tutorial mode, and is hidden otherwise. Its click tears the
 * about overlay down and hands off to the activity's profile creation.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

using nl.velnonix.kidsgeldwijs.login.activities;
using nl.velnonix.kidsgeldwijs.login.helpers;
using nl.velnonix.kidsgeldwijs.main.helpers;

namespace nl.velnonix.kidsgeldwijs.main.fragments{
	public class AboutFragment : Android.App.Fragment{
		private bool _tutorial = false;
		private Android.Widget.ImageButton makeParent;

		public AboutFragment() {}

		public AboutFragment(bool tutorial) {
			this._tutorial = tutorial;
		}

		public override void OnCreate(Bundle savedInstanceState){
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle){
			base.OnCreateView(inflater, grp, bundle);
			var view = inflater.Inflate(Resource.Layout.AboutTemplate, grp, false);
			FontManager.SetFont((ViewGroup)view);
			// The package's VersionName is inserted into the about_version format string.
			String version = this.Activity.PackageManager.GetPackageInfo(this.Activity.PackageName, 0).VersionName;
			TextView textViewVersiontext = view.FindViewById<TextView>(Resource.Id.AboutVersion);
			String textString = String.Format(this.Resources.GetString(Resource.String.about_version), version);
			textViewVersiontext.Text = textString;

			Typeface NormalTf = Typeface.CreateFromAsset(this.Activity.Assets, "fonts/MyriadPro-Light.otf");
			FontManager.SetFont(grp, NormalTf, NormalTf, NormalTf);
			this.makeParent = view.FindViewById<Android.Widget.ImageButton>(Resource.Id.LoginParentButton);
			// The host must be a LoginActivity or this cast throws; the same cast is used for
			// analytics and for the profile hand-off.
			if(!((LoginActivity)this.Activity).CheckParent() || this._tutorial){
				this.makeParent.Click += (a, b) => {
					this.removeBeforeCreate();
				};
			}else{
				this.makeParent.Visibility = ViewStates.Gone;
			}

			if(((LoginActivity) this.Activity).GA != null)
			{
			if(Global.IsParent(this.Activity))
			{
				((LoginActivity) this.Activity).GA.Track_App_Page("Scherm - App Info (Ouder)");						
			}
			else
			{
				((LoginActivity) this.Activity).GA.Track_App_Page("Scherm - App Info (Kind)");						
	}
		}

			return view;
		}
	
		//this should close the tutorial functionality and return the user to the create account oscreen
		private void removeBeforeCreate(){
			// Popups are closed and the back stack popped before this fragment is removed and the
			// session is marked logged out.
			Popup.Instance.DisposeAll();
			FragmentManager.PopBackStack();
			FragmentManager.BeginTransaction ().Remove(this).Commit();
			LoginMonitor.Instance.IsLoggedIn = false;

			if(this._tutorial){
				// In tutorial mode the tutorial overlay is also removed, and true is passed as the
				// second argument only on this path.
				TutorialFragment tutorial = FragmentManager.FindFragmentById<TutorialFragment>(Resource.Id.TutorialFragementOverLay);
				FragmentManager.BeginTransaction().Remove(tutorial).Commit();
				((LoginActivity)this.Activity).MakeProfileFromAboutOverlay(true, true);
			}else{
				((LoginActivity)this.Activity).MakeProfileFromAboutOverlay(true, false);
			}
		}

	}
}
