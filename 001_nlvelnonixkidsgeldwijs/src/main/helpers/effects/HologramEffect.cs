/*
 * Shows a tilt-driven hologram by cross-fading a sequence of asset images. The constructor only
 * builds the asset paths from the effect JSON. render decodes the images and stacks two ImageViews
 * of the same size at one spot, with frame 0 below and frame 1 above. update maps z to a value
 * from 0 to 100, picks which pair of consecutive frames is shown, and splits the opacity between
 * the two views. render has to run before update, because update works on the frames and views
 * that render creates.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.IO;
using Android.Graphics;
using Newtonsoft.Json.Linq;

namespace nl.velnonix.kidsgeldwijs.main.helpers.effects
{
    public class HologramEffect : Effect
    {

        /// <summary>
        /// Decoded frames in JSON order, rebuilt by each render; Count decides how the 0 to 100
        /// range is split into bands.
        /// </summary>
        List<Bitmap> flipImages;

        List<string> flipImagesUrls;
        
        ImageView hologram;

        /// <summary>
        /// Sits over hologram at the same position, shows the next frame and fades in as the value
        /// moves through the current frame's band.
        /// </summary>
        ImageView hologramOver;

        /// <summary>
        /// Frame now shown in hologram; it starts at 0 because render already shows frames 0 and 1.
        /// </summary>
        int lastIndex;

        /// <summary>
        /// Last value computed by update, so an unchanged z skips all the work.
        /// </summary>
        float lastAlpha;

        public HologramEffect(string imagePath, JObject effect)
            : base(effect)
        {
            flipImages = new List<Bitmap>();
            flipImagesUrls = new List<string>();

            // effect must hold a flipImages array of strings; imagePath is joined to each entry
            // with no separator added.
            JArray flipImagesJson = (JArray)effect.GetValue("flipImages");

            foreach (string flipImageUrl in flipImagesJson)
            {
                flipImagesUrls.Add(imagePath + flipImageUrl);
            }
        }

        public override void render(RelativeLayout view, Activity a, float w, float h)
        {
            // Cleared so that a repeated render does not append a second copy of the frames.
            flipImages.Clear();
            lastIndex = 0;
            lastAlpha = 0;
            foreach (string flipImageUrl in flipImagesUrls)
            {
                // An asset that throws while it is opened or decoded is left out, which moves
                // every later frame down one index.
                try
                {
                    using Stream flipImageStream = a.Assets.Open(flipImageUrl);

                    Bitmap flipImage = BitmapFactory.DecodeStream(flipImageStream);

                    flipImages.Add(flipImage);
                }
                catch (Exception)
                {

                }
            }

            // x, y, width and height are percentages of the container: with w = 1080 and width =
            // 50, the view is 540 pixels wide.
            int actualWidth = (int)((w / 100) * this.width);
            int actualHeight = (int)((h / 100) * this.height);

            float actualX = (w / 100) * this.x;
            float actualY = (h / 100) * this.y;

            if (flipImages.Count > 0)
            {
                hologram = new ImageView(a);
                hologram.LayoutParameters = new LinearLayout.LayoutParams(actualWidth, actualHeight);
                hologram.SetX(actualX);
                hologram.SetY(actualY);

                hologram.SetAdjustViewBounds(true);
                hologram.SetScaleType(ImageView.ScaleType.CenterInside);

                Bitmap bm = flipImages[0];

                hologram.SetImageBitmap(bm);

                view.AddView(hologram);
            }
            if (flipImages.Count > 1)
            {
                hologramOver = new ImageView(a);
                hologramOver.LayoutParameters = new LinearLayout.LayoutParams(actualWidth, actualHeight);
                hologramOver.SetX(actualX);
                hologramOver.SetY(actualY);

                hologramOver.SetAdjustViewBounds(true);
                hologramOver.SetScaleType(ImageView.ScaleType.CenterInside);

                Bitmap bm = flipImages[1];

                hologramOver.SetImageBitmap(bm);
                // Transparent, as update leaves it for the alpha of 0 that lastAlpha starts at.
                hologramOver.Alpha = 0;

                view.AddView(hologramOver);
            }
        }
        public override void update(float x, float y, float z)
        {
            // Only z is used. z = -11 gives 100 and z = 9 gives 0; any larger z is clamped to 0,
            // and z below -11 gives more than 100.
            float newAlphaVal = 100f - 5f * (z + 11);

            if (newAlphaVal < 0)
                newAlphaVal = 0;

            if (lastAlpha == newAlphaVal)
            {
                return;
            }

            lastAlpha = newAlphaVal;

            float flipImagesCount = flipImages.Count;

            // With 4 frames each band is 25 wide. z = 0 gives 45, so index is 1 and rest is (45 -
            // 25) * 4 = 80: frame 1 shows at 0.2 opacity and frame 2 at 0.8. rest always stays
            // from 0 up to just under 100.
            float alphaPerFrame = 100 / flipImagesCount;

            int index = (int)Math.Floor(newAlphaVal / alphaPerFrame);

            float rest = (newAlphaVal - (index * alphaPerFrame)) * flipImagesCount;

            // At 100 or more, index reaches Count, and this bounds check then leaves the current
            // frames in place.
            if (index != lastIndex && flipImages.Count > index)
            {
                hologram.SetImageBitmap(flipImages[index]);
                // On the last frame there is no next frame, so hologramOver keeps the bitmap it
                // already had.
                if (flipImages.Count > index + 1)
                {
                    hologramOver.SetImageBitmap(flipImages[index + 1]);
                }
                lastIndex = index;
            }

            // These checks cover a render that found fewer than two frames.
            if (hologram != null)
            {
                hologram.Alpha = (100 - rest) / 100;
            }
            if (hologramOver != null)
            {
                hologramOver.Alpha = rest / 100;
            }
        }
    }
}
