/*
 * Lists every image in the device's external MediaStore as a grid and returns the tapped one as a
 * content URI. OnCreateView reads the image ids and orientations in one cursor pass and keeps them
 * in an array whose order matches the adapter positions. When the query returns no rows, it shows
 * a no-images message instead of the grid. A tap builds the URI from the stored id, passes it to
 * the callback and pops this fragment.
 */
using System;
using Android.App;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using nl.velnonix.kidsgeldwijs.main.interfaces;
using nl.velnonix.kidsgeldwijs.main.helpers;
using Color = Android.Graphics.Color;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{
    /// <summary>
    /// This fragment lets the user pick a picture from the user's image gallery
    /// </summary>
    public class ImageGalleryFragment : Fragment
	{
        private ImagePickerCallback imagePickerCallback;
        private Global.ImageType imageType;

		private GridView gridView;
        private GalleryImageInfo[] imageIds;

        public ImageGalleryFragment(ImagePickerCallback imagePickerCallback, Global.ImageType imageType)
        {
            this.imagePickerCallback = imagePickerCallback;
            this.imageType = imageType;
        }

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}
		
		
		public override View OnCreateView (LayoutInflater inflater, ViewGroup grp, Bundle bundle)
		{
			base.OnCreateView (inflater, grp, bundle);
            View view = inflater.Inflate (Resource.Layout.ImageGallery, grp, false);
			
			//Render correct font in this view
			FontManager.SetFont((ViewGroup)view);

			// Columns are read by index below, so GetInt(0) is the id and GetInt(1) the
			// orientation, following this order.
			string[] projection = { "_id", "orientation" };

            ICursor cursor = Activity.ContentResolver.Query(MediaStore.Images.Media.ExternalContentUri, projection, null, null, null);
            List<GalleryImageInfo> imageIdsList = new List<GalleryImageInfo>();
            // MoveToFirst is false for an empty result, which skips the loop and leaves the list
            // empty.
            if (cursor.MoveToFirst())
            {
                do
                {
                    int imageId = cursor.GetInt(0);
                    int orientation = cursor.GetInt(1);
                    GalleryImageInfo galleryImageInfo = new GalleryImageInfo(imageId, orientation);
                    imageIdsList.Add(galleryImageInfo);
                } while (cursor.MoveToNext());
            }
            cursor.Close();

            GalleryImageInfo[] imageIds = imageIdsList.ToArray();
            this.imageIds = imageIds;

            // With no images, the grid gets no adapter or click handler, so gridView stays null.
            if (imageIdsList.Count == 0)
            {
                var emptyText = view.FindViewById<TextView>(Resource.Id.textNoImagesFound);
                emptyText.Visibility = ViewStates.Visible;
            }
            else
            {
                gridView = view.FindViewById<GridView>(Resource.Id.gridviewImages);
                // Each array entry carries its id and orientation, in the same position the grid
                // will report on a tap.
                gridView.Adapter = new ImageAdapter(Activity, imageIds, "images");
                gridView.ItemClick += (sender, args) => { gridViewItemCLick(sender, args); };
            }

		    return view;
		}

		private void gridViewItemCLick(object sender, AdapterView.ItemClickEventArgs e)
		{
            if (gridView != null)
            {
                gridView = null;
                System.GC.Collect();
            }

            // The id is appended as a path segment to the external images URI, so for id 42 the
            // last segment is 42. The second argument is true here, unlike the default-image
            // picker.
            imagePickerCallback.OnImageReturned(Android.Net.Uri.WithAppendedPath(MediaStore.Images.Media.ExternalContentUri, string.Empty + imageIds[e.Position].Id).ToString(), true);
            FragmentManager.PopBackStack();
        }

	    public override void OnDestroy()
        {
            gridView = null;
			base.OnDestroy();
            System.GC.Collect();
		}
	}
}
