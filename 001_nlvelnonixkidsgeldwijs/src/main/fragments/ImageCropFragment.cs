/*
 * Shows a picked image in an ImageCropView, lets the user crop it and passes the result back. The
 * callback, source path and image type are fixed at construction. OnCreateView loads the bitmap
 * into the crop view. The use button then crops it and has ImageParser turn the crop and a set of
 * indicator colors into a stored image path. That path goes to the callback, and the fragment is
 * popped off the back stack.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using System.IO;
using System.Collections.Generic;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.main.interfaces;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{
	public class ImageCropFragment : Fragment
	{
		private ImagePickerCallback imagePickerCallback;
		private Global.ImageType imageType;
		private string originalImagePath;

		public ImageCropFragment(ImagePickerCallback imagePickerCallback, string originalImagePath, Global.ImageType imageType)
		{
			this.imagePickerCallback = imagePickerCallback;
			this.originalImagePath = originalImagePath;
			this.imageType = imageType;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
		{
			base.OnCreateView(inflater, grp, bundle);

			Bitmap image = null;
			View view = inflater.Inflate(Resource.Layout.ImageCropFragment, grp, false);
			FontManager.SetFont((ViewGroup)view);

			ImageCropView imageCropView = view.FindViewById<ImageCropView>(Resource.Id.cropImageView);

			//In the case of gallery we first have to gather the image, while in the case of a file we can do this directly.
			if (originalImagePath.StartsWith("content://"))
			{
				image = ImageParser.GetBitmapFromGallery(Activity, originalImagePath);
			}
			else
			{
				BitmapFactory.Options options = new BitmapFactory.Options()
				{
					InPurgeable = true,
					InInputShareable = true
				};
				image = BitmapFactory.DecodeFile(originalImagePath, options);

				// The file is deleted once it has been decoded, so from here on only the bitmap in
				// memory holds the image, and decoding the same path again would find no file.
				if (File.Exists(originalImagePath))
				{
					File.Delete(originalImagePath);
				}
			}

			imageCropView.SetScaleType(ImageView.ScaleType.FitCenter);
			imageCropView.SetImageBitmap(image);
			imageCropView.RectangleColor = Resources.GetColor(Resource.Color.bgDarkGreen);

			//Accept/Use button
			ImageButton useImageButton = view.FindViewById<ImageButton>(Resource.Id.useImageButton);
			useImageButton.Click += delegate
			{
				// The crop is taken from the view's own drawing cache in view pixels, so it
				// matches the rectangle as the user placed it on screen rather than the source
				// bitmap's resolution.
				Bitmap croppedPhoto = imageCropView.GetCroppedBitmap();
				List<Color> indicatorColors;

				// Vault avatars get two indicator colors, and every other image type gets only the
				// jarGeld color.
				if(imageType == Global.ImageType.VaultAvatar)
				{
					indicatorColors = new List<Color>(new Color[] { Resources.GetColor(Resource.Color.jarGeld), Resources.GetColor(Resource.Color.jarGroep) });
				}
				else
				{
					indicatorColors = new List<Color>(new Color[] { Resources.GetColor(Resource.Color.jarGeld) });
				}

				string path = ImageParser.GetItemImageFromBitmap(croppedPhoto, indicatorColors);

				// The callback runs before the back stack is popped, while this fragment is still
				// attached.
				imagePickerCallback.OnImageReturned(path, false);
				FragmentManager.PopBackStack();
			};

			return view;
		}
	}
}
