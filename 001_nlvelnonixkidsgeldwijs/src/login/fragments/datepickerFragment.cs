/*
 * Declares NewDateEvent, a handler signature that receives the sender and a chosen DateTime.
 */
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Widget;
using Android.Views;
using System;

namespace nl.velnonix.kidsgeldwijs.login.fragments
{
    public delegate void NewDateEvent(object source, DateTime time);

}
