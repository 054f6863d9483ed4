/*
 * Runs a PIN-locked "safe" screen: the user picks a profile from the list, types a PIN on a
 * keypad, and a correct PIN opens the safe to show either a savings screen or a parent overview,
 * depending on the profile's ouder flag. Keypad events arrive through OnSafeButtonClicked, digits
 * collect in the pin display, and pinValidation hands a match to AnimateSafe. With the safe
 * closed, AnimateSafe only installs the footer and the logged-in fragment; the opening and closing
 * animations run in Animate, which flips _safeOpen. The lifecycle methods, Back handling and the
 * animation callbacks all share _safeOpen, mShowingBack, _profileId and the tutorial fields.
 */
using System;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Preferences;
using Android.Graphics;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;
using Android.Views.Animations;
using Android.Util;
using System.Collections.Generic;
using System.Linq;
using nl.velnonix.kidsgeldwijs.login.fragments;
using nl.velnonix.kidsgeldwijs.main.fragments;
using nl.velnonix.kidsgeldwijs.login.interfaces;
using nl.velnonix.kidsgeldwijs.login.helpers;
using nl.velnonix.kidsgeldwijs.main.interfaces;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.main.R;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.parent.fragments;
using Java.Lang;
using Android.Content;

namespace nl.velnonix.kidsgeldwijs.login.activities
{
	/// <summary>
	/// Landscape only; keyboard-hidden and screen-size changes are declared as handled, so they do
	/// not recreate the activity and reset the fields below.
	/// </summary>
	[Activity (Label = "LoginActivity",
	           Theme = "@style/ElveviaNoTitlebarTheme",
	           ScreenOrientation = ScreenOrientation.SensorLandscape,
	           ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize,
	           WindowSoftInputMode = SoftInput.AdjustResize)]
	public class LoginActivity : Android.App.Activity, IOnKeypadButtonClickedHandler, IOnPopupButtonClickHandler, FragmentLoad, VaultCallback
	{
		
		public GAService GA;
		
		private SoundHelper soundhelper;
		
		/// <summary>
		/// Remembers the switch last passed to turnKeypad, so enableButton can re-enable it after
		/// the flip delay.
		/// </summary>
		private ImageButton button;
		/// <summary>
		/// Copy of the active profile's ouder flag, kept for enableButton, which re-shows the
		/// matching hint without reloading the profile.
		/// </summary>
		private bool _profileIsParent;

		/// <summary>
		/// Non-null while the tutorial overlay is in place; Back handling and OnSaveInstanceState
		/// check it and set it back to null once it is removed.
		/// </summary>
		private TutorialFragment _tutorialFragment;
		/// <summary>
		/// Replaced with a new instance every time the safe opens; OnBackPressed posts its
		/// RemoveCurrentFragment to clear the logged-in screens.
		/// </summary>
		private FooterFragment _footerFragment;
		/// <summary>
		/// Set by AnimateSafe and startTutorial to the fragment in the savingsFragment container;
		/// RemoveLoggedInFragments clears it together with parentOverview.
		/// </summary>
		private SavingsFragment savings;
		/// <summary>
		/// Set by AnimateSafe when the active profile is a parent; its listeners are removed before
		/// the safe closes or the fragment is dropped.
		/// </summary>
		private ParentOverviewFragment parentOverview;
		private ProfileListFragment fragment;
		
		/// <summary>
		/// Refilled on each CheckParent call.
		/// </summary>
		List<Profiel> profiles;
		private TextView textview;
		
		/// <summary>
		/// Declared in the layout; it collects the typed digits and checks them against a profile
		/// in Confirm.
		/// </summary>
		private PinDisplayFragment _pinDisplay;
		private ImageButton aboutButton;
		private ImageButton newProfileButton;
		private ImageButton buttonTurnKeypad;
		
		/// <summary>
		/// Changed only by Animate: it becomes true once the opening animation has started and
		/// false once the closing one has. AnimateSafe, OnResume and OnBackPressed branch on it.
		/// </summary>
		private bool _safeOpen = false;
		/// <summary>
		/// Id of the selected profile, -1 while none is selected; setActiveProfile only stores ids
		/// above -1, and pinValidation checks the PIN against this id.
		/// </summary>
		private int _profileId = -1;
		/// <summary>
		/// Set once the tutorial has started, so startTutorial and OnResume run it at most once per
		/// activity instance.
		/// </summary>
		private bool tutorialShown;
		/// <summary>
		/// Set by OnResume when no profiles exist; it blocks the first-parent popup and tells
		/// startTutorial to run the tutorial.
		/// </summary>
		private bool tutorialNeeded;
		/// <summary>
		/// Makes the first-parent popup check run once per activity instance, whether or not the
		/// popup was shown.
		/// </summary>
		private bool createParentPopupShown;

		private string TAG = "LoginActivity";

		public LoginActivity()
		{
		}

		/// <summary>
		/// True while the flipped KeyPadBackFragment is on the back stack; turnKeypad,
		/// OnBackPressed and the closing animation keep it in step with that stack.
		/// </summary>
		private bool mShowingBack { get; set;}
		/// <summary>
		/// Set by CheckParent.
		/// </summary>
		private bool parentExists { get; set; }

