/*
 * Lets a parent set, change or remove the weekly pocket money schedule (ZakgeldPeriodiek) of one
 * child profile. The constructor fetches that schedule through BusinessLogic or creates one, and
 * marks the latter case in isNewSchedule. OnCreateView wires the confirm button, keyboard hiding,
 * the weekday spinner and the avatar, then fills the fields from the schedule. The spinner writes
 * the weekday straight into the schedule object. ConfirmClick parses the euro and cent fields,
 * rejects amounts of 0 or less, saves the schedule, and for a new schedule also stores a start
 * message and a "start" transaction. DeleteClick deletes the schedule and stores a "stop"
 * transaction, and both paths end by popping the top back stack entry.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.login.activities;
using nl.velnonix.kidsgeldwijs.main.fragments;
using nl.velnonix.kidsgeldwijs.main.helpers;

namespace nl.velnonix.kidsgeldwijs.parent.fragments
{
    public class PeriodicDepositFragment : Fragment
    {
        /// <summary>
        /// Profile whose schedule is edited; LoadAvatar treats -1 as having no picture.
        /// </summary>
        private int _childProfileId;
        /// <summary>
        /// True only when the constructor had to create the schedule; ConfirmClick then also writes
        /// the start message and the start transaction.
        /// </summary>
        private bool isNewSchedule;
        private Jeugdsparen_Common.ZakgeldPeriodiek _pocketMoneySchedule;
        /// <summary>
        /// Normal background of the cent field, captured in OnCreateView and put back on both
        /// amount fields by ValidateField before each check.
        /// </summary>
        private Drawable _originalBackground;

        public PeriodicDepositFragment(int childProfileId)
        {
            _childProfileId = childProfileId;
            // Only a non-negative profile id loads or creates a schedule; otherwise
            // _pocketMoneySchedule stays null.
            if (_childProfileId >= 0)
            {
                //De zakgeld periodiek ophalen of aanmaken als er niet bestaat
                _pocketMoneySchedule = Jeugdsparen_Common.BusinessLogic.Instance.GetZakgeldPeriodiek(childProfileId);
                if (_pocketMoneySchedule == null)
                {
                    _pocketMoneySchedule = Jeugdsparen_Common.BusinessLogic.Instance.CreateZakgeldPeriodiek(_childProfileId);
                    isNewSchedule = true;
                }
            }
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
        {
            //Inflate the layout
            var view = inflater.Inflate(Resource.Layout.repeat_deposit_fragment, grp, false);
            FontManager.SetFont((ViewGroup)view);

            var confirmButton = view.FindViewById<ImageButton>(Resource.Id.btn_ConfirmRepeatDeposit);
            confirmButton.Click += ConfirmClick;

            var value_cents = view.FindViewById<EditText>(Resource.Id.et_value_cents);
            // Only the cent field gets the keyboard handler, so sender in hideKeyboard is always
            // that field.
            value_cents.EditorAction += hideKeyboard;
            _originalBackground = value_cents.Background;
            // InitializeSpinners runs before UpdateValues so the weekday spinner already has its
            // items when UpdateValues selects one.
            InitializeSpinners(view);
            LoadAvatar(view);
            UpdateValues(view);

            return view;
        }
        
        private void InitializeSpinners(View view)
        {
            var WeekdaySpinner = view.FindViewById<Spinner>(Resource.Id.spinner_schedule_weekday);
            // The selected index in the WeekDays array is stored as weekdag unchanged, and
            // UpdateValues selects that same index again.
            AttachAdapterToSpinner(WeekdaySpinner, Resource.Array.WeekDays, WeekdaySelected);
        }

        private void AttachAdapterToSpinner(AdapterView<ISpinnerAdapter> spinner,
                                             int arrayResourceId,
                                             EventHandler<AdapterView.ItemSelectedEventArgs> callback)
        {
            ArrayAdapter adapter = ArrayAdapter.CreateFromResource(
                Activity,
                arrayResourceId,
                Android.Resource.Layout.SimpleSpinnerItem);

            // The closed spinner uses the platform's simple item layout, and the opened list uses
            // the drop-down item layout.
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spinner.Adapter = adapter;

            spinner.ItemSelected += callback;
        }

        //Callback to close keyboard when 'next' or 'done' is pressed
        void hideKeyboard(object sender, TextView.EditorActionEventArgs e)
        {
            //If the next or done button is pressed
            if (e.ActionId == ImeAction.Next || e.ActionId == ImeAction.Done)
            {
                // The cast holds because this handler is attached only to the cent EditText.
                var cents = (EditText)sender;
                var service = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                service.HideSoftInputFromWindow(cents.WindowToken, 0);
            }
        }

        private void UpdateValues(View view)
        {
            var WeekdaySpinner = view.FindViewById<Spinner>(Resource.Id.spinner_schedule_weekday);
            var WeekAmountEuro = view.FindViewById<EditText>(Resource.Id.et_value_euro);
            var WeekAmountCent = view.FindViewById<EditText>(Resource.Id.et_value_cents);
            var delete = view.FindViewById<ImageButton>(Resource.Id.btn_DeleteButton);
            var transationViewImage = view.FindViewById<View>(Resource.Id.view_transaction);
            // A schedule with Id >= 0 shows its stored weekday and amount and the transaction
            // view; otherwise the fields start empty on the first weekday.
            if (_pocketMoneySchedule.Id >= 0)
            {
                WeekdaySpinner.SetSelection(_pocketMoneySchedule.weekdag);
                // Splits waarde for the two fields: 12.5 gives 12 and round(0.5 × 100) = 50, shown
                // as "12" and "50"; 3.07 gives 3 and a product just off 7, which Round turns into
                // 7, shown as "07" by the "00" format.
                var euros = (int)Math.Floor(_pocketMoneySchedule.waarde);
                var cents = (int)Math.Round((_pocketMoneySchedule.waarde - euros) * 100);
                WeekAmountEuro.Text = string.Empty + euros;
                WeekAmountCent.Text = cents.ToString("00");

                transationViewImage.Visibility = ViewStates.Visible;
                // Delete is wired only for an existing schedule; for a new one the button has no
                // handler.
                delete.Click += DeleteClick;
            }
            else
            {
                WeekdaySpinner.SetSelection(0);
                WeekAmountEuro.Text = string.Empty;
                WeekAmountCent.Text = string.Empty;
                transationViewImage.Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Callback to delete periodic deposit.
        /// </summary>
        /// <param name="sender">The organizer of the callback</param>
        /// <param name="e">The information of the callback</param>
        
        private void DeleteClick(object sender, EventArgs e)
        {
            //remove the periodic deposit from the database
            var logic = Jeugdsparen_Common.BusinessLogic.Instance;
            // Deletes first, then records the stop using the waarde still held in the in-memory
            // schedule.
            logic.DeleteZakgeldPeriodiek(_pocketMoneySchedule);

            //Create deposit and add to transactions
            var transaction = logic.CreateNewTransactie();
            // bijaf "stop" is what ParentTransactionsAdapter shows as a removed periodic deposit.
            transaction.bijaf = "stop";
            transaction.naam = "periodic_deposit";
            transaction.waarde = _pocketMoneySchedule.waarde;
            transaction.bereiktOp = DateTime.Now;
            transaction.profielId = _childProfileId;

            logic.UpdateTransactie(transaction);

            //Close overlay and show main page
            CloseOverlay();
        }

        private void WeekdaySelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Writes the index straight into the schedule object; ConfirmClick later saves that
            // object with UpdateZakgeldPeriodiek.
            _pocketMoneySchedule.weekdag = e.Position;
        }

        /// <summary>
        /// Callback to update periodic deposit to database.
        /// </summary>
        /// <param name="sender">The organizer of the sent callback</param>
        /// <param name="e">The information of the sent callback</param>
        private void ConfirmClick(object sender, EventArgs e)
        {
            //Turn input into a number
            var euros = View.FindViewById<EditText>(Resource.Id.et_value_euro);
            var cents = View.FindViewById<EditText>(Resource.Id.et_value_cents);
            // Empty fields count as 0, so submitting with both fields blank gives 0 and fails
            // validation.
            var value = this.ConvertToAmount(euros.Text, cents.Text);

            //If the value is 0 or less the, do not submit
            if (!ValidateField(value))
            {
                return;
            }

            // waarde changes only after validation passes, so a rejected entry leaves the
            // schedule's amount as it was.
            _pocketMoneySchedule.waarde = value;
            Jeugdsparen_Common.BusinessLogic.Instance.UpdateZakgeldPeriodiek(_pocketMoneySchedule);
            if (isNewSchedule)
            {
                var parentList = Jeugdsparen_Common.BusinessLogic.Instance.GetProfielenOuder();
                // The first parent profile's foto becomes the message picture, so at least one
                // parent profile must exist here.
                var parentProfile = parentList[0];

                //Add the message to the database
                var message = Jeugdsparen_Common.BusinessLogic.Instance.CreateBericht();
                // The start message inserts the new amount formatted as "#,##0.00", e.g. 7.5 as
                // 7.50.
                message.bericht = string.Format(Resources.GetString(Resource.String.PeriodicDepositStartMessageSingular), _pocketMoneySchedule.waarde.ToString("#,##0.00"));
                message.profielId = _pocketMoneySchedule.profielId;
                message.verzondenDatum = DateTime.Now;
                message.plaatje = parentProfile.foto;
                Jeugdsparen_Common.BusinessLogic.Instance.UpdateBericht(message, true);

                //Create deposit and add to transactions
                var transaction = Jeugdsparen_Common.BusinessLogic.Instance.CreateNewTransactie();
                // bijaf "start" is what ParentTransactionsAdapter shows as an added periodic
                // deposit.
                transaction.bijaf = "start";
                transaction.naam = "periodic_deposit";
                transaction.waarde = _pocketMoneySchedule.waarde;
                transaction.bereiktOp = DateTime.Now;
                transaction.profielId = _childProfileId;

                Jeugdsparen_Common.BusinessLogic.Instance.UpdateTransactie(transaction);
                
                // The host activity is cast to LoginActivity, so this fragment expects to run
                // inside it; the analytics event is sent only when its GA is set.
                if (((LoginActivity)this.Activity).GA != null)
                {
                    ((LoginActivity)this.Activity).GA.Track_App_Event("Ouder", "Zakgeld ingesteld", "Zakgeld ingesteld");
                }
            }
            // New and edited schedules both close the overlay after saving; a failed validation
            // returned earlier and leaves it open.
            CloseOverlay();
        }

        private bool ValidateField(double waarde)
        {
            // Earlier popups are cleared on every check so only the latest error stays visible.
            Popup.Instance.DisposeAll();
            Popup.Instance.isVisible = false;
            var euros = View.FindViewById<EditText>(Resource.Id.et_value_euro);
            var cents = View.FindViewById<EditText>(Resource.Id.et_value_cents);
            // Both backgrounds are reset before the test, so fixing the value also clears the red
            // error state.
            euros.SetBackgroundDrawable(_originalBackground);
            cents.SetBackgroundDrawable(_originalBackground);

            // Zero is rejected as well as negatives.
            if (waarde <= 0)
            {
                euros.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.rectangle_input_errorstate));
                cents.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.rectangle_input_errorstate));

                // The error popup is anchored at the bottom left of the cent field.
                Popup.Instance.Display(Activity, 
                                       cents,
                                       Popup.PopupPosition.BottomLeft, 
                                       Resource.String.periodicdepositerror, 
                                       true);
                return false;
            }
            return true;
        }

        private void CloseOverlay()
        {
            Popup.Instance.DisposeAll();
            // Takes the top back stack entry and pops it inclusively, which also removes any
            // entries above it; at least one entry must exist.
            int count = this.FragmentManager.BackStackEntryCount;
            int id = this.FragmentManager.GetBackStackEntryAt(count - 1).Id;
            this.FragmentManager.PopBackStack(id, PopBackStackFlags.Inclusive);
        }

        private double ConvertToAmount(string euros, string cents)
        {
            //To avoid input of an empty string we replace any empty string with '0', in case of _euros_ this is required in order to convert it to an integer.

            var euro = string.IsNullOrEmpty(euros) ? "0" : euros;
            var cent = string.IsNullOrEmpty(cents) ? "0" : cents;

            // Convert.ToInt16 limits euros to −32768..32767 and throws FormatException for
            // non-numeric text and OverflowException beyond that range.
            var _euros = System.Convert.ToInt16(euro);
            var _cents = System.Convert.ToDouble(cent) / 100;

            return _euros + _cents;
        }

        private void LoadAvatar(View view)
        {
            var text = view.FindViewById<TextView>(Resource.Id.tv_OverlayAvatarName);
            var profile = Jeugdsparen_Common.BusinessLogic.Instance.GetProfiel(_childProfileId);

            var imageView = view.FindViewById<ImageView>(Resource.Id.iv_OverlayAvatar);

            // Profile -1 or a profile without foto gets the default avatar; otherwise the picture
            // URI is foto plus "_border_normal.png".
            if (_childProfileId == -1 || profile.foto == null)
            {
                imageView.SetImageResource(Resource.Drawable.avatar_customize_geen);
            }
            else
            {
                imageView.SetImageURI(Android.Net.Uri.Parse(profile.foto + "_border_normal.png"));
            }

            // The label's layout text is the format string, with {0} replaced by the profile naam;
            // this runs once per freshly inflated view.
            text.Text = string.Format(text.Text, profile.naam);
        }
    }
}
