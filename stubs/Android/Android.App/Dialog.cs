// Stand-in for Android.App's dialogs: a dialog is a window of its own on the device's screen;
// the date picker dialog holds a year, month and day field and its OK (button1) and Cancel
// (button2) buttons, which the device's "type" and "tap" commands reach.
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        private StandIn.Window _window;
        private View _content;

        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        internal StandIn.Window ShownIn => _window;

        public event EventHandler DismissEvent;

        public void SetContentView(View view)
        {
            _content = view;
        }

        public void Show()
        {
            if (_window != null)
            {
                return;
            }
            _content ??= OnCreateContent();
            var lp = new WindowManagerLayoutParams { Width = ViewGroup.LayoutParams.WrapContent, Height = ViewGroup.LayoutParams.WrapContent, Gravity = GravityFlags.Center };
            _window = new StandIn.Window(_content, lp, Context, "dialog");
            StandIn.Device.Current.AddWindow(_window);
            StandIn.Device.Current.Track(this, true);
        }

        protected virtual View OnCreateContent()
        {
            return new FrameLayout(Context);
        }

        public void Dismiss()
        {
            if (_window == null)
            {
                return;
            }
            StandIn.Device.Current.RemoveWindow(_window);
            StandIn.Device.Current.Track(this, false);
            _window = null;
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Cancel()
        {
            // Android's Cancel also raises the cancel event, OnCancelListener, before it
            // dismisses. This stub only dismisses, so only DismissEvent fires.
            Dismiss();
        }
    }

    public class DatePickerDialog : Dialog
    {
        private readonly EventHandler<DateSetEventArgs> _callBack;
        private readonly DatePicker _picker;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            _callBack = callBack;
            _picker = new DatePicker(context);
            _picker.UpdateDate(year, monthOfYear, dayOfMonth);
        }

        public DatePicker DatePicker => _picker;

        protected override View OnCreateContent()
        {
            var content = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            content.AddView(_picker);
            var buttons = new LinearLayout(Context);
            var ok = new Button(Context) { Id = Android.Resource.Id.Button1, Text = "OK" };
            var cancel = new Button(Context) { Id = Android.Resource.Id.Button2, Text = "Annuleren" };
            ok.Click += (s, e) =>
            {
                // The typed fields are read when OK is pressed, as the picker's spinners would be.
                _picker.Commit();
                Dismiss();
                _callBack?.Invoke(this, new DateSetEventArgs(_picker, _picker.Year, _picker.Month, _picker.DayOfMonth));
            };
            cancel.Click += (s, e) => Cancel();
            buttons.AddView(cancel);
            buttons.AddView(ok);
            content.AddView(buttons);
            return content;
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DatePicker view, int year, int monthOfYear, int dayOfMonth)
            {
                View = view;
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public DatePicker View { get; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }

    /// <summary>A fragment that shows its dialog while it is started and is removed when the dialog goes.</summary>
    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new Dialog(Activity);
        }

        public void Show(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public void Dismiss()
        {
            Dialog?.Dismiss();
        }

        public override void OnStart()
        {
            if (Dialog == null)
            {
                // Android hands the fragment's saved state to OnCreateDialog. This stub always
                // passes null.
                Dialog = OnCreateDialog(null);
                Dialog.DismissEvent += (s, e) =>
                {
                    if (IsAdded)
                    {
                        FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
                    }
                };
            }
            Dialog.Show();
        }

        public override void OnDestroyView()
        {
            Dialog d = Dialog;
            Dialog = null;
            d?.Dismiss();
        }
    }
}

namespace Android.Widget
{
    /// <summary>Year, month and day as three fields (month 1-12 as shown; Month is 0-11 as on Android).</summary>
    public class DatePicker : LinearLayout
    {
        private readonly EditText _year;
        private readonly EditText _month;
        private readonly EditText _day;

        public DatePicker(Context context) : base(context)
        {
            _day = new EditText(context) { Id = Android.Resource.Id.Day };
            _month = new EditText(context) { Id = Android.Resource.Id.Month };
            _year = new EditText(context) { Id = Android.Resource.Id.Year };
            AddView(_day);
            AddView(_month);
            AddView(_year);
        }

        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }
        public DateTime DateTime => new DateTime(Year, Month + 1, DayOfMonth);

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
            _year.Text = year.ToString();
            _month.Text = (month + 1).ToString();
            _day.Text = dayOfMonth.ToString();
        }

        /// <summary>Takes the typed fields, kept within the calendar as the picker's wheels would keep them.</summary>
        internal void Commit()
        {
            int year = Clamp(_year.Text, 1900, 2100, Year);
            int month = Clamp(_month.Text, 1, 12, Month + 1);
            int day = Clamp(_day.Text, 1, DateTime.DaysInMonth(year, month), DayOfMonth);
            UpdateDate(year, month - 1, day);
        }

        private static int Clamp(string text, int min, int max, int fallback)
        {
            return int.TryParse(text, out int value) ? Math.Max(min, Math.Min(max, value)) : fallback;
        }
    }
}
