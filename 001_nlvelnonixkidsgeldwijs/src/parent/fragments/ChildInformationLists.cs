/*
 * Parent-side panel that shows one of three lists for a child in a single ListView: savings goals,
 * transactions or chores. Each tab button calls its Select method, which marks that button
 * selected and stores the child id. For ids of 0 or more it then loads the data from BusinessLogic
 * into a new adapter and sets the matching empty-list text. The view opens on savings for
 * childProfileId, so that id should be set before the view is created.
 */
using System;

using Android.OS;
using Android.Widget;

using Jeugdsparen_Common;

using nl.velnonix.kidsgeldwijs.parent.adapters;
using nl.velnonix.kidsgeldwijs.chores.adapters;

namespace nl.velnonix.kidsgeldwijs.parent.fragments{
	public class ChildInformationLists  : Android.App.Fragment{
		private ListView _list;
		private ImageButton _transactions;
		private ImageButton _savings;
		private ImageButton _chores;

		private ParentChoresAdapter _choresAdapter;
		private ParentSavingsAdapter _savingsAdapter;
		private ParentTransactionsAdapter _transactionsAdapter;

		/// <summary>
		/// Defaults to 0, which passes the &gt;= 0 check, so an id that is never set still loads
		/// data for profile 0.
		/// </summary>
		public int childProfileId { get; set; }

		public ChildInformationLists(){}

		public override void OnCreate(Bundle savedInstanceState){
			base.OnCreate(savedInstanceState);
		}

		/// <summary>
		/// Touches the tab buttons, so it needs OnCreateView to have run; with a negative id the
		/// tab changes but the list keeps its previous adapter.
		/// </summary>
		public void SelectTransactions(int childId){
			this._transactions.Selected = true;
			this._savings.Selected = false;
			this._chores.Selected = false;
			this.childProfileId = childId;

			if(this.childProfileId >= 0)
				SetTransactionsAdapter(childProfileId);

		}

		public void SelectSavings(int childId){
			this._transactions.Selected = false;
			this._savings.Selected = true;
			this._chores.Selected = false;
			this.childProfileId = childId;

			if(this.childProfileId >= 0)
			SetSavingsAdapter(childProfileId);
				
		}

		public void SelectChores(int childId){
			this._transactions.Selected = false;
			this._savings.Selected = false;
			this._chores.Selected = true;
			this.childProfileId = childId;

			if(this.childProfileId >= 0)
				SetChoreAdapter(childProfileId);
			
				
		}

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState){
			var view = inflater.Inflate(Resource.Layout.ChildHistoryItems, container, false);

			this._list = view.FindViewById<ListView>(Resource.Id.ChildLists);
			// The empty view is the TextView with Android's standard empty id; each Set method
			// casts it and changes its text for its tab.
			var empty = view.FindViewById<TextView> (Android.Resource.Id.Empty);
			this._list.EmptyView = empty;

			this._transactions = view.FindViewById<ImageButton>(Resource.Id.ChildListsTransactionsButton);
			this._transactions.Click += OnTransactionsClick;

			this._savings =view.FindViewById<ImageButton>(Resource.Id.ChildListsSavingsButton);
			this._savings.Click += OnSavingsClick;

			this._chores = view.FindViewById<ImageButton>(Resource.Id.ChildListsChoresButton);
			this._chores.Click += OnChoresClick;

			SelectSavings(this.childProfileId);


			return view;
		}

		private void SetChoreAdapter(int userID){
			// Data is fetched again and a new adapter built on every call, so re-selecting a tab
			// reloads it.
			var list = BusinessLogic.Instance.GetKarweien(userID);

			this._choresAdapter = new ParentChoresAdapter(this.Activity, list);
			this._list.SetAdapter(this._choresAdapter);
			((TextView)this._list.EmptyView).SetText(Resource.String.EmptyListKarweien);
		}

		private void SetSavingsAdapter(int userID){
			var list = BusinessLogic.Instance.GetSpaardoelenVoorProfiel(userID);

			this._savingsAdapter = new ParentSavingsAdapter(this.Activity, list);
			this._list.SetAdapter(this._savingsAdapter);
			((TextView)this._list.EmptyView).SetText(Resource.String.EmptyListSpaardoelen);
			
		}

		private void SetTransactionsAdapter(int userID){
			var list = BusinessLogic.Instance.GetTransactiesVoorProfiel(userID);

			this._transactionsAdapter = new ParentTransactionsAdapter(this.Activity, list);
			this._list.SetAdapter(this._transactionsAdapter);
			((TextView)this._list.EmptyView).SetText(Resource.String.EmptyListTransacties);
			
		}

		/// <summary>
		/// The click handlers reuse the stored childProfileId rather than taking one.
		/// </summary>
		public void OnSavingsClick(Object sender, EventArgs e){
			SelectSavings(this.childProfileId);
		}

		public void OnTransactionsClick(Object sender, EventArgs e){
			SelectTransactions(this.childProfileId);
		}

		public void OnChoresClick(Object seneder, EventArgs e){
			SelectChores(this.childProfileId);
		}
	}
}
