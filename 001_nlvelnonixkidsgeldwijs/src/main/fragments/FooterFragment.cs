/*
 * Builds the footer bar from a tutorial or a regular layout and wires whichever buttons that
 * layout holds, so every lookup is null-checked. Overlay buttons close popups and replace the
 * OverlayFragment container, adding a back-stack entry. The savings and chores tabs swap their
 * fragments in the savingsFragment container, then disable the footer until a public Enable method
 * runs. Unread counts refresh now and on each BerichtChangedEvent, until OnDestroyView
 * unsubscribes. Logout and tutorial exit mark the session logged out and remove the logged-in
 * fragments after a delay.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.main.interfaces;
using nl.velnonix.kidsgeldwijs.login.fragments;
using nl.velnonix.kidsgeldwijs.login.activities;
using nl.velnonix.kidsgeldwijs.main.helpers;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.messages.fragments;
using nl.velnonix.kidsgeldwijs.login.helpers;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{
	public class FooterFragment : Android.App.Fragment, FooterCallback
	{
		/// <summary>
		/// The chores fragment is recreated on each chores selection, while savings is built once
		/// and reused.
		/// </summary>
		ChoreOverviewFragment chores;
		Android.App.Fragment savings;

		ImageButton button_explanation;
		ImageButton button_bill_check;
		ImageButton button_messages;
		ImageButton button_savings;
		ImageButton button_chores;
		TextView textview_explanation_savings;
		TextView textview_explanation_chores;
		ImageButton button_about;

		View view;
		bool tutorialFooter;

		/// <summary>
		/// The only constructor takes the tutorial flag, which picks the layout and skips the
		/// profile header.
		/// </summary>
		public FooterFragment(bool tutorialFooter)
		{
			this.tutorialFooter = tutorialFooter;	
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup grp, Bundle bundle)
		{
			base.OnCreateView(inflater, grp, bundle);

			if (this.tutorialFooter)
			{
				view = inflater.Inflate(Resource.Layout.FooterTemplateTutorial, grp, false);
			}
			else
			{
				view = inflater.Inflate(Resource.Layout.FooterTemplate, grp, false);
				SetProfileImage(view);
			}
			FontManager.SetFont((ViewGroup)view);

			//explanation button
			button_explanation = view.FindViewById<ImageButton>(Resource.Id.button_explanation);
			if (button_explanation != null)
			{
				button_explanation.Click += (sender, e) => 
				{
					Popup.Instance.DisposeAll();
					// The overlay size comes from dimension resources; the messages and edit
					// overlays use OverlayFragment's constructor without sizes.
					Android.App.Fragment fragment = new OverlayFragment(new ExplanationFragment(), (int)Resources.GetDimension(Resource.Dimension.width_overlay_explanation), (int)Resources.GetDimension(Resource.Dimension.height_overlay_explanation));
					FragmentManager.BeginTransaction().Replace(Resource.Id.OverlayFragment, fragment).AddToBackStack("Overlay").Commit();
				};
			}

			//billcheck
			button_bill_check = view.FindViewById<ImageButton>(Resource.Id.button_billcheck);
			if (button_bill_check != null)
			{
				button_bill_check.Click += (sender, e) =>
				{
					Popup.Instance.DisposeAll();
					Android.App.Fragment fragment = new OverlayFragment(new BillcheckFragment(), (int)Resources.GetDimension(Resource.Dimension.width_overlay_billcheck), (int)Resources.GetDimension(Resource.Dimension.height_overlay_billcheck));
					FragmentManager.BeginTransaction ().Replace (Resource.Id.OverlayFragment, fragment).AddToBackStack("Overlay").Commit ();
				};
			}

			//messages
			button_messages = view.FindViewById<ImageButton>(Resource.Id.button_messages);
			if(button_messages != null)
			{
				button_messages.Click += (sender, e) => 
				{
					Popup.Instance.DisposeAll();
					Android.App.Fragment fragment = new OverlayFragment(new MessagesFragment());
					FragmentManager.BeginTransaction().Replace(Resource.Id.OverlayFragment, fragment).AddToBackStack("Overlay").Commit();
				};
			}

			//savings
			button_savings = view.FindViewById<ImageButton>(Resource.Id.button_savings);
			textview_explanation_savings = view.FindViewById<TextView>(Resource.Id.textview_explanation_savings);
			if (button_savings != null)
			{
				button_savings.Click += (sender, e) =>  
				{
					// Greys every label under the container and closes popups, then colours only
					// the savings label.
					SetDefaultTextColor(grp);
					button_chores.Selected = false;
					textview_explanation_savings.SetTextColor(Color.Argb(255, 225, 22, 99));

					// Selected stops the tab already shown from being added again. A child starts
					// with savings preselected, so the first savings tap only recolours the
					// labels.
					if(!button_savings.Selected)
					{
						if(savings == null)
						{
							savings = new SavingsFragment(this);
						}
						if(chores != null)
						{
							// Any exception from these transactions is ignored, and the click
							// still goes on to disable the footer.
							try
							{
								FragmentManager.BeginTransaction().Remove(chores).Commit();
							}
							catch {}
						}

						try
						{
							button_savings.Selected = true;
							FragmentManager.BeginTransaction().Replace(Resource.Id.savingsFragment, savings).Commit();
						}
						catch {}
						// Disables chores, savings, messages, explanation and about; bill check,
						// edit and logout stay enabled.
						DisableFooterButtons();
					}
				};
			}

			//chores
			button_chores = view.FindViewById<ImageButton>(Resource.Id.button_chores);
			textview_explanation_chores = view.FindViewById<TextView>(Resource.Id.textview_explanation_chores);
			if (button_chores != null)
			{
				button_chores.Click += (sender, e) =>  
				{
					SetDefaultTextColor(grp);
					button_savings.Selected = false;
					textview_explanation_chores.SetTextColor(Color.Argb(255, 0, 0, 203));

					if(!button_chores.Selected)
					{
						// A new ChoreOverviewFragment is made on every switch, so the chores
						// content is rebuilt each time.
						chores = new ChoreOverviewFragment(this);
						if(savings != null)
						{
							try
							{
								FragmentManager.BeginTransaction().Remove(savings).Commit();
							}
							catch {}
						}
						try
						{
							button_chores.Selected = true;
							FragmentManager.BeginTransaction().Replace(Resource.Id.savingsFragment, chores).Commit();
						}
						catch {}
						DisableFooterButtons();
					}
				};
			}

			//button edit profile
			ImageButton button_edit = view.FindViewById<ImageButton>(Resource.Id.button_edit);
			if (button_edit != null)
			{
				button_edit.Click += (a, b) => 
				{
					Popup.Instance.DisposeAll();
					Android.App.Fragment fragment = new OverlayFragment(new CreateVaultFragment(this));
					FragmentManager.BeginTransaction().Replace(Resource.Id.OverlayFragment, fragment).AddToBackStack("Edit Profile").Commit();
				};
			}

			//logout button
			ImageButton button_logout = view.FindViewById<ImageButton>(Resource.Id.button_logout);
			if (button_logout != null)
			{
				button_logout.Click += (a, b) => 
				{
					// Nothing happens unless the session is logged in, and the button is disabled
					// at once so repeated taps cannot run this twice.
					if(LoginMonitor.Instance.IsLoggedIn)
					{
						if(((LoginActivity)Activity).GA != null)
						{
							((LoginActivity) Activity).GA.Track_App_Event("Login/Logout", "Logout", "Logout");
						}

						button_logout.Enabled = false;
						LoginMonitor.Instance.IsLoggedIn = false;
						((LoginActivity)Activity).AnimateSafe();
						// The business layer is called with the new_day string resource before any
						// fragment is removed.
						BusinessLogic.Instance.UpdateZakgeldVoorIedereen(Resources.GetString(Resource.String.new_day));
						// RemoveCurrentFragment runs 2500 ms later on the UI thread through the
						// button's message queue.
						button_logout.PostDelayed(RemoveCurrentFragment, 2500);
					}
				};
			}

			//button to create account
			ImageButton button_start = view.FindViewById<ImageButton>(Resource.Id.start_tutorial);
			if ( button_start != null) {
				button_start.Click += (a, b) => 
				{
					// Disabled first so that taps during the delay cannot start a second removal.
					button_start.Enabled = false;
					Popup.Instance.DisposeAll();
					TutorialFragment tutorial = FragmentManager.FindFragmentById<TutorialFragment>(Resource.Id.TutorialFragementOverLay);
					FragmentManager.BeginTransaction().Remove(tutorial).Commit();
					LoginMonitor.Instance.IsLoggedIn = false;
					((LoginActivity)Activity).MakeProfileFromAboutOverlay(false, true);
					// As on logout, the demo screen goes once the safe has closed.
					button_start.PostDelayed(((LoginActivity)Activity).RemoveLoggedInFragments, 2500);
				};
			}

			//info button
			button_about = view.FindViewById<ImageButton> (Resource.Id.info);
			if (button_about != null) {
				// Hides the tutorial popup, then opens AboutFragment in tutorial mode. IsTutorial
				// is set on the overlay too, and the entry goes on the back stack as Uitleg.
				button_about.Click += (sender, e) =>  
				{
					((LoginActivity)Activity).ToggleTutorialPopupVisibility (false);
					Android.App.Fragment fragment = new OverlayFragment (new AboutFragment(true));
					(fragment as OverlayFragment).IsTutorial = true;
					FragmentManager.BeginTransaction().Replace(Resource.Id.OverlayFragment, fragment).AddToBackStack ("Uitleg").Commit ();
				};
			}

			//if parent
			if(Global.IsParent(this.Activity))
			{
				// Parents get no savings, bill-check or chores tab, and the matching labels are
				// hidden with them.
				if(button_savings != null)
				{
					button_savings.Visibility = ViewStates.Gone;
					view.FindViewById<TextView>(Resource.Id.textview_explanation_savings).Visibility = ViewStates.Gone;
				}
				if(button_bill_check != null)
				{
					button_bill_check.Visibility = ViewStates.Gone;
					view.FindViewById<TextView>(Resource.Id.textview_explanation_bill_check).Visibility = ViewStates.Gone;
				}
				if(button_chores != null)
				{
					button_chores.Visibility = ViewStates.Gone;
					view.FindViewById<TextView>(Resource.Id.textview_explanation_chores).Visibility = ViewStates.Gone;
				}
			}
			if (!Global.IsParent(this.Activity))
			{
				if (button_savings != null)
				{
					// For a child, savings starts selected with its label coloured, as after a
					// savings tab click.
					button_savings.Selected = true;
					textview_explanation_savings.SetTextColor(Color.Argb(255, 225, 22, 99));
				}
			}

			//add event
			BusinessLogic.Instance.BerichtChangedEvent += UpdateMessageCounter;

			UpdateMessageCounter();
			return view;
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			// Removes the subscription made in OnCreateView; without this the singleton's event
			// would keep calling into a destroyed fragment.
			BusinessLogic.Instance.BerichtChangedEvent -= UpdateMessageCounter;
		}

		public void RemoveCurrentFragment()
		{
			// The chores fragment is removed and pending transactions run synchronously, so it is
			// gone before the activity removes the logged-in fragments.
			if(button_chores.Selected)
			{
				FragmentManager.BeginTransaction().Remove(this.chores).Commit();
				FragmentManager.ExecutePendingTransactions();
			}

			((LoginActivity)Activity).RemoveLoggedInFragments();
		}

		public void Remove()
		{
			// Removes this footer through the activity's FragmentManager.
			this.Activity.FragmentManager.BeginTransaction().Remove(this).Commit();
		}

		public void SetDefaultTextColor(ViewGroup group)
		{
			Popup.Instance.DisposeAll();
			// Depth-first walk: TextViews turn grey (101, 101, 101), nested groups are recursed
			// into, and other views are skipped.
			for(int i = 0, count = group.ChildCount; i < count; ++i)
			{
				var child = group.GetChildAt(i);
				if (child is TextView){
					((TextView)child).SetTextColor(Color.Argb(255, 101, 101, 101));
				}else if (child is ViewGroup){
					SetDefaultTextColor((ViewGroup)child);
				}
			}
			// The unread counter is also a label, so it is set back to white after the grey pass;
			// it is found in this footer's view, not in the group passed in.
			view.FindViewById<TextView>(Resource.Id.number_of_messages).SetTextColor(Color.White);
		}

		/// <summary>
		/// Matches the BerichtChangedEvent signature; the type and action are ignored and the
		/// counter is recomputed.
		/// </summary>
		public void UpdateMessageCounter(Type objectType, DatabaseAction action)
		{
			UpdateMessageCounter();
		}

		public void UpdateMessageCounter()
		{
			// Activity is null once the fragment is detached, and the preferences cannot be read
			// without it.
			if (Activity != null)
			{
				var prefs = PreferenceManager.GetDefaultSharedPreferences (Activity);
				// A missing profile id reads as -1, and any id of 0 or less leaves the counter
				// untouched.
				var loginId = prefs.GetInt(Global.SharedKeyProfileId, -1);
				
				if (loginId > 0)
				{
					var RelativeLayoutNewMessagesCounter = view.FindViewById<RelativeLayout>(Resource.Id.RelativeLayoutNewMessagesCounter);
					var TextViewNewMessages = view.FindViewById<TextView>(Resource.Id.number_of_messages);
					var messageCount = BusinessLogic.Instance.GetBerichtenAantalOngelezen (loginId);

					if(RelativeLayoutNewMessagesCounter != null)
					{
						// Invisible rather than Gone keeps the badge's space in the layout when
						// nothing is unread.
						if (messageCount > 0)
						{
							TextViewNewMessages.Text = messageCount.ToString();
							RelativeLayoutNewMessagesCounter.Visibility = ViewStates.Visible;
						}
						else
						{
							RelativeLayoutNewMessagesCounter.Visibility = ViewStates.Invisible;
						}
					}
				}
			}
		}

		public void SetProfileImage(View v)
		{
			var prefs = PreferenceManager.GetDefaultSharedPreferences (Activity);
			var loginId = prefs.GetInt(Global.SharedKeyProfileId, -1);

			if (loginId > 0) 
			{
				var profile = BusinessLogic.Instance.GetProfiel (loginId);

				if(profile != null)
				{
					var imageView = v.FindViewById<ImageView> (Resource.Id.ImageViewFragmentProfileProfilePicture);

					// With no stored photo the default child picture is shown; otherwise foto plus
					// _regular.png is loaded as a URI, so foto /x/p becomes /x/p_regular.png.
					if (profile.foto == null){
						imageView.SetImageResource (Resource.Drawable.ProfielplaatjeKind);
					}else{
						imageView.SetImageURI (Android.Net.Uri.Parse (profile.foto + "_regular.png"));
					}

					var naam = v.FindViewById<TextView> (Resource.Id.textview_name);
					naam.Text = profile.naam;
				}
			}
		}
		public void EnableFooterButtons()
		{
			toggleFooterButtons(true);
		}

		public void EnableFooterButtonsDelayed()
		{
			// Re-enables the footer one second later through the view's queue.
			view.PostDelayed(EnableFooterButtons, 1000);
		}

		public void DisableFooterButtons()
		{
			toggleFooterButtons(false);
		}

		private void toggleFooterButtons(bool enableButton)
		{
			// Each button may be missing from the current layout; bill check is never toggled
			// here.
			if(button_chores != null)
			{
				button_chores.Enabled = enableButton;
			}
			if(button_explanation != null)
			{
				button_explanation.Enabled = enableButton;
			}
			if(button_about != null)
			{
				button_about.Enabled = enableButton;
			}
			if(button_messages != null)
			{
				button_messages.Enabled = enableButton;
			}
			if(button_savings != null)
			{
				button_savings.Enabled = enableButton;
			}
		}

		public void UpdateFooterProfile()
		{
			// Posted to the view's queue, so the profile header refreshes on the UI thread after
			// the current work.
			view.Post(() => SetProfileImage(view));
		}

	}
}
