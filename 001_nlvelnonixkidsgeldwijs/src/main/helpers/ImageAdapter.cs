using System;
using Android.Content;
using Android.Widget;
using Android.Database;
using Android.Views;
using Android.Graphics;
using Android.Provider;
using Android.Graphics.Drawables;
using Android.App;
using System.Threading;

namespace nl.velnonix.kidsgeldwijs.main.helpers
{
	/// <summary>
	/// Adapter used to add images to a gridview
	/// </summary>
	public class ImageAdapter : BaseAdapter
	{
		/// <summary>
		/// Only one of imageIds and galleryImageInfo is set by each constructor, and Count prefers
		/// imageIds when both are present.
		/// </summary>
		private Context context;
        private int[] imageIds;
        private int[] categoryIds;
		private string imageType;
		private GalleryImageInfo[] galleryImageInfo;

		/// <summary>
		/// Initializes a new instance of the <see cref="nl.velnonix.kidsgeldwijs.main.helpers.ImageAdapter"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="imageIds">Image identifiers.</param>
		/// <param name="imageType">Image type</param>
        public ImageAdapter(Context context, int[] imageIds, string imageType) {
            this.context = context;
            this.imageIds = imageIds;
			this.imageType = imageType;
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="nl.velnonix.kidsgeldwijs.main.helpers.ImageAdapter"/> class.
		/// </summary>
		/// <param name="context">Context</param>
		/// <param name="galleryImageInfo">Gallery image info</param>
		/// <param name="imageType">Image type</param>
		public ImageAdapter(Context context, GalleryImageInfo[] galleryImageInfo, string imageType) {
			this.context = context;
			this.galleryImageInfo = galleryImageInfo;
			this.imageType = imageType;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="nl.velnonix.kidsgeldwijs.main.helpers.ImageAdapter"/> class.
		/// </summary>
		/// <param name="context">Context</param>
		/// <param name="imageIds">Image identifiers</param>
		/// <param name="imageType">Image type</param>
		/// <param name="categoryIds">Category identifiers</param>
		public ImageAdapter(Context context, int[] imageIds, string imageType, int[] categoryIds) {
			this.context = context;
			this.imageIds = imageIds;
			this.imageType = imageType;
			this.categoryIds = categoryIds;
		}

		/// <summary>
		/// Get the number of cells in the grid
		/// </summary>
		/// <value>The count.</value>
        public override int Count {
            get  {
				// Zero cells are reported when neither array was given, so the grid stays empty
				// instead of failing.
				if (imageIds != null)
				{
					return imageIds.Length;
				}
				else if (galleryImageInfo != null) {
					return galleryImageInfo.Length;
				}
				else 
				{
					return 0;
				}
            }
        }

		/// <summary>
		/// Get the item
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="position">Position.</param>
        public override Java.Lang.Object GetItem(int position) {
            // The grid reads only GetView, so no item object or id is provided.
            return null;
        }

		/// <summary>
		/// Get the item id
		/// </summary>
		/// <returns>The item identifier.</returns>
		/// <param name="position">Position.</param>
        public override long GetItemId(int position) {
            return 0;
        }



		/// <summary>
		/// Sets the cell images for the grid
		/// </summary>
		/// <returns>The view.</returns>
		/// <param name="position">Position.</param>
		/// <param name="convertView">Convert view.</param>
		/// <param name="parent">Parent.</param>
        public override View GetView(int position, View convertView, ViewGroup parent) {
			RelativeLayout relativeLayout = null;
            ImageView imageView = null;

			if (convertView == null) {
				// Recycled cells keep the layout built here, so a cell is only built when there is
				// no convertView to reuse.
				imageView = new ImageView (context);

				// Avatar
				if (imageType == "resources") {
					relativeLayout = new RelativeLayout (context);
					// The cell is 25 pixels taller than the image so the category label fits below
					// it, for example 200 minus 175 leaves 25.
					relativeLayout.LayoutParameters = new AbsListView.LayoutParams (175, 200);
					imageView.LayoutParameters = new AbsListView.LayoutParams (175, 175);

					// Category
					if (categoryIds != null) {
						// Category Text View
						TextView tvCategory = new TextView (context);

						RelativeLayout.LayoutParams text_params = new RelativeLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
						text_params.AddRule(LayoutRules.AlignParentBottom, 1);
						text_params.AddRule(LayoutRules.CenterHorizontal, 1);
						tvCategory.LayoutParameters = text_params;
						tvCategory.Gravity = GravityFlags.CenterHorizontal;
						// SetText with an int treats categoryIds[position] as a string resource
						// id, so each entry must be a valid resource and the array must be at
						// least as long as imageIds.
						tvCategory.SetText(categoryIds[position]);
						tvCategory.SetTextSize (Android.Util.ComplexUnitType.Sp, 18);

						// Color textView with resource 
						Android.Graphics.Color color = tvCategory.Resources.GetColor(Resource.Color.BlauwGrijs);
						tvCategory.SetTextColor(color);

						// Set font custom font 
						Android.Graphics.Typeface type = Typeface.CreateFromAsset(context.Assets, "fonts/MyriadPro-Regular.otf");
						FontManager.SetFont(tvCategory, type, type, type);

						relativeLayout.AddView (tvCategory);
					}
				
					relativeLayout.AddView (imageView);
				} 

				// Foto
				else if (imageType == "images") {
					imageView.LayoutParameters = new AbsListView.LayoutParams (175, 175);
				}

				// Padding is only set on new views; a recycled view keeps the padding it already
				// has.
				imageView.SetPadding (8, 8, 8, 8);

			} else {
				// A recycled resources cell is a RelativeLayout, so its ImageView has to be found
				// among the children; the last ImageView child wins. Its category label gets the
				// text of this position.
				if (imageType == "resources") {
					relativeLayout = (RelativeLayout)convertView;
					for(int i = 0; i < relativeLayout.ChildCount; i++)
					{
						View child = relativeLayout.GetChildAt(i);
						if (child is ImageView) {
							imageView = (ImageView)child;
						} else if (child is TextView) {
							((TextView)child).SetText(categoryIds[position]);
						}
					}
				} else {
					imageView = (ImageView) convertView;
				}
            }

			if( imageType == "resources")
			{
				// A full collection is forced before every resource drawable is loaded, which runs
				// on the UI thread once per cell shown.
				GC.Collect();
				Drawable image = null;
				try{
					image = context.Resources.GetDrawable (imageIds [position]);
				}
				catch(Java.Lang.Exception){}
				imageView.SetImageDrawable (Global.GetImageWithGlow (context, image));
			}
			else if(imageType == "images")
			{
				// Thumbnail decoding runs on a pool thread so scrolling is not blocked; only the
				// final SetImageDrawable goes back to the UI thread.
				Java.Lang.Object shownPosition = position;
				imageView.Tag = shownPosition;
				ThreadPool.QueueUserWorkItem (new WaitCallback ((Object data) => {
					// position and imageView are captured here; the tag tells whether the view
					// still shows this position, so a recycled view drops an older load.
					int id = galleryImageInfo[position].Id;

					var bitmap = MediaStore.Images.Thumbnails.GetThumbnail (context.ContentResolver, (long)id, ThumbnailKind.MicroKind, null);
	
					if( bitmap != null)
					{
						//get bitmap orientation and correct it.
						int orientation = galleryImageInfo[position].Orientation;
						Bitmap bmp = ImageParser.RotateBitmap(context, bitmap, orientation);

						var image = new BitmapDrawable(context.Resources, bmp);
						((Activity)context).RunOnUiThread(() => {
							if (shownPosition.Equals(imageView.Tag)) {
								imageView.SetImageDrawable (Global.GetImageWithGlow (context, image));
							}
						});
					}
				}));
			}

			// For any imageType other than resources, the bare ImageView is returned.
			if(imageType == "resources")
				return relativeLayout;
			else
				return imageView;
        }

    }
}
