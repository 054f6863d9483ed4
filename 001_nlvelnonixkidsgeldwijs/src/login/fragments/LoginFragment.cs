/*
 * Declares the ProfileChangedEvent delegate, so any method that takes one int profile id and
 * returns nothing can be attached as a handler to an event of this type.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.login.interfaces;
using nl.velnonix.kidsgeldwijs.main.fragments;
using Android.Content;
using nl.velnonix.kidsgeldwijs.main.interfaces;
namespace nl.velnonix.kidsgeldwijs.login.fragments
{
    public delegate void ProfileChangedEvent(int profileId);

}
