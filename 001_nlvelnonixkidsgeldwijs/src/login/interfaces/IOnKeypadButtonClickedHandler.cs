/*
 * Defines two handlers: keypad clicks in the standard sender and EventArgs form, and safe-button
 * clicks that carry the sending Fragment and an int.
 */
using System;
using Android.App;

namespace nl.velnonix.kidsgeldwijs.login.interfaces
{
    public interface IOnKeypadButtonClickedHandler
    {
        void OnKeypadButtonClicked(object sender, EventArgs e);

        void OnSafeButtonClicked(Fragment sender, int number);
    }
}
