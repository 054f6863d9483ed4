/*
 * Shows a grid of bundled drawables chosen by image type: eight savings images with category
 * labels, eight chore images, or eight avatars for any other type. OnCreateView fills the id
 * arrays and binds them to an ImageAdapter. A tap decodes the tapped drawable and runs it through
 * ImageParser, which writes the item image files. It then hands the resulting base path to the
 * callback and pops this fragment off the back stack. The decoded bitmap is kept in a field so
 * that the next tap and OnDestroy can recycle it.
 */
using System;

using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.main.interfaces;
using Fragment = Android.App.Fragment;
using Java.Lang;
using Android.Graphics;
using nl.velnonix.kidsgeldwijs.main.helpers;
using System.Collections.Generic;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{
    /// <summary>
    /// This fragment lets the user pick a default image
    /// </summary>
    public class ImageDefaultFragment : Fragment
	{
        private ImagePickerCallback imagePickerCallback;
        private Global.ImageType imageType;

        //default image ids
        private int[] imageIds;
        /// <summary>
        /// Stays null unless the type is SavingsImage, and OnCreateView uses that null to pick the
        /// ImageAdapter constructor without category labels.
        /// </summary>
        private int[] categoryIds = null;
        /// <summary>
        /// Indexed by the same grid position as imageIds, so both arrays must keep the same order
        /// and length. It is null for avatar types, which sends the callback no placeholder text.
        /// </summary>
        private int[] placeholderTextIds;

		private GridView gridView;

        /// <summary>
        /// Bitmap decoded for the last tap, held here only so it can be recycled on the next tap or
        /// in OnDestroy.
        /// </summary>
        private Bitmap bitmap;

        public ImageDefaultFragment(ImagePickerCallback imagePickerCallback, Global.ImageType imageType)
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
            View view = inflater.Inflate (Resource.Layout.ImageDefault, grp, false);

			//Render correct font in this view
			FontManager.SetFont((ViewGroup)view);

            //Default image depending on which components are calling this dialog.
			if(imageType == Global.ImageType.SavingsImage){
                // These locals shadow the fields until they are copied below. After the if-chain,
                // the same names refer to the fields again.
                int[] imageIds = {Resource.Drawable.savings_default_1, Resource.Drawable.savings_default_2, Resource.Drawable.savings_default_3, Resource.Drawable.savings_default_4
                    , Resource.Drawable.savings_default_5, Resource.Drawable.savings_default_6, Resource.Drawable.savings_default_7, Resource.Drawable.savings_default_8};
                int[] categoryIds = { Resource.String.savings_category_games, Resource.String.savings_category_sport, Resource.String.savings_category_technology, Resource.String.savings_category_clothing, Resource.String.savings_category_traveling, Resource.String.savings_category_experience, Resource.String.savings_category_transport, Resource.String.savings_category_toys };
                int[] placeholderTextIds = { Resource.String.savings_category_games_placeholder, Resource.String.savings_category_sport_placeholder, Resource.String.savings_category_technology_placeholder, Resource.String.savings_category_clothing_placeholder, Resource.String.savings_category_traveling_placeholder, Resource.String.savings_category_experience_placeholder, Resource.String.savings_category_transport_placeholder, Resource.String.savings_category_toys_placeholder };

                this.imageIds = imageIds;
                this.categoryIds = categoryIds;
                this.placeholderTextIds = placeholderTextIds;
            }
            else if (imageType == Global.ImageType.ChoreImage)
            {
                int[] imageIds = { Resource.Drawable.chore_default_1, Resource.Drawable.chore_default_2, Resource.Drawable.chore_default_3, Resource.Drawable.chore_default_4,
                    Resource.Drawable.chore_default_5, Resource.Drawable.chore_default_6, Resource.Drawable.chore_default_7, Resource.Drawable.chore_default_8 };
                int[] placeholderTextIds = { Resource.String.chore_default_1, Resource.String.chore_default_2, Resource.String.chore_default_3, Resource.String.chore_default_4,
                    Resource.String.chore_default_5, Resource.String.chore_default_6, Resource.String.chore_default_7, Resource.String.chore_default_8 };

                this.imageIds = imageIds;
                this.placeholderTextIds = placeholderTextIds;
            }
            else {
                // Every type other than SavingsImage and ChoreImage lands here, VaultAvatar
                // included, with no category or placeholder arrays.
                int[] imageIds = {Resource.Drawable.avatar_1, Resource.Drawable.avatar_2, Resource.Drawable.avatar_3, Resource.Drawable.avatar_4,
                    Resource.Drawable.avatar_5, Resource.Drawable.avatar_6, Resource.Drawable.avatar_7, Resource.Drawable.avatar_8};
                this.imageIds = imageIds;
            }
			
			gridView = view.FindViewById<GridView>(Resource.Id.gridviewImages);

            gridView.ItemClick += (sender, args) => {gridViewItemCLick(sender, args);};
            // categoryIds here is the field, which only the savings branch sets.
            if (categoryIds != null)
            {
                gridView.Adapter = new ImageAdapter(Activity, imageIds, "resources", categoryIds);
            }
            else
            {
                gridView.Adapter = new ImageAdapter(Activity, imageIds, "resources");
            }

		    return view;
		}

        /// <summary>
        /// This method parses the selected default image, saves it to the device, and sends the corrosponding info to the calling fragment
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void gridViewItemCLick(object sender, AdapterView.ItemClickEventArgs e){
            // A previous tap may have left a decoded bitmap, which is recycled before a new one is
            // decoded.
            if (bitmap != null)
            {
                bitmap.Recycle();
                bitmap = null;
                System.GC.Collect();
            }

            // Decoded at a sample size aimed at 300x300. e.Position indexes imageIds in adapter
            // order.
            bitmap = ImageParser.GetSampledBitmapFromResource(Resources, imageIds[e.Position], 300, 300);
            List<Color> glowColors;
            // VaultAvatar gets two glow colours, so ImageParser also writes the _border_selected
            // file. Other types get one colour, so only the regular and normal-border files are
            // written.
            if(imageType == Global.ImageType.VaultAvatar){
                //Different colors of glow
                glowColors = new List<Color>
                {
                    Resources.GetColor(Resource.Color.kidsgeldwijs_yellow),
                    Resources.GetColor(Resource.Color.kidsgeldwijs_red)
                };
            }else{
                //One color of glow
                glowColors = new List<Color>
                {
                    Resources.GetColor(Resource.Color.kidsgeldwijs_yellow)
                };
            }
			
            //Create item Image
            string path = ImageParser.GetItemImageFromBitmap(bitmap, glowColors);

            //Place holder
            if (placeholderTextIds != null)
            {
                // The placeholder text comes from the same position as the tapped image. The path
                // is a base path without suffix or extension, and ImageParser has recycled the
                // bitmap it was given. The second argument is false here, while the gallery and
                // photo pickers pass true.
                imagePickerCallback.OnImageReturned(path, false, Resources.GetString(placeholderTextIds[e.Position]));
            }
            else
            {
                imagePickerCallback.OnImageReturned(path, false);
            }

            // Popped after the callback, so the calling fragment is shown again once it holds the
            // image.
            FragmentManager.PopBackStack();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Recycles the bitmap of the last tap when the fragment goes away.
            if (bitmap != null)
            {
                bitmap.Recycle();
                bitmap = null;
                System.GC.Collect();
            }
            gridView = null;
        }
    }
}