		/// <summary>
		/// Builds the screen in this order: sounds, shared fonts, the keypad front, button
		/// handlers, the profile list subscription and a delayed restore of the last profile.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
						
			SetContentView(Resource.Layout.activity_login);
			
			//load sound file
			//load generic (button) sounds:
			soundhelper = new SoundHelper(this);
			// Every sound that this class plays elsewhere is loaded here first.
			soundhelper.LoadSound(SoundIDS.Pin);
			
			//load specific sounds:
			soundhelper.LoadSound(SoundIDS.WrongPin);
			soundhelper.LoadSound(SoundIDS.GoodPin);
			soundhelper.LoadSound(SoundIDS.DoorOpen);
			soundhelper.LoadSound(SoundIDS.DoorClose);
			soundhelper.LoadSound(SoundIDS.TogglePin);
			
			// Load Fonts
			Typeface fontLight = Typeface.CreateFromAsset(Assets, "fonts/MyriadPro-Light.otf");
			Typeface fontRegular = Typeface.CreateFromAsset(Assets, "fonts/MyriadPro-Regular.otf");
			Typeface fontBold = Typeface.CreateFromAsset(Assets, "fonts/MyriadPro-Semibold.otf");
			
			// The fonts go into FontManager before FontManager.SetFont(layout) below, which
			// applies them to the whole content view.
			FontManager.ItalicFont = fontLight;
			FontManager.PlainFont = fontRegular;
			FontManager.BoldFont = fontBold;
			
			FrameLayout layout = FindViewById<FrameLayout>(Android.Resource.Id.Content);
			// Only on a fresh start; after recreation the fragment manager restores the keypad
			// front itself, and adding it again would stack a second copy.
			if (bundle == null){
				FragmentManager.BeginTransaction()
					.Add(Resource.Id.layout_toggle_safe_front, new KeypadFrontFragment(this))
						.Commit();
			}
			
			// Get pin display fragment
			_pinDisplay = (PinDisplayFragment)this.FragmentManager.FindFragmentById(Resource.Id.layout_pin_display);
			
			buttonTurnKeypad = FindViewById<ImageButton>(Resource.Id.btnTurnKeypad);
			// Flips the keypad between the dial front and the KeyPadBackFragment.
			buttonTurnKeypad.Click +=  (sender, e) => { turnKeypad(buttonTurnKeypad); };
			
			newProfileButton = FindViewById<ImageButton> (Resource.Id.button_new_profile);
			if (newProfileButton != null)
				newProfileButton.Click += (a, b) => 
				{
					// Open hint popups are closed first so they do not float over the overlay.
					Popup.Instance.DisposeAll();
					// CheckParent() goes in the first CreateVaultFragment argument and false in
					// the second, the reverse of the positions createVault uses for its flag. The
					// overlay replaces whatever is in KidsSafeOverlayFrame and is pushed as
					// "Overlay", so Back removes it.
					Fragment overlay = new OverlayFragment(new CreateVaultFragment(CheckParent(), false,  this));
					this.FragmentManager.BeginTransaction().Replace(Resource.Id.KidsSafeOverlayFrame, overlay).AddToBackStack("Overlay").Commit();
				};
			
			aboutButton = FindViewById<ImageButton>(Resource.Id.button_about);
			aboutButton.Click += (a,b) => 
			{
				Popup.Instance.DisposeAll();
				
				// Same overlay pattern as the new-profile button, with the about screen inside.
				Fragment overlay = new OverlayFragment(new AboutFragment());
				this.FragmentManager.BeginTransaction().Replace(Resource.Id.KidsSafeOverlayFrame, overlay).AddToBackStack("Overlay").Commit();
			};
			
			this.fragment = (nl.velnonix.kidsgeldwijs.login.fragments.ProfileListFragment)this.FragmentManager.FindFragmentById(Resource.Id.fragment_overview);
			// Picking a profile in the list logs out and makes that profile active via
			// OnProfileChanged.
			this.fragment.ProfileChanged += new ProfileChangedEvent(OnProfileChanged);
			FontManager.SetFont(layout);
			
			Typeface fLoveYaLikeASister = Typeface.CreateFromAsset(Assets, "fonts/LoveYaLikeASister.ttf");
			
			this.textview = FindViewById<TextView> (Resource.Id.textview_profile_name);
			FontManager.SetFont(this.textview, fLoveYaLikeASister, fLoveYaLikeASister, fLoveYaLikeASister);
			// Restores the last stored profile after a 250 ms delay on the text view's queue
			// instead of during OnCreate.
			this.textview.PostDelayed (this.UpdateStrip, 250);

			GA = GAService.GetGASInstance();
			GA.Initialize(this);
			//set screen for keypad/safe
			GA.Track_App("Velnonix KidsGeldWijs", "Android - " + PackageManager.GetPackageInfo(PackageName, 0).VersionName);
			GA.Track_App_Page("Scherm - Kluis (Home)");

		}

