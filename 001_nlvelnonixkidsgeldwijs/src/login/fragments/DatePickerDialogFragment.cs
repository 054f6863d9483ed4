using System;
using Android.App;
using Android.OS;

namespace nl.velnonix.kidsgeldwijs.login.fragments
{
    /// <summary>
    /// A date picker dialog set to date; EventDateSet tells the date that was picked.
    /// </summary>
    public class DatePickerDialogFragment : DialogFragment
    {
        public event NewDateEvent EventDateSet;

        public bool isShown { get; set; }

        public DateTime date { get; set; }

        public DatePickerDialogFragment(DateTime date)
        {
            this.date = date;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The dialog counts months from 0.
            return new DatePickerDialog(Activity, OnDateSet, date.Year, date.Month - 1, date.Day);
        }

        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            if (EventDateSet != null)
            {
                EventDateSet(this, e.Date);
            }
        }
    }
}
