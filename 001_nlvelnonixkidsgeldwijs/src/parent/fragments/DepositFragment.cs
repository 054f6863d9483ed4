/*
 * Lets a parent add money to or take money from one child's savings total. OnCreateView builds the
 * form and wires the submit button. A click runs ProcessDeposit, which reads the euro and cent
 * fields and validates the amount and the message. It then stores an updated profile and a new
 * transaction through BusinessLogic and posts a system message describing the change. On success
 * the topmost back-stack entry is popped, closing the overlay this fragment sits in; every step
 * works on the child profile id fixed at construction.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Android.OS;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.login.activities;
using Jeugdsparen_Common;
using Android.Util;
using Android.Net;

namespace nl.velnonix.kidsgeldwijs.parent.fragments
{
    public class DepositFragment : Fragment
    {
        Drawable _originalBackground;
        /// <summary>
        /// -1 means no child; LoadAvatar then shows the placeholder image.
        /// </summary>
        int _childProfileId = -1;

        public DepositFragment(int childProfileId)
        {
            _childProfileId = childProfileId;
        }

        public override void OnCreate( Bundle savedInstanceState )
        {
            base.OnCreate( savedInstanceState );
        }

        public override View OnCreateView( LayoutInflater inflater, ViewGroup grp, Bundle bundle )
        {
            View view = inflater.Inflate( Resource.Layout.DepositFragment, grp, false );
            FontManager.SetFont( (ViewGroup)view );
    
            var submitButton = view.FindViewById<ImageButton>( Resource.Id.submit );
            var amountEditText = view.FindViewById<EditText>( Resource.Id.euros ); 

            // The euro field's default background is kept so ValdidateFields can put it back on
            // all three fields after a rejected-border highlight.
            _originalBackground = amountEditText.Background;

            submitButton.Click += ConfirmClick;

            LoadAvatar( view );
            // Analytics are optional because GA may be null; the host activity is expected to be a
            // LoginActivity.
            if ( ((LoginActivity)Activity).GA != null )
                ((LoginActivity)Activity).GA.Track_App_Page ( "Scherm - Ouder Overzicht" );

            return view;
        }

        void ConfirmClick (object sender, EventArgs e)
        {
            // Only a successful deposit closes the form; after a validation or format failure the
            // form stays open with its popup or log entry.
            if ( ProcessDeposit () )
            {
                Popup.Instance.DisposeAll ();
                int numBackStackEntries = FragmentManager.BackStackEntryCount;
                // Popping inclusively up to the id of the last entry removes just the topmost
                // entry, such as the "Overlay" entry ParentOverviewFragment adds when it opens
                // this form.
                int id = FragmentManager.GetBackStackEntryAt (numBackStackEntries - 1).Id;
                FragmentManager.PopBackStack(id, PopBackStackFlags.Inclusive);
            }
        }

        private bool ProcessDeposit()
        {
            var euroslabel = View.FindViewById<EditText>( Resource.Id.euros );
            var centslabel = View.FindViewById<EditText>( Resource.Id.cents );
            var messagetext = View.FindViewById<EditText>( Resource.Id.depositmessage );

            try
            {
                // reading controls
                var euros = euroslabel.Text;
                var cents = centslabel.Text;

                double amount = ConvertToAmount( euros, cents );
                string userMessage = messagetext.Text.Trim();

                if ( ValdidateFields ( amount, userMessage ) )
                {
                    BusinessLogic bl = BusinessLogic.Instance;
                    Profiel selectedProfile = bl.GetProfiel( _childProfileId );
                    Transactie newTransaction = bl.CreateNewTransactie ();
                    // Anything other than "bij", including the empty string returned when no radio
                    // button is checked, goes down the withdrawal path in the steps below.
                    newTransaction.bijaf = DetermineDepositType( );
                    newTransaction.waarde = Math.Abs(amount);
                    newTransaction.naam = "deposit";
                    newTransaction.bereiktOp = DateTime.Now;
                    newTransaction.profielId = _childProfileId;
                    // The stored value is the magnitude and bijaf gives the sign: a total of 10.00
                    // with a "bij" of 2.50 becomes 12.50, while an "af" of 2.50 gives 7.50.
                    selectedProfile.spaarpotTotaleWaarde = selectedProfile.spaarpotTotaleWaarde  + ( newTransaction.bijaf == "bij" ? 1 : -1 ) * newTransaction.waarde;

                    // The profile is stored before the transaction, so anything that reads the
                    // profile once the transaction is stored sees the new total.
                    bl.UpdateProfiel ( selectedProfile );
                    bl.UpdateTransactie ( newTransaction );
                    if (newTransaction.bijaf == "bij") {
                        var parentProfiles = BusinessLogic.Instance.GetProfielenOuder ();
                        Profiel parentProfile = parentProfiles [0];
                        var message = BusinessLogic.Instance.CreateBericht ();
                        // The add message gets the child's name, the amount with two decimals and
                        // group separators (1234.5 gives 1,234.50 in an English culture), and the
                        // parent's text; the first parent profile's photo is its picture. The
                        // remove message below leaves out the name.
                        message.bericht = string.Format (Resources.GetString (Resource.String.systemmessage_add_money), selectedProfile.naam, Math.Abs (amount).ToString ("#,##0.00"), userMessage);
                        message.profielId = selectedProfile.Id;
                        message.plaatje = parentProfile.foto;
                        message.verzondenDatum = DateTime.Now;
                        BusinessLogic.Instance.UpdateBericht (message, true);
                    } else {
                        var parentProfiles = BusinessLogic.Instance.GetProfielenOuder ();
                        Profiel parentProfile = parentProfiles [0];
                        var message = BusinessLogic.Instance.CreateBericht ();
                        message.bericht = string.Format (Resources.GetString (Resource.String.systemmessage_remove_money), Math.Abs (amount).ToString ("#,##0.00"), userMessage);
                        message.profielId = selectedProfile.Id;
                        message.plaatje = parentProfile.foto;
                        message.verzondenDatum = DateTime.Now;
                        BusinessLogic.Instance.UpdateBericht (message, true);
                    }
                    
                    if (((LoginActivity)Activity).GA != null)
                    {
                        if (newTransaction.bijaf == "bij")
                            ((LoginActivity)Activity).GA.Track_App_Event ("Ouder", "Bedrag bij", "Bedrag bij");
                        else
                            ((LoginActivity)Activity).GA.Track_App_Event ("Ouder", "Bedrag af", "Bedrag af");
                    }

                    return true;
                }
                return false;
            }
            catch ( FormatException fx )
            {
                // Only FormatException is caught; the error is logged and false keeps the form
                // open.
                Log.Error( "DepositFragment", fx.Message );
                return false;
            }
        }

        private bool ValdidateFields( double amount, string enteredMessage )
        {
            // Earlier popups are removed and the field borders reset first, so each submit shows
            // only the result of this check.
            Popup.Instance.DisposeAll ();
            Popup.Instance.isVisible = false;

            var amountEditText = View.FindViewById<EditText>( Resource.Id.euros ); 
            var centsEditText = View.FindViewById<EditText>( Resource.Id.cents );
            var messageEditText = View.FindViewById<EditText>( Resource.Id.depositmessage );

            // reset borders
            amountEditText.SetBackgroundDrawable( _originalBackground );
            centsEditText.SetBackgroundDrawable( _originalBackground );
            messageEditText.SetBackgroundDrawable( _originalBackground );

            // Checks run in order and stop at the first failure, so a zero amount is reported even
            // when the message is also empty.
            if ( amount <= 0 )
            {
                amountEditText.SetBackgroundDrawable( Resources.GetDrawable( Resource.Drawable.field_border_rejected ) );
                centsEditText.SetBackgroundDrawable( Resources.GetDrawable( Resource.Drawable.field_border_rejected ) );
                Popup.Instance.Display( Activity, centsEditText, Popup.PopupPosition.TopRight, Resource.String.amount_is_not_positive, true );
                return false;
            }
            if ( string.IsNullOrWhiteSpace ( enteredMessage ) )
            {
                messageEditText.SetBackgroundDrawable( Resources.GetDrawable( Resource.Drawable.field_border_rejected ) );
                Popup.Instance.Display( Activity, messageEditText, Popup.PopupPosition.TopRight, Resource.String.addmoney_message, true );    
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps the checked radio button to the bijaf code: "bij" for adding, "af" for removing,
        /// and the empty string when neither is checked.
        /// </summary>
        private string DetermineDepositType()
        {
            var radioGroup = View.FindViewById<RadioGroup>( Resource.Id.depositradiogroup );
            var radioButtonId = radioGroup.CheckedRadioButtonId;

            switch ( radioButtonId )
            {
                case Resource.Id.depositbij:
                    return "bij";
                case Resource.Id.depositaf:
                    return "af";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Cents are divided by 100 and added to the euros, and empty fields count as zero. So "12"
        /// and "5" give 12.05, "12" and "50" give 12.50, and "150" cents adds 1.50. Two empty
        /// fields give 0, which ValdidateFields rejects; parsing follows the current culture.
        /// </summary>
        private double ConvertToAmount( string euros, string cents )
        {
            double amount = 0d;

            string euroAmount = string.IsNullOrEmpty( euros ) ? "0" : euros;
            string centAmount = string.IsNullOrEmpty( cents ) ? "0" : cents;

            double amountEuros = Convert.ToDouble( euroAmount );
            double amountCents = Convert.ToDouble( centAmount );
            amount = amountEuros + ( amountCents / 100d );

            return amount;
        }

        private void LoadAvatar( View view )
        {
            // Load profile image
            Profiel myProfile = BusinessLogic.Instance.GetProfiel( _childProfileId );
            ImageView avatarCircle = view.FindViewById<ImageView>( Resource.Id.avatarCircle );
            // Without a selected child or a stored photo the placeholder image is shown; otherwise
            // the image path is the photo value with "_border_normal.png" appended.
            if( _childProfileId == -1 || myProfile.foto == null )
            {
                avatarCircle.SetImageResource( Resource.Drawable.overview_no_child_selected );
            }
            else
            {
                avatarCircle.SetImageURI( Android.Net.Uri.Parse( myProfile.foto + "_border_normal.png" ) );
            }
        }
    }
}
