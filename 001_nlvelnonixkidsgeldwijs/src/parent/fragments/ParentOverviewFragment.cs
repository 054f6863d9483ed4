/*
 * Shows the parent's overview: a list of child profiles, a header with the selected child's name,
 * balance and vault code, and a ChildInformationLists child fragment. Two buttons open the deposit
 * and periodic-deposit forms as overlays. Profiles arrive through a loader started in OnCreate;
 * OnLoadFinished keeps only the children and selects the first, and a list click selects another.
 * childProfileId is the state all of this shares: it starts at -1, the buttons do nothing while it
 * is -1, and the BusinessLogic event handlers read it to refresh the balance and the
 * periodic-deposit indicator.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using nl.velnonix.kidsgeldwijs.main.helpers;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.login.activities;
using nl.velnonix.kidsgeldwijs.login.interfaces;
using nl.velnonix.kidsgeldwijs.main.fragments;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.login.adapters;

namespace nl.velnonix.kidsgeldwijs.parent.fragments
{
    public class ParentOverviewFragment : Fragment, LoaderManager.ILoaderCallbacks
    {
        ListView childList;
        TextView savingsFrom;
        TextView money;
        FragmentLoad fragmentCallback;
        TextView vaultCode;
        Profiel firstProfile;
        Profiel selectedProfile;
        ProfileListAdapter profileAdapter;
        ChildInformationLists _childInformationLists;
        private SoundHelper soundhelper;
        /// <summary>
        /// Kept as a field because SetCorrectPeriodicDepositImage and the loader callback use it,
        /// so both need OnCreateView to have run first.
        /// </summary>
        View view = null;

        public ParentOverviewFragment( FragmentLoad callback ) : base()
        {
            fragmentCallback = callback;
        }

        /// <summary>
        /// Loader id that OnCreateLoader matches before creating the ProfilesLoader.
        /// </summary>
        readonly int PROFILE_LOADER = 1;

        private int childProfileId
        {
            get;
            set;
        }

        private bool isPeriodiek
        {
            get;
            set;
        }

        public override void OnCreate( Bundle savedInstanceState )
        {
            base.OnCreate( savedInstanceState );

            // create our adapter
            profileAdapter = new ProfileListAdapter( Activity, true );

            // The adapter is created before the loader starts, so OnLoadFinished and OnLoaderReset
            // have an adapter to fill or clear.
            LoaderManager.InitLoader( PROFILE_LOADER, null, this );
        }

        public override void OnViewCreated( View v, Bundle bundle )
        {
            base.OnViewCreated( v, bundle );
            if( fragmentCallback != null )
            {
                 fragmentCallback.FragmentLoaded(-1);
            }
        }

        public override View OnCreateView( LayoutInflater inflater, ViewGroup grp, Bundle bundle )
        {
            // Every new view starts with no selected child until the loader or a list click sets
            // one.
            childProfileId = -1;
            base.OnCreateView( inflater, grp, bundle );

            view = inflater.Inflate( Resource.Layout.ParentOverviewFragment, grp, false );
            FontManager.SetFont( (ViewGroup)view );

            soundhelper = new SoundHelper ( Activity );
            // The sound is loaded here so updateMoneyAfterTransaction can play it after a balance
            // change.
            soundhelper.LoadSound( SoundIDS.WisselId );

            FontManager.SetFont( (ViewGroup)view );

            // find the controls
            childList = view.FindViewById<ListView>( Resource.Id.childList );
            childList.SetAdapter( profileAdapter );
            childList.ItemClick += OnProfileListClick;

            int ouderId = Global.GetUserId( Activity );

            savingsFrom = view.FindViewById<TextView>( Resource.Id.savingsFrom );
            money = view.FindViewById<TextView>( Resource.Id.money );
            vaultCode = view.FindViewById<TextView>( Resource.Id.vaultCode );

            _childInformationLists = new ChildInformationLists();
            // The information lists run as a separate fragment in this view's container and are
            // told which child to show through SelectSavings and SelectTransactions.
            FragmentManager.BeginTransaction().Add( Resource.Id.childInformationListContainer, _childInformationLists ).Commit();

            var btnPeriodiek = view.FindViewById<ImageButton>( Resource.Id.btnPeriodiek);
            // With childProfileId still -1 this hides the periodic-deposit indicator.
            SetCorrectPeriodicDepositImage( childProfileId );
            btnPeriodiek.Click += ( a, b ) => 
            {
                if ( childProfileId != -1 )
                {
                    Popup.Instance.DisposeAll();

                    PeriodicDepositFragment periodicDepositFragment = new PeriodicDepositFragment( childProfileId );
                    var overlayFragment = new OverlayFragment( periodicDepositFragment, (int)Resources.GetDimension( Resource.Dimension.popup_width ), (int)Resources.GetDimension( Resource.Dimension.zakgeld_periodiek_height ) );
                    // The overlay replaces the middle layout and is added to the back stack as
                    // "Overlay". Popping that entry, as DepositFragment does after a successful
                    // deposit, brings the previous content back.
                    FragmentManager.BeginTransaction().Replace( Resource.Id.middleLayout, overlayFragment ).AddToBackStack( "Overlay" ).Commit();
                }
            };

            var btnStorting = view.FindViewById<ImageButton>( Resource.Id.btnStorting );
            btnStorting.Click += ( a, b ) => 
            {
                if ( childProfileId != -1 )
                {
                    Popup.Instance.DisposeAll();

                    DepositFragment depositFragment = new DepositFragment( childProfileId );
                    var overlayFragment = new OverlayFragment( depositFragment, (int)Resources.GetDimension( Resource.Dimension.popup_width ), (int)Resources.GetDimension( Resource.Dimension.zakgeld_periodiek_height ) );
                    // The deposit overlay uses the same size as the periodic form and receives the
                    // selected child's id.
                    FragmentManager.BeginTransaction().Replace( Resource.Id.middleLayout, overlayFragment ).AddToBackStack( "Overlay" ).Commit();
                }
            };

            // OnCreateView subscribes on every call and only RemoveListeners unsubscribes. Without
            // that call the handlers stay attached to the BusinessLogic singleton and keep
            // updating this fragment's old views.
            BusinessLogic.Instance.TransactieChangedEvent += updateMoneyAfterTransaction; 
            BusinessLogic.Instance.ZakgeldPeriodiekChangedEvent += updatePeriodiekButton;
            return view;
        }

        public void RemoveListeners()
        {
            BusinessLogic.Instance.TransactieChangedEvent -= updateMoneyAfterTransaction; 
            BusinessLogic.Instance.ZakgeldPeriodiekChangedEvent -= updatePeriodiekButton;
        }

        private void SetCorrectPeriodicDepositImage( int childId )
        {
            bool isPeriodic = false;

            // A negative id means no child, so the indicator stays hidden without querying
            // BusinessLogic.
            if ( childId >= 0 )
            {
                // The indicator shows whenever a ZakgeldPeriodiek record exists for the child; the
                // record's contents are not examined.
                ZakgeldPeriodiek zp = BusinessLogic.Instance.GetZakgeldPeriodiek( childId );
                if ( zp != null )
                {
                    isPeriodic = true;
                }
            }

            var imgActivePeriodicVisible = view.FindViewById<ImageView>( Resource.Id.imgActivePeriodiekButton );
            if ( isPeriodic )
            {
                imgActivePeriodicVisible.Visibility = ViewStates.Visible;
            }
            else
            {
                // Invisible rather than Gone keeps the indicator's space in the layout.
                imgActivePeriodicVisible.Visibility = ViewStates.Invisible;
            }
        }

        public void DisplayTutorial()
        {
            List<Profiel> childrenProfiles = BusinessLogic.Instance.GetProfielenKind();

            // popup to help parents when no children exist yet
            if ( childrenProfiles.Count == 0 )
            {
                // The help popup is anchored to the savings header but centered on screen, and
                // appears only while no child profile exists.
                Popup.Instance.Display( Activity, view.FindViewById( Resource.Id.savingsFrom ), Popup.PopupPosition.CenterInScreen, Resource.String.tut_start_boodschap, true );
            }
            childrenProfiles = null;
            GC.Collect();
        }

        protected void OnProfileListClick( object sender, AdapterView.ItemClickEventArgs e )
        {
            // get profile from the ProfileListAdapter
            selectedProfile = (Profiel)profileAdapter.GetItem( e.Position );

            profileAdapter.SelectedPosition = e.Position;

            // play beep
            ((LoginActivity)Activity).PlayKeyBeepSound();

            // set figures in upper-left box
            savingsFrom.Text = string.Format( "{0} {1}:", Resources.GetString( Resource.String.parentoverview_savingsfrom ), selectedProfile.naam );
            // The balance is formatted with two decimals and group separators, so 1234.5 gives
            // 1,234.50 in an English culture, and is then placed in the money_with_euro string.
            money.Text = string.Format( Resources.GetString( Resource.String.money_with_euro ), selectedProfile.spaarpotTotaleWaarde.ToString( "#,##0.00" ) );
            vaultCode.Text = string.Format( "{0} {1}", Resources.GetString( Resource.String.parentoverview_vaultcode ), selectedProfile.pin );

            // remember profile
            childProfileId = selectedProfile.Id;
            // The information lists switch to this child's savings, and the periodic indicator is
            // recomputed for it.
            _childInformationLists.SelectSavings( childProfileId );
            var btnPeriodiek = View.FindViewById<ImageButton>(Resource.Id.btnPeriodiek);
            SetCorrectPeriodicDepositImage( childProfileId );

            // The profile id is turned back into a list position so the list selection follows the
            // clicked row.
            SetSelectedProfileId( childProfileId );

            View.Invalidate();
        }

        public Loader OnCreateLoader( int id, Bundle args )
        {
            if ( id == PROFILE_LOADER )
            {
                // create a loader to get the profiles
                var profilesLoader = new ProfilesLoader( Activity );
                // ForceLoad starts a load as soon as the loader is created.
                profilesLoader.ForceLoad();

                return profilesLoader;
            }

            // Any other id gets no loader.
            return null;
        }

        public void OnLoaderReset( Loader loader )
        {
            if ( loader is ProfilesLoader )
            {
                // When the loader's data is reset the list is emptied.
                profileAdapter.SetData( null );
            }
        }

        public void OnLoadFinished( Loader loader, Java.Lang.Object data )
        {
            if ( loader is ProfilesLoader )
            {
                if ( data is Android.Runtime.JavaList<Jeugdsparen_Common.Profiel> )
                {
                    // set profile to only the children
                    Android.Runtime.JavaList<Jeugdsparen_Common.Profiel> jvList = (Android.Runtime.JavaList<Jeugdsparen_Common.Profiel>)data;
                    List<Profiel> jvChildList = new List<Profiel>();
                    foreach ( Profiel p in jvList )
                    {
                        if ( !p.ouder )
                        {
                            jvChildList.Add( p );
                        }
                    }

                    // show the view only if data is present
                    if ( jvChildList.Count >= 1 )
                    {
                        // With at least one child the view is shown and the first child in loader
                        // order becomes the selected one. With none the whole view is hidden but
                        // keeps its space.
                        view.Visibility = ViewStates.Visible;
                        firstProfile = jvChildList.First();
                        setFirstProfile (firstProfile);
                    }
                    else
                    {
                        view.Visibility = ViewStates.Invisible;
                    }
                    //set profiles
                    profileAdapter.SetData( jvChildList );
                }
                else
                {
                    // Data of any other type clears the list.
                    profileAdapter.SetData( null );
                }
            }
        }

        public void SetSelectedProfileId( int profileId )
        {
            // get the position of the profile in the adapter to display it as selected
            int position = profileAdapter.GetItemPosition( profileId );

            // Only a position of 0 or more moves the selection.
            if ( position > -1 )
            {
                childList.SetSelection( position );
            }
        }

        private void setFirstProfile( Profiel firstProfile )
        {
            // Mirrors OnProfileListClick for the first child: it stores the id, fills the header,
            // points the information lists at the child's savings and refreshes the periodic
            // indicator.
            childProfileId = firstProfile.Id;
            //sets selected item
            childList.Selected = true;
            childList.SetSelection( childProfileId );

            if ( firstProfile != null )
            {
                savingsFrom.Text = string.Format( "{0} {1}:", Resources.GetString( Resource.String.parentoverview_savingsfrom ), firstProfile.naam );
                money.Text = string.Format( Resources.GetString( Resource.String.money_with_euro ), firstProfile.spaarpotTotaleWaarde.ToString( "#,##0.00" ) );
                vaultCode.Text = string.Format( "{0} {1}", Resources.GetString( Resource.String.parentoverview_vaultcode ), firstProfile.pin );
            }
            else
            {
                savingsFrom.Text = Resources.GetString( Resource.String.parentoverview_savingsfrom );
                money.Text = Resources.GetString( Resource.String.izi_0 );
                vaultCode.Text = Resources.GetString( Resource.String.parentoverview_vaultcode );
            }

            // The information lists show the same child as the header.
            _childInformationLists.SelectSavings( childProfileId );

            var btnPeriodiek = View.FindViewById<ImageButton>(Resource.Id.btnPeriodiek);
            SetCorrectPeriodicDepositImage( childProfileId );

            // The list takes focus and row 0 is selected, matching the first child chosen by
            // OnLoadFinished.
            childList.RequestFocusFromTouch();
            childList.SetSelection( 0 );
        }

        private void updateMoneyAfterTransaction( Type objectType, DatabaseAction action )
        {
            // Runs on every TransactieChangedEvent; the balance is read again from BusinessLogic
            // for the currently selected child rather than taken from the event.
            Profiel profile = BusinessLogic.Instance.GetProfiel( childProfileId );
            money.Text = string.Format( Resources.GetString( Resource.String.money_with_euro ), profile.spaarpotTotaleWaarde.ToString( "#,##0.00" ) );
            // After the text changes the balance is animated, the sound loaded in OnCreateView
            // plays, and the information lists switch to the transaction list.
            Global.MoneyAnimation( Activity, money );
            soundhelper.PlaySound (SoundIDS.WisselId);
            _childInformationLists.SelectTransactions( childProfileId );
        }

        private void updatePeriodiekButton( Type objectType, DatabaseAction action )
        {
            // The subscription can outlive the view, so nothing is touched when View is null.
            if ( View != null )
            {
                ImageButton periodiekButton = View.FindViewById<ImageButton>(Resource.Id.btnPeriodiek);
                SetCorrectPeriodicDepositImage (childProfileId);
            }
        }
    }
}
