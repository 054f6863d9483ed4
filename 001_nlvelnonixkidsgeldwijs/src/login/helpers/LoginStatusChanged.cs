/*
 * Declares the LoginStatusChanged delegate, whose handlers receive the new logged-in status as one
 * bool and return nothing.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using nl.velnonix.kidsgeldwijs.login.activities;
using nl.velnonix.kidsgeldwijs.login.interfaces;
using Jeugdsparen_Common;

namespace nl.velnonix.kidsgeldwijs.login.helpers
{
    public delegate void LoginStatusChanged(bool newIsLoggedInStatus);
}
