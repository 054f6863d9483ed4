using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Util;
using Android.Widget;

using System.Linq;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.chores.adapters;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.login.activities;
using nl.velnonix.kidsgeldwijs.chores.interfaces;
using nl.velnonix.kidsgeldwijs.chores.fragments;
using nl.velnonix.kidsgeldwijs.main.interfaces;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{

	/// <summary>
	/// Fragment that shows the overview of the chores
	/// </summary>
	public class ChoreOverviewFragment : Fragment, ChoresCallBack
	{
		private FooterCallback footerCallback;
		private ChoreListAdapter _choreAdapter;
		private ListView _choreListview;
		private Android.Widget.ImageButton newChore;
		private TextView pocketMoney;
		private SoundHelper soundhelper;
		private int unfinishedKarweienCount;
		private int userID;

		/// <summary>
		/// Initializes a new instance of the <see cref="nl.velnonix.kidsgeldwijs.main.fragments.ChoreOverviewFragment"/> class.
		/// </summary>
		/// <param name="footerCallback">Footer callback.</param>
		public ChoreOverviewFragment(FooterCallback footerCallback)
		{
			this.footerCallback = footerCallback;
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
		/// Create the ui of the fragment
		/// </summary>
		/// <param name="inflater">Inflater.</param>
		/// <param name="grp">Group.</param>
		/// <param name="bundle">Bundle.</param>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
		{
			base.OnCreateView(inflater, grp, bundle);

			View view = inflater.Inflate(Resource.Layout.ChoreOverview, grp, false);
			FontManager.SetFont((ViewGroup)view);

			// load the sound played when pocket money is added
			soundhelper = new SoundHelper (Activity);
			soundhelper.LoadSound (SoundIDS.WisselId);

			//News Chore Button
			newChore = view.FindViewById<Android.Widget.ImageButton>(Resource.Id.newKarweiButton);
			newChore.Click += (a, b) => {
				// Ten unfinished chores is the limit; at that point a tutorial popup is shown
				// instead of the new-chore screen.
				if(unfinishedKarweienCount == 10){
					Popup.Instance.Display(Activity, newChore , Popup.PopupPosition.LeftBottom, Resource.String.tutorial_enough_karweien, true);
				}
				else {
					Popup.Instance.DisposeAll();
					Fragment overlayFragment = new OverlayFragment(new NewChoreFragment(this));
					FragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, overlayFragment).AddToBackStack("Overlay").Commit();
				}
			};

			//Geen taken
			TextView emptyListView = view.FindViewById<TextView>(Android.Resource.Id.Empty);
			// This runs before CreateChoreList sets the count, so on the first view it reads the
			// value from the previous load, or the default of 0.
			if(unfinishedKarweienCount == 0)
				emptyListView.Text = Resources.GetString(Resource.String.GeenTaakOpDitMoment);
			
			//Popup Tutorial
			DisplayTutorial (view);

			_choreListview = view.FindViewById<ListView>(Resource.Id.taakLijstView);
			_choreListview.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClick);
			// The list shows this text view in place of the rows whenever the adapter is empty.
			_choreListview.EmptyView = emptyListView; 

			CreateChoreList();

			//Pocket money bedrag
			int userId = Global.GetUserId(this.Activity);
			Profiel currentProfile = BusinessLogic.Instance.GetProfiel(userId);
			pocketMoney = view.FindViewById<TextView> (Resource.Id.karweiPocketMoney);
			// The "#,##0.00" format always gives two decimals with thousands grouping, for example
			// 1234.5 becomes 1,234.50 in an invariant-style culture.
			pocketMoney.Text = string.Format ("{0} euro", currentProfile.spaarpotTotaleWaarde.ToString ("#,##0.00"));

			if (footerCallback != null) {
				footerCallback.EnableFooterButtonsDelayed ();
			}
			// This assumes the hosting activity is always a LoginActivity; any other activity
			// throws on the cast.
			if (((LoginActivity)Activity).GA != null) {
				((LoginActivity)Activity).GA.Track_App_Page("Scherm - Klusjes");
			}


			return view;
		}

		/// <summary>
		/// Display the tutorial
		/// </summary>
		/// <param name="view">View.</param>
		public void DisplayTutorial(View view) {

			int message = Resource.String.tutorial_chores;
			Android.Widget.ImageButton popupButton = view.FindViewById<Android.Widget.ImageButton> (Resource.Id.newKarweiButton);
			Popup.Instance.Display(this.Activity, popupButton, Popup.PopupPosition.BottomRight, message, false);
			
		}

		/// <summary>
		/// Handles the on list item click event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event Argument.</param>
		protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			if (sender.Equals (_choreListview)) {
				var _object = _choreAdapter.GetItem (e.Position);
				if(_object is Karwei){
					Karwei karwei = (Karwei)_object;

					Popup.Instance.DisposeAll ();
					// The list position is handed on as well, but the chore itself is later
					// removed by reference.
					Fragment overlayFragment = new OverlayFragment(new ChoreFragment(karwei, e.Position, this));
					FragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, overlayFragment).AddToBackStack("Overlay").Commit();
				}
			}
		}

		public void CreateChoreList()
		{
			CreateChoreList (this.Activity);
		}

		/// <summary>
		/// Generate the chorelist
		/// </summary>
		/// <param name="_context">Context.</param>
		public void CreateChoreList(Android.Content.Context _context) {

			// first get id of current user
			userID = Global.GetUserId(_context);

			// Unfinished chores come first under the Karweien_Todo header string and finished ones
			// under Karwei_Done; each header is only added when its section is not empty.
			List<Java.Lang.Object> itemsInList = new List<Java.Lang.Object>();

			List<Karwei> executedChoresList = BusinessLogic.Instance.GetKarweiGehaaldVoorProfiel(userID);
			string fstHeaderTitle = Resources.GetString (Resource.String.Karweien_Todo);
			string secHeaderTitle = Resources.GetString (Resource.String.Karwei_Done);

			ChoreHeader firstheader = new ChoreHeader (fstHeaderTitle);
			ChoreHeader secondHeader = new ChoreHeader (secHeaderTitle);

			List<Karwei> currentChores = BusinessLogic.Instance.GetKarweiNogNietGehaaldVoorProfiel(userID);
			// The count is set from the data before the adapter is updated, so the limit check in
			// the new-chore button sees the new value.
			unfinishedKarweienCount = currentChores.Count;
			if (unfinishedKarweienCount > 0) 
			{
				itemsInList.Add (firstheader);
				itemsInList.AddRange (currentChores);

			}
			if (executedChoresList.Count() > 0) 
			{
				itemsInList.Add (secondHeader);
				itemsInList.AddRange (executedChoresList);
			}

			// The adapter is created once and then only given new lists, so the list keeps its
			// adapter and scroll state.
			if (_choreAdapter == null) {
				_choreAdapter = new ChoreListAdapter (this.Activity, itemsInList);
				_choreListview.Adapter = _choreAdapter;
			}
			else {
				_choreAdapter.SetItems(itemsInList);
			}

		}
		public void unfinishedChoreList() {
			CreateChoreList ();
		}

		/// <summary>
		/// Remove a karwei
		/// </summary>
		/// <param name="karwei">Karwei.</param>
		public void removeChore(Jeugdsparen_Common.Karwei karwei) {
			//first delete karwei
			BusinessLogic.Instance.DeleteKarwei (karwei);

			// When the chore was the last one in its section, the list is built again, so the
			// section's header goes as well.
			_choreAdapter.RemoveItem(karwei);
	
			int currentUnfinishedCount = _choreAdapter.GetUnfinishedChoreCount ();
			int finishedChoreCount = _choreAdapter.GetFinishedChoreCount ();

			unfinishedKarweienCount = currentUnfinishedCount;
			if (currentUnfinishedCount == 0 || finishedChoreCount == 0) {
				CreateChoreList ();
			}
		}

		public void finishedChoreList() 
		{
			CreateChoreList ();
		}


		public void updatePockeyMoney(string text) {
			pocketMoney.Text = string.Format ("{0} euro", text);
			// The sound loaded in OnCreateView is played here, so this must not be called before
			// the view has been created.
			soundhelper.PlaySound (SoundIDS.WisselId);

			Global.MoneyAnimation (Activity, pocketMoney);
		} 

	}
}
