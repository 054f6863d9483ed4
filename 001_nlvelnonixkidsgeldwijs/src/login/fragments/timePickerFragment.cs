/*
 * Declares NewTime, a handler signature that receives the sender and a time carried as a DateTime.
 */
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Widget;
using Android.Views;
using System;

namespace nl.velnonix.kidsgeldwijs.login.fragments
{
    public delegate void NewTime(object source, DateTime time);

}
