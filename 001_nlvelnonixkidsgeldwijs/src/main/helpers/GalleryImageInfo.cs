/*
 * Read-only pair of an image id and orientation, set once in the constructor, derived from
 * Java.Lang.Object.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace nl.velnonix.kidsgeldwijs.main.helpers
{
	public class GalleryImageInfo : Java.Lang.Object
	{
		public GalleryImageInfo(int id, int orientation)
		{
			Id = id;
			Orientation = orientation;
		}

		public int Id { get; private set; }
		public int Orientation { get; private set; }
	}
}
