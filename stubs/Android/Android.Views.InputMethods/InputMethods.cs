// Stand-in for Android.Views.InputMethods: the soft keyboard does nothing; it accepts text while
// a text field has the focus.
using System;
using Android.Content;
using Android.Widget;

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        Unspecified = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2
    }

    public class InputMethodManager : Java.Lang.Object
    {
        private readonly Android.App.Activity _activity;

        internal InputMethodManager(Android.App.Activity activity)
        {
            _activity = activity;
        }

        public bool IsAcceptingText => _activity.Window.DecorView.Window?.Focused is EditText;

        /// <summary>
        /// Always returns false and hides nothing, while Android hides a keyboard that is showing
        /// and then returns true.
        /// </summary>
        public bool HideSoftInputFromWindow(Java.Lang.Object windowToken, HideSoftInputFlags flags)
        {
            return false;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
        }
    }
}

namespace Android.Views
{
    public class KeyEvent : Java.Lang.Object
    {
    }
}