		/// <summary>
		/// Runs on every return to the screen: it closes a safe left open after logout, runs the
		/// daily update, starts the splash when there are no profiles and checks once for the
		/// first-parent popup.
		/// </summary>
		protected override void OnResume ()
		{
			base.OnResume ();

			// OnStop clears IsLoggedIn, so coming back from the background with the safe open
			// closes it at once, with duration 0 and no sound.
			if (!LoginMonitor.Instance.IsLoggedIn && this._safeOpen) 
			{
				AnimateSafe (0, false);
			}
			
			// Runs on every resume with the new_day string resource.
			BusinessLogic.Instance.UpdateZakgeldVoorIedereen (Resources.GetString (Resource.String.new_day));
			
			if (!tutorialShown) {
	
				List<Profiel> profiles = BusinessLogic.Instance.GetProfielen ();
				
				// With no profiles, the logo goes behind the overlay frame and AnimateSafeSplash
				// installs the tutorial footer and a logged-in screen; the tutorial itself starts
				// from startTutorial when the opening list animation ends.
				if (profiles.Count < 1) 
				{
					tutorialNeeded = true;
					FrameLayout frame = FindViewById<FrameLayout>(Resource.Id.KidsSafeOverlayFrame);
					frame.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.jeugdsparen_logo));
					this.AnimateSafeSplash();
				} 
			}

			//SHOW POPUP ON BACKGROUND, LEFT OF NEW PROFILE BUTTON IF NO PARENT EXISTS AND KID EXIST
			//IF TUTORIAL IS SHOWING, DONT SHOW POPUP
			//IF TUTORIAL NOT NEEDED ANYMORE, SHOW POPUP IF NO PARENT EXIST
			//POPUP SHOWS THE FIRST TIME AFTER BEING REINSTALLED OR AFTER ALL PROFILES WERE RESET/REMOVED
			//POPUP CAN BE DISMISSED WITH THE BUTTON ON THE LEFT SIDE OF THE POPUP
			if ((!tutorialNeeded)&&(!createParentPopupShown))
			{
				List<Profiel> kids = BusinessLogic.Instance.GetProfielenKind();
				List<Profiel> parents = BusinessLogic.Instance.GetProfielenOuder();
				if ((kids.Count > 0) && (parents.Count < 1))
				{
					FrameLayout parent = FindViewById<FrameLayout> (Android.Resource.Id.Content);
					// Posted to run after the current UI work, anchored to the new-profile button.
					parent.Post (delegate 
						             {
						Popup.Instance.Display (this, this.newProfileButton, Popup.PopupPosition.LeftTop, Resource.String.FirstTimeParentPopupMessage, true);
					});
				}
				// Set even when no popup was needed, so later resumes skip the profile queries.
				createParentPopupShown = true;
			}
		}

		/// <summary>
		/// Popups and the tutorial fragment are removed before the state is saved, so neither is
		/// restored with it; a failed removal is ignored and the field is cleared anyway.
		/// </summary>
		protected override void OnSaveInstanceState (Bundle outState)
		{
			Popup.Instance.DisposeAll ();
			if (_tutorialFragment != null)
			{
				try{
					FragmentManager.BeginTransaction ().Remove(_tutorialFragment).Commit();
				}
				catch{}
				_tutorialFragment = null;
			}
			base.OnSaveInstanceState (outState);
		}

		protected override void OnStop()
		{
			base.OnStop ();
			// Any stop counts as a logout; OnResume then closes the safe.
			LoginMonitor.Instance.IsLoggedIn = false;
		}
		
		
		/// <summary>
		/// With the tutorial open and something on the back stack, the tutorial popup is shown
		/// again and the default handling pops the top entry. Otherwise the tutorial is removed,
		/// and the open-safe and flipped-keypad cases are tried before the default.
		/// </summary>
		public override void OnBackPressed ()
		{
			
			// show tutorial again
			if(this._tutorialFragment != null &&  this.FragmentManager.BackStackEntryCount > 0){

				this.ToggleTutorialPopupVisibility(true);
				base.OnBackPressed ();
				
			}else{
				
				// tjeck if tutorial is open
				if (this._tutorialFragment != null)
				{
					FragmentTransaction trans = this.FragmentManager.BeginTransaction ();
					trans.Remove (this._tutorialFragment);
					trans.Commit ();
					this._tutorialFragment = null;
				}

			
				// Back on the open safe, with no overlay, logs out and closes the safe instead of
				// leaving the activity. A flipped keypad is on the back stack too, but is no overlay.
				if (this.FragmentManager.BackStackEntryCount == (mShowingBack ? 1 : 0) && this._safeOpen) {
					// Logs out only if a logged-in screen exists; an open safe without one falls
					// back to the default Back. Example: safe open, keypad flipped, no overlay:
					// the count is 1 and mShowingBack is true, so this branch logs out.
					if(this.savings != null || this.parentOverview != null){
						LoginMonitor.Instance.IsLoggedIn = false;
						// With _safeOpen true, this runs the closing animation with the resource
						// durations and the door sound.
						this.AnimateSafe();
						// As on logout, the logged-in screens go once the safe has closed.
						this._footerFragment.View.PostDelayed(this._footerFragment.RemoveCurrentFragment, 2500);
					}else{
						base.OnBackPressed ();
					}
				}else if (this.FragmentManager.BackStackEntryCount == 1 && mShowingBack && !this._safeOpen) {
					// Back on the flipped keypad flips it back, as its switch does.
					turnKeypad(buttonTurnKeypad);
				}else{
					base.OnBackPressed ();
				}
			}
		}
		
		/// <summary>
		/// Forwards to the tutorial fragment if one is open; errors from it are swallowed.
		/// </summary>
		public void ToggleTutorialPopupVisibility (bool show) {
			if (this._tutorialFragment != null)
			{
				try{
					this._tutorialFragment.ToggleTutorialPopupVisibility(show);
				}
				catch{}
			}
		}

		/// <summary>
		/// Restores the id stored by setActiveProfile, reading -1 when none was ever stored, which
		/// setActiveProfile ignores; true also selects the profile in the list.
		/// </summary>
		public void UpdateStrip()
		{
			Log.Debug (TAG, "UpdateStrip");
			
			ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences (this);
			int profile_id = preferences.GetInt (Global.SharedKeyProfileId, -1);
			this.setActiveProfile (profile_id, true);
		}
		
		/// <summary>
		/// A newly created profile becomes the active one and is selected in the list.
		/// </summary>
		public void VaultAdded(Profiel p)
		{
			Log.Debug (TAG, "VaultAdded");
			Popup.Instance.DisposeAll();
			
			this.setActiveProfile(p.Id, true);
		}
		
		public void PlayKeyBeepSound()
		{
			soundhelper.PlaySound(SoundIDS.Pin);
		}

		/// <summary>
		/// Called from the list's ProfileChanged event; it logs out and passes false so the
		/// selection is not pushed back into the list.
		/// </summary>
		public void OnProfileChanged(int profileId)
		{
			Log.Debug (TAG, "OnProfileChanged");
			LoginMonitor.Instance.IsLoggedIn = false;
			this.setActiveProfile(profileId, false);
		}

		public void OnKeypadButtonClicked(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Routes one keypad value: delete calls RemoveDigit, confirm validates against _profileId,
		/// the unknown key is ignored and any other value counts as a digit. pinDigitInput's
		/// automatic confirm passes a null sender, so no key sound plays for it.
		/// </summary>
		public void OnSafeButtonClicked(Fragment sender, int number)
		{
			if (sender != null)
			{
				soundhelper.PlaySound(SoundIDS.Pin);
			}
			
			if (number == (int)KeyPadBackFragment.KeyValues.KeyDelete){
				this._pinDisplay.RemoveDigit();
			}else if (number == (int)KeyPadBackFragment.KeyValues.KeyConfirm){
				this.pinValidation(this._profileId);
			}else if (number == (int)KeyPadBackFragment.KeyValues.KeyUnknown){
				
			}
			else{
				this.pinDigitInput(sender, number);
			}
		}
		
		public void OnCustomButtonClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Reloads all profiles and returns true at the first one with the ouder flag set; an empty
		/// list, or one without such a profile, gives false. parentExists mirrors the result.
		/// </summary>
		public bool CheckParent()
		{
			profiles = BusinessLogic.Instance.GetProfielen();
			if (profiles.Count >= 1)
			{
				foreach(Profiel p in profiles)
				{
					if (p.ouder)
					{
						parentExists = true;
						return true;
					}
				}
			}
			parentExists = false;
			return false;
		}

		/// <summary>
		/// Only writes the index to the console.
		/// </summary>
		public void TutorialIndexChanged (int index, TutorialFragment _fragment)
		{
			System.Console.WriteLine("current index" + index);
		}

		/// <summary>
		/// Runs Animate with the door sound; the given duration applies to every animation unless
		/// it is -1 or lower.
		/// </summary>
		public void FragmentLoaded (int duration)
		{
			this.Animate(duration, true, true);
		}

		public void RemoveLoggedInFragments ()
		{
			
			FrameLayout parent = FindViewById<FrameLayout> (Android.Resource.Id.Content);
			// Posted so the removal runs after the current UI work. The fragment that is set is
			// removed: after a deletion the active profile may be of the other kind. Both fields
			// are cleared afterwards.
			parent.Post (delegate
			{
				if (this.parentOverview != null)
				{
					try{
						// Listeners are removed before the fragment, and
						// ExecutePendingTransactions makes the removal happen before the fields
						// are cleared.
						this.parentOverview.RemoveListeners();
						FragmentManager.BeginTransaction().Remove(this.parentOverview).Commit();
						FragmentManager.ExecutePendingTransactions();
					}catch{
						
					}
				}else if (this.savings != null){
					try{
						FragmentManager.BeginTransaction().Remove(this.savings).Commit();
						FragmentManager.ExecutePendingTransactions();
					}catch{
						
					}
				}
				this.parentOverview = null;
				this.savings = null;
				
				GC.Collect();
			});
		}

		/// <summary>
		/// The first profile becomes active without reselecting it in the list, or with no profiles
		/// the name strip is emptied; then the list fragment reloads through its Update event.
		/// </summary>
		public void UpdateProfileList ()
		{
			List<Profiel> profiles = BusinessLogic.Instance.GetProfielen ();
			
			if (profiles.Count >= 1) {
				Profiel p = profiles.First ();
				Log.Debug (TAG, string.Format ("UpdateProfileList {0}", p.naam));
				this.setActiveProfile (p.Id, false);
			} else {
				textview.Text = string.Empty;
			}
			ProfileListFragment fragmnt = (ProfileListFragment)FragmentManager.FindFragmentById (Resource.Id.fragment_overview);
			fragmnt.OnProfileDataChangedEvent (typeof(Profiel), DatabaseAction.Update);
		}

		/// <summary>
		/// In the tutorial, Animate runs with runFirstTime set, and the vault dialog then opens
		/// when the footer's closing animation ends, after the back stack has been popped; that
		/// animation runs only when the safe was open. Otherwise the dialog opens straight away.
		/// </summary>
		public void MakeProfileFromAboutOverlay (bool checkParent, bool isTutorial)
		{
			if(isTutorial){
				this.Animate(-1, true, false, true, checkParent);
			}else{
				this.createVault(checkParent);
			}
		}
		
		/// <summary>
		/// Pops the "Uitleg" entry and everything above it, then shows the vault dialog as an
		/// "Overlay" entry; isParent goes in the second argument and false in the first.
		/// </summary>
		private void createVault (bool isParent)
		{
			FragmentManager.PopBackStack ("Uitleg", PopBackStackFlags.Inclusive);
			Fragment overlay = new OverlayFragment (new CreateVaultFragment (false, isParent, this));
			FragmentManager.BeginTransaction ()
					.Replace (Resource.Id.KidsSafeOverlayFrame, overlay)
						.AddToBackStack ("Overlay")
							.Commit ();
		}

		/// <summary>
		/// Ids of -1 or lower are ignored. _profileId is stored before the lookup, so an id with no
		/// profile still becomes the one PINs are checked against, while the name, preference and
		/// hint stay as they were.
		/// </summary>
		private void setActiveProfile(int profileId, bool updateProfileList)
		{	
			
			if(profileId > -1){
				_profileId = profileId;
				
				Profiel profile = BusinessLogic.Instance.GetProfiel(profileId);
				
				if(profile != null){
					
					_profileIsParent = profile.ouder;
					
					Log.Debug (TAG, string.Format ("Profiel naam: {0}, {1}", profile.naam , updateProfileList.ToString() ));
					// Persisted so UpdateStrip can restore it on the next OnCreate.
					ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences (this);
					ISharedPreferencesEditor ed = preferences.Edit ();
					ed.PutInt (Global.SharedKeyProfileId, profileId);
					ed.Commit ();
					
					TextView textview = FindViewById<TextView> (Resource.Id.textview_profile_name);
					// Without a name, the strip shows the id with a fixed suffix: id 3 becomes "3,
					// Geen naam".
					string unnamed = string.Format ("{0}, Geen naam", profile.Id);
					string name = profile.naam ?? unnamed;
					Global.AutoScaleTextViewTextToWidth (textview, name);
					
					// True from UpdateStrip and VaultAdded, false from OnProfileChanged and
					// UpdateProfileList.
					if(updateProfileList){
						ProfileListFragment fragment = (ProfileListFragment)FragmentManager.FindFragmentById (Resource.Id.fragment_overview);
						fragment.SetSelectedProfileId (profileId);
					}
				
					Popup.Instance.FontSize = 14F;
					// The hint shows only while the keypad switch is off, that is, on the dial
					// front; its text depends on whether the profile is a parent.
					if (buttonTurnKeypad != null && !buttonTurnKeypad.Activated )
					{
						if (profile.ouder)
						{
							Popup.Instance.Display (this, FindViewById<RelativeLayout> (Resource.Id.layout_pin_numpad), Popup.PopupPosition.TopRight, Resource.String.safe_parent_settings, false);
						}else{
							Popup.Instance.Display (this, FindViewById<RelativeLayout> (Resource.Id.layout_pin_numpad), Popup.PopupPosition.TopRight, Resource.String.safe_kid_help, false);
						}
					}
				}
				
			}
			
		}
		
		/// <summary>
		/// Toggles the switch image and state, then disables the switch for 1100 ms until
		/// enableButton runs. If the back is showing, the back stack is popped; otherwise the back
		/// keypad replaces the front with card-flip animations and is pushed unnamed, which
		/// OnBackPressed counts.
		/// </summary>
		private void turnKeypad(ImageButton button)
		{
			
			Popup.Instance.DisposeAll();
			
			this.button = button;
			if (button.Activated)
			{
				button.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.switch_off));
				button.Activated = false;

			}else{
				button.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.switch_on));
				button.Activated = true;

			}
			button.Enabled = false;
			
			soundhelper.PlaySound(SoundIDS.TogglePin);
			
			Handler handler = new Handler();
			handler.PostDelayed(enableButton, 1100);
			
			// A second flip pops the back-keypad entry and returns to the front.
			if (mShowingBack)
			{
				FragmentManager.PopBackStack();
				mShowingBack = false;
				return;	
			}
			
			// Flip to the back.
			mShowingBack = true;
			
			FragmentManager.BeginTransaction ()
				.SetCustomAnimations (Resource.Animator.card_flip_right_in,
				                      Resource.Animator.card_flip_right_out,
				                      Resource.Animator.card_flip_left_in,
				                      Resource.Animator.card_flip_left_out)
					.Replace (Resource.Id.layout_toggle_safe_front, new KeyPadBackFragment(this))
						.AddToBackStack (null)
							.Commit ();
		}
		
		/// <summary>
		/// Runs after the flip delay; once back on the front with a profile selected, it shows
		/// again the hint popup that turnKeypad closed.
		/// </summary>
		private void enableButton()
		{
			button.Enabled = true;
			if (!buttonTurnKeypad.Activated && _profileId > -1)
			{
				if (_profileIsParent)
					Popup.Instance.Display (this, FindViewById<RelativeLayout> (Resource.Id.layout_pin_numpad), Popup.PopupPosition.TopRight, Resource.String.safe_parent_settings, false);
				else
					Popup.Instance.Display (this, FindViewById<RelativeLayout> (Resource.Id.layout_pin_numpad), Popup.PopupPosition.TopRight, Resource.String.safe_kid_help, false);
			}
		}
		
		/// <summary>
		/// EnterDigit returns the digit count; at 4 digits the front keypad confirms on its own,
		/// while the back keypad waits for its confirm key.
		/// </summary>
		private void pinDigitInput(Fragment sender, int digit)
		{
			
			int currentDigitCount = this._pinDisplay.EnterDigit(digit);
			
			if (currentDigitCount == 4 && sender is KeypadFrontFragment)
			{
				
				this.OnSafeButtonClicked(null, (int)KeyPadBackFragment.KeyValues.KeyConfirm);
				
			}
		}

		/// <summary>
		/// A match plays the good-pin sound, clears the digits and calls AnimateSafe; a mismatch
		/// plays the wrong-pin sound and leaves the digits in the display.
		/// </summary>
		private void pinValidation(int userId)
		{
			bool result = this._pinDisplay.Confirm(userId);
			
			if (result)
			{
				soundhelper.PlaySound(SoundIDS.GoodPin);
				
				this._pinDisplay.ClearAllDigits(true);
				
				this.AnimateSafe ();
				
			}
			else
			{
				soundhelper.PlaySound(SoundIDS.WrongPin);
			}
		}

		/// <summary>
		/// Runs when the list's opening animation ends. The first time in a session that needs it,
		/// it overlays the tutorial and posts SetDemoMode to the savings fragment; otherwise it
		/// asks the logged-in fragment to show its own tutorial, picked by Global.IsParent.
		/// </summary>
		void startTutorial ()
		{

			if (tutorialNeeded && !tutorialShown)
			{
				this.tutorialShown = true;
				_tutorialFragment = new TutorialFragment(this);
				FragmentManager.BeginTransaction ()
					.Replace (Resource.Id.TutorialFragementOverLay, _tutorialFragment)
						.Commit ();
				savings = (SavingsFragment) this.FragmentManager.FindFragmentById(Resource.Id.savingsFragment);
				new Handler().Post(new Java.Lang.Runnable(savings.SetDemoMode));

				if (GA != null)
				{
					GA.Track_App_Page("Scherm - Tutorial");
				}
			}
			else
			{
				_tutorialFragment = null;
				Popup.Instance.FontSize = 14F;
				if (Global.IsParent(this))
				{
					// The cast expects the fragment that AnimateSafe placed in this container for
					// a parent profile.
					ParentOverviewFragment parentoverview = (ParentOverviewFragment) this.FragmentManager.FindFragmentById(Resource.Id.savingsFragment);
					parentoverview.DisplayTutorial();
				}
				else
				{
					savings = (SavingsFragment) this.FragmentManager.FindFragmentById(Resource.Id.savingsFragment);
					savings.DisplayTutorial ();
				}
			}
		}

		/// <summary>
		/// Keeps the normal footer.
		/// </summary>
		public void AnimateSafe(int duration, bool playSound)
		{
			this.AnimateSafe (duration, playSound, false);
		}

		/// <summary>
		/// With the safe closed, it installs a new footer and then, in the savingsFragment
		/// container, a parent overview for a parent profile or a savings screen otherwise; a null
		/// profile counts as not a parent. With the safe open, it removes the parent overview's
		/// listeners and runs the closing animation. Popups are closed in both cases.
		/// </summary>
		public void AnimateSafe(int duration, bool playSound, bool tutorialFooter)
		{
			if (!this._safeOpen)
			{
				if (GA != null)
				{
					GA.Track_App_Event("Login/Logout", "Login", "Login");
				}
				Profiel profile = BusinessLogic.Instance.GetProfiel(this._profileId);
				
				if (this._footerFragment != null) {
					this._footerFragment = null;
					GC.Collect();
				}
				this._footerFragment = new FooterFragment (tutorialFooter);
				FragmentManager.BeginTransaction()
					.Replace(Resource.Id.layout_toggle_safe_bottom, this._footerFragment)
						.Commit();
				
				if (profile != null && profile.ouder)
				{
					if(this.parentOverview != null){
						this.parentOverview = null;
						GC.Collect();
					}
					this.parentOverview = new ParentOverviewFragment (this);
					// Runs the queued footer replacement first, so the two transactions apply in
					// order.
					FragmentManager.ExecutePendingTransactions();
					FragmentManager.BeginTransaction ()
						.Replace (Resource.Id.savingsFragment, this.parentOverview)
							.Commit ();
				} else
				{
					if(this.savings != null){
						this.savings = null;
						GC.Collect();
					}
					this.savings = new SavingsFragment (this, this._footerFragment);
					try{
						FragmentManager.ExecutePendingTransactions();
						FragmentManager.BeginTransaction()
							.Replace(Resource.Id.savingsFragment, this.savings)
								.Commit();
					}
					catch(IllegalStateException ex)
					{
						// The IllegalStateException caught here is logged, and the savings field
						// stays set.
						Android.Util.Log.Error(TAG, ex.Message);
					}
				}
			}else{
				if (this.parentOverview != null){
					try{
					this.parentOverview.RemoveListeners();
					}catch{
					
					}
				}

				this.Animate(duration, playSound, false);
			}
			Popup.Instance.DisposeAll();
		}
		
		/// <summary>
		/// Plain animation, with no profile creation afterwards.
		/// </summary>
		public void Animate(int duration, bool playSound, bool popBackstack)
		{
			this.Animate(duration, playSound, popBackstack, false, false);
		}
		
		/// <summary>
		/// Opens or closes the safe, depending on _safeOpen, by animating the side panels, profile
		/// list, footer, keypad and about button; the listeners below hide or show views and play
		/// sounds at the animation edges.
		/// </summary>
		public void Animate(int duration, bool playSound, bool popBackstack, bool runFirstTime, bool checkParent)
		{
			
			LinearLayout layout_left = (LinearLayout)this.FindViewById(Resource.Id.layout_toggle_safe_left);
			LinearLayout layout_center = (LinearLayout)this.FindViewById(Resource.Id.layout_toggle_safe_center_right);
			LinearLayout layout_right = (LinearLayout)this.FindViewById(Resource.Id.layout_toggle_safe_right);
			FrameLayout layout_footer = (FrameLayout)this.FindViewById(Resource.Id.layout_toggle_safe_bottom);
			RelativeLayout layout_list = (RelativeLayout) this.FindViewById(Resource.Id.layout_profile_list);
			RelativeLayout layout_keypad = (RelativeLayout) this.FindViewById(Resource.Id.layout_keypad);
			
			Android.Views.Animations.Animation in_left = AnimationUtils.LoadAnimation(this, Resource.Animator.logout_left_in);
			Android.Views.Animations.Animation out_left = AnimationUtils.LoadAnimation(this, Resource.Animator.login_left_out);
			
			Android.Views.Animations.Animation in_center = AnimationUtils.LoadAnimation(this, Resource.Animator.logout_center_right_in);
			Android.Views.Animations.Animation out_center = AnimationUtils.LoadAnimation(this, Resource.Animator.login_center_right_out);
			
			Android.Views.Animations.Animation in_footer = AnimationUtils.LoadAnimation(this, Resource.Animator.bottom_in);
			Android.Views.Animations.Animation out_footer = AnimationUtils.LoadAnimation(this, Resource.Animator.bottom_out);
			
			Android.Views.Animations.Animation out_list = AnimationUtils.LoadAnimation(this, Resource.Animator.overview_out);
			Android.Views.Animations.Animation in_keypad = AnimationUtils.LoadAnimation(this, Resource.Animator.bottom_out);
			Android.Views.Animations.Animation out_keypad = AnimationUtils.LoadAnimation(this, Resource.Animator.bottom_in);
			
			Android.Views.Animations.Animation out_about = AnimationUtils.LoadAnimation(this, Resource.Animator.avtivated_button_hide);
			Android.Views.Animations.Animation in_about = AnimationUtils.LoadAnimation(this, Resource.Animator.avtivated_button_show);
			
			Android.Views.Animations.Animation out_strip = AnimationUtils.LoadAnimation(this, Resource.Animator.overview_strip_out);
			
			// -1 keeps each animation's resource duration, and any other value sets all of them
			// alike: AnimateSafe(0, false) from OnResume closes the safe instantly.
			if(duration > -1)
			{
				in_left.Duration = duration;
				out_left.Duration = duration;
				
				in_center.Duration = duration;
				out_center.Duration = duration;
				
				in_footer.Duration = duration;
				out_footer.Duration = duration;
				
				out_list.Duration = duration;
				in_keypad.Duration = duration;
				out_keypad.Duration = duration;
				
				out_about.Duration = duration;
				in_about.Duration = duration;
				
				out_strip.Duration = duration;
			}
			
			// Child counts are read once here and used by every listener below.
			int layoutListCount = layout_list.ChildCount;
			int layoutCenterCount = layout_center.ChildCount;
			int layoutFooterCount = layout_footer.ChildCount;
			
			// Opening: when the list has slid out, the list and center views are hidden, the
			// digits cleared and startTutorial run.
			out_list.AnimationEnd +=  (object sender, Animation.AnimationEndEventArgs e) => 
			{
				for (var i = 0; i < layoutListCount; i++)
				{
					View view = layout_list.GetChildAt(i);
					view.Visibility = ViewStates.Gone;                   
				}
				
				for (var i = 0; i < layoutCenterCount; i++)
				{
					View view = layout_center.GetChildAt(i);
					view.Visibility = ViewStates.Gone;                   
				}
				_pinDisplay.ClearAllDigits(true);
				this.startTutorial();
			};
			
			
			// Closing: the list and center views become visible as the strip animation begins,
			// with the door-close sound.
			out_strip.AnimationStart += (object sender, Animation.AnimationStartEventArgs e) => 
			{
				for (var i = 0; i < layoutListCount; i++)
				{
					View view = layout_list.GetChildAt(i);
					view.Visibility = ViewStates.Visible;                   
				}
				
				for (var i = 0; i < layoutCenterCount; i++)
				{
					View view = layout_center.GetChildAt(i);
					view.Visibility = ViewStates.Visible;                   
				}

				if (playSound)
				{
					this.soundhelper.PlaySound (SoundIDS.DoorClose);
				}
			};
			
			out_footer.AnimationEnd += (object sender, Animation.AnimationEndEventArgs e) => 
			{	
				for (var i = 0; i < layoutFooterCount; i++)
				{
					View view = layout_footer.GetChildAt(i);
					view.Visibility = ViewStates.Gone;                   
				}
				
				layout_footer.Visibility = ViewStates.Gone;
				
				// PopBackStack is asynchronous, so BackStackEntryCount stays fixed during the
				// loop, and each pass pops one entry by id from the top down: with 3 entries, i =
				// 1, 2, 3 pops indexes 2, 1, 0.
				for (var i = 1; i <= FragmentManager.BackStackEntryCount; i++)
				{
					this.FragmentManager.PopBackStack(this.FragmentManager.GetBackStackEntryAt(this.FragmentManager.BackStackEntryCount - i).Id, PopBackStackFlags.Inclusive);
					GC.Collect();
				}
				// That also popped a flipped keypad, so its switch is set back to the dial.
				mShowingBack = false;
				buttonTurnKeypad.Activated = false;
				buttonTurnKeypad.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.switch_off));
				
				// The vault dialog is added only after the pops, so it is not popped with them.
				if (runFirstTime)
				{
					this.createVault(checkParent);
				}
			};
			
			// Opening: the footer and its children are shown as the slide-in begins, with the
			// door-open sound.
			in_footer.AnimationStart += (object sender, Animation.AnimationStartEventArgs e) => 
			{
				for (var i = 0; i < layoutFooterCount; i++)
				{
					View view = layout_footer.GetChildAt(i);
					view.Visibility = ViewStates.Visible;                   
				}
				
				layout_footer.Visibility = ViewStates.Visible;
				
				if (playSound)
				{
					this.soundhelper.PlaySound (SoundIDS.DoorOpen);
				}
			};
			
			// The about button is disabled and removed when its hide animation ends, and it comes
			// back when the show animation ends.
			out_about.AnimationEnd += (a, b) => 
			{
				aboutButton.Enabled = false;
				aboutButton.Visibility = ViewStates.Gone;
			};
			
			in_about.AnimationEnd += (a, b) => 
			{
				aboutButton.Enabled = true;
				aboutButton.Visibility = ViewStates.Visible;
			};
			
			// Closing starts the out animations and clears _safeOpen at once; the listeners fire
			// later.
			if (this._safeOpen)
			{
				layout_left.StartAnimation(out_left);
				layout_list.StartAnimation(out_strip);
				layout_center.StartAnimation(out_center);
				layout_right.StartAnimation(in_about);
				layout_footer.StartAnimation(out_footer);
				layout_keypad.StartAnimation(out_keypad);
				this._safeOpen = false;
				
			}
			else
			{
				
				layout_left.StartAnimation(in_left);
				layout_list.StartAnimation(out_list);
				layout_center.StartAnimation(in_center);
				layout_right.StartAnimation(out_about);
				// The footer is made visible before its animation, so the slide-in is drawn.
				layout_footer.Visibility = ViewStates.Visible;
				layout_footer.StartAnimation(in_footer);
				layout_keypad.StartAnimation(in_keypad);
				
				this._safeOpen = true;
			}
		}
		
		
		
		
		/// <summary>
		/// Resource durations with sound, as used after a correct PIN and on Back.
		/// </summary>
		public void AnimateSafe()
		{
			this.AnimateSafe (-1, true);
		}
		
		/// <summary>
		/// Called from OnResume when no profiles exist; the third argument requests the tutorial
		/// footer.
		/// </summary>
		public void AnimateSafeSplash()
		{
			this.AnimateSafe (0, false, true);
		}
		
		
	}
}
