/*
 * Java-object wrapper around one public title string, set by the constructor and writable
 * afterwards.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace nl.velnonix.kidsgeldwijs.chores.adapters
{
	class ChoreHeader : Java.Lang.Object
	{
		public String title;
		public ChoreHeader (String title) 
		{
			this.title = title;
		}
	}
}
