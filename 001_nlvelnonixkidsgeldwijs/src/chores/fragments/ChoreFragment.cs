/*
 * Two fragments show a single chore and let it be finished, each inside an overlay. ChoreFragment
 * fills its layout from the Karwei it was given. Its delete button calls the ChoresCallBack and
 * closes the overlay. Its finish button stacks a second overlay holding a ChoreFinishedFragment,
 * which gets the same Karwei and callback. When the chore is confirmed there,
 * ChoreFinishedFragment marks it reached, credits the profile's savings, stores both, messages the
 * first parent profile and asks the callback to refresh the amount and both lists before popping
 * the overlays.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Jeugdsparen_Common;
using Android.Graphics.Drawables;
using Android.Widget;
using System.Collections.Generic;
using Android.Runtime;
using nl.velnonix.kidsgeldwijs.chores.interfaces;
using nl.velnonix.kidsgeldwijs.main.fragments;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.login.activities;

namespace nl.velnonix.kidsgeldwijs.chores.fragments
{
	/// <summary>
	/// Chore fragment
	/// </summary>
	public class ChoreFragment : Fragment
	{

		private Karwei karwei;
		private int position;
		private ChoresCallBack choresCallback;
		/// <summary>
		/// Kept as fields so the signature drawables set in OnCreateView stay reachable from the
		/// fragment.
		/// </summary>
		private ImageView autographOne;
		private ImageView autographTwo;

		/// <summary>
		/// Initializes a new instance of the <see cref="nl.velnonix.kidsgeldwijs.chores.fragments.ChoreFragment"/> class.
		/// </summary>
		/// <param name="_karwei">Karwei.</param>
		/// <param name="_position">Position index of this list item.</param>
		/// <param name="_choresCallback">Chores callback.</param>
		public ChoreFragment(Karwei _karwei, int _position, ChoresCallBack _choresCallback) {
			karwei = _karwei;
			choresCallback = _choresCallback;
			position = _position;
		}

		/// <summary>
		/// Oncreate function of the fragment
		/// </summary>
		/// <param name="savedInstanceState">Saved instance state.</param>
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		/// <summary>
		/// Create the ui for the fragment
		/// </summary>
		/// <param name="inflater">Inflater.</param>
		/// <param name="grp">ViewGroup.</param>
		/// <param name="bundle">Savedinstance.</param>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
		{
			base.OnCreateView(inflater, grp, bundle);

			View view = inflater.Inflate(Resource.Layout.ChoreContainer, grp, false);
			FontManager.SetFont((ViewGroup)view);

			ImageView choreImage = view.FindViewById<ImageView>(Resource.Id.choreImage);
			if (karwei.foto != null) {
				// The stored photo path is a base name; the shown image is the file with
				// "_border_normal.png" appended.
				Drawable imgDef = Drawable.CreateFromPath (karwei.foto + "_border_normal.png");
				choreImage.SetImageDrawable (imgDef);
			} else {
				choreImage.SetImageResource (Resource.Drawable.CameraIcon);
			}
			choreImage.SetScaleType(ImageView.ScaleType.FitCenter);

			// The format string receives, in order, the trimmed name, the partner, the chore
			// description and the reward amount.
			string wantedChoreText = string.Format(Resources.GetString(Resource.String.Jack_Autograph_Normal),
				karwei.naam.Trim(), karwei.metWie, karwei.wat, karwei._voorHoeveel);
			TextView wantedChore = view.FindViewById<TextView>(Resource.Id.wantedChore);
			wantedChore.Text = wantedChoreText;

			string proudText = string.Format(Resources.GetString(Resource.String.with_me_I_did_this),
				karwei.naam);
			TextView proudMom = view.FindViewById<TextView>(Resource.Id.proud);
			proudMom.Text = proudText;

			string iDidItWithText = string.Format (Resources.GetString (Resource.String.with_me_I_did_this),
				karwei.metWie);
			TextView iDidItWith = view.FindViewById<TextView>(Resource.Id.IdidItWith);
			iDidItWith.Text = iDidItWithText;

			autographOne = view.FindViewById<ImageView>(Resource.Id.autographOne);
			// Drawable.CreateFromPath returns null when the file can't be decoded, which leaves
			// the signature view empty.
			Drawable d = Drawable.CreateFromPath (karwei.eigenHandtekening);
			autographOne.SetImageDrawable(d);

			autographTwo = view.FindViewById<ImageView>(Resource.Id.autographTwo);
			Drawable dTwo = Drawable.CreateFromPath (karwei.metWieHandtekening);
			autographTwo.SetImageDrawable(dTwo);

			TextView wantedPocketMoney = view.FindViewById<TextView>(Resource.Id.wantedPocketMoney);

			//Remove karwei
			Android.Widget.ImageButton deleteChore = view.FindViewById<Android.Widget.ImageButton>(Resource.Id.deleteChore);
			deleteChore.Click += (a, b) => {
				// The host activity must be a LoginActivity or this cast throws; tracking is
				// skipped when it has no GA instance.
				if (((LoginActivity)this.Activity).GA != null) {
					((LoginActivity)Activity).GA.Track_App_Event("Klusje", "Klusje verwijderd", "Klusje verwijderd");
				}
				// The callback deletes the chore and updates the list before the overlay is
				// popped.
				choresCallback.removeChore(karwei);
				// Pops the "Overlay" transaction that was added when this chore was opened,
				// returning to the list.
				FragmentManager.PopBackStack();
			};

			//Afhinken klusjes
			Android.Widget.ImageButton wantedKarwei = view.FindViewById<Android.Widget.ImageButton>(Resource.Id.KarweiBereikt);
			wantedKarwei.Click += (a, b) => {
				// Open tutorial popups are closed first so they don't stay over the new overlay.
				Popup.Instance.DisposeAll();
				Fragment overlayFragment = new OverlayFragment(new ChoreFinishedFragment(karwei, choresCallback));
				// The new transaction is also named "Overlay", so the finish screen sits on top of
				// this chore screen in the back stack.
				FragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, overlayFragment).AddToBackStack("Overlay").Commit();
			};

			if (karwei.karweiBereikt) {
				// Invisible rather than Gone keeps the button's space, so a finished chore keeps
				// the same layout.
				wantedKarwei.Visibility = ViewStates.Invisible;
			}


			return view;
		}
	}


	/// <summary>
	/// Chores finished fragment
	/// </summary>
	public class ChoreFinishedFragment : Fragment
	{

		private Karwei karwei;
		private ChoresCallBack callback;

		/// <summary>
		/// Initializes a new instance of the <see cref="nl.velnonix.kidsgeldwijs.chores.fragments.ChoreFinishedFragment"/> class.
		/// </summary>
		/// <param name="_karwei">Karwei.</param>
		/// <param name="_callback">Callback.</param>
		public ChoreFinishedFragment(Karwei _karwei, ChoresCallBack _callback) {
			karwei = _karwei;
			callback = _callback;
		}

		/// <summary>
		/// Oncreate function of the fragment
		/// </summary>
		/// <param name="savedInstanceState">Saved instance state.</param>
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		/// <summary>
		/// Create the UI for the fragment
		/// </summary>
		/// <param name="inflater">Inflater.</param>
		/// <param name="grp">ViewGroup.</param>
		/// <param name="bundle">Savedinstance.</param>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
		{
			base.OnCreateView(inflater, grp, bundle);

			View view = inflater.Inflate(Resource.Layout.ChoreFinishContainer, grp, false);
			FontManager.SetFont((ViewGroup)view);

			// The profile is read once when the view is built; the click handler below changes
			// this same instance.
			int userId = Global.GetUserId(this.Activity);
			Profiel profile = BusinessLogic.Instance.GetProfiel(userId); 

			//Pocket money bedrag
			TextView pocketMoney = view.FindViewById<TextView>(Resource.Id.addedPocketMoneyText);
			pocketMoney.Text = string.Format(Resources.GetString(Resource.String.pocket_money_added),
				karwei._voorHoeveel);

			//Toestaan
			ImageButton allowMoneyAdd = view.FindViewById<ImageButton>(Resource.Id.deleteChore);
			allowMoneyAdd.Click += (a, b) => {
				// This button only closes the finish overlay, leaving the chore and savings
				// unchanged.
				FragmentManager.PopBackStack();
			};
				
			//Niet toestaan
			ImageButton declineMoneyAdd = view.FindViewById<ImageButton>(Resource.Id.disallow);
			declineMoneyAdd.Click += (a, b) => {

				karwei.karweiBereikt = true;
				karwei.bereiktOp = DateTime.Now;
				// The reward is added as a double; for example a total of 12.50 and a reward of
				// "2" give 14.50.
				profile.spaarpotTotaleWaarde += Convert.ToDouble(karwei._voorHoeveel);
				// Both records are stored before the callbacks run, because the refreshed lists
				// read the chores back from BusinessLogic.
				BusinessLogic.Instance.UpdateKarwei(karwei);
				BusinessLogic.Instance.UpdateProfiel(profile);

				// First get profiel of the parent to send a message too!
				List<Profiel> ouders = BusinessLogic.Instance.GetProfielenOuder();
				// The message is only sent when a parent profile exists, and only the first one
				// returned receives it.
				if (ouders.Count > 0) {
					Profiel ouder = ouders [0];
					Bericht nieuwBericht = BusinessLogic.Instance.CreateBericht ();
					nieuwBericht.bericht = string.Format(Resources.GetString(Resource.String.ik_heb_wat_op_mijn_to_do_lijstje_klaar),
						karwei.naam, karwei.metWie);
					nieuwBericht.profielId = ouder.Id;
					nieuwBericht.verzondenDatum = DateTime.Now;
					// The message carries the chore's photo base path as its picture.
					nieuwBericht.plaatje = karwei.foto;
					BusinessLogic.Instance.UpdateBericht(nieuwBericht, true);
				}

				// Track event
				if (((LoginActivity)Activity).GA != null) {
					((LoginActivity)Activity).GA.Track_App_Event("Klusje", "Klusje gedaan", "Klusje gedaan");
				}

				// The total is formatted with two decimals and group separators for the current
				// culture, e.g. 1234.5 as "1,234.50".
				callback.updatePockeyMoney(profile.spaarpotTotaleWaarde.ToString("#,##0.00"));
				callback.finishedChoreList();
				callback.unfinishedChoreList();
				// Inclusive also pops the directly adjacent entries with the same name, so this
				// overlay and the chore overlay beneath it both close.
				FragmentManager.PopBackStack("Overlay", PopBackStackFlags.Inclusive);
			};

			return view;

		}

	}


}
