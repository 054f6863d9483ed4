/*
 * Static bitmap helpers for sampled decoding from resources and files, EXIF-based rotation of
 * gallery photos, and a pipeline that turns one picture into the files an item uses.
 * createItemImagesFromBitmap resizes to 300x300, masks a rounded rectangle and adds a coloured
 * glow. It then writes regular, normal-border and optionally selected-border PNGs that share one
 * millisecond timestamp prefix, and returns that prefix as a path without suffix. The glow helper
 * keeps its result in a static field and recycles the previous result on every call, so a glow
 * bitmap stays usable only until the next glow call. The pipeline also recycles the bitmap it is
 * given.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Provider;
using Java.IO;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.IO;
using Math = System.Math;

namespace nl.velnonix.kidsgeldwijs.main.helpers
{
    public static class ImageParser
    {
        /// <summary>
        /// Result of the most recent GetBitmapWithGlow call, shared by every caller of this class.
        /// </summary>
        private static Bitmap glowBitmap;

        //The complete parse process, from original file to normal, selected, and unavailable images
        // this method is being called, in a few different ways
        public static string GetItemImageFromFile(string originalFile, List<Color> glowColors)
        {
            // Decoded at a sample size aimed at 300x300, before the pipeline scales it to exactly
            // 300x300.
            Bitmap originalBitmap = GetSampledBitmapFromFile(originalFile, 300, 300);
            string path = createItemImagesFromBitmap(originalBitmap, glowColors);

            return path;
        }

        public static string GetItemImageFromBitmap(Bitmap originalBitmap, List<Color> glowColors)
        {
            // perform the rest of the process
            string path = createItemImagesFromBitmap(originalBitmap, glowColors);
            return path;
        }




        //Returns a reduced version of the possibly large original image
        public static Bitmap GetSampledBitmapFromResource(Resources resources, int resourceId, int reqWidth, int reqHeight)
        {
            // First decode with inJustDecodeBounds=true to check dimensions
            BitmapFactory.Options options = new BitmapFactory.Options();
            // This first decode only fills OutWidth and OutHeight and allocates no pixels, so the
            // sample size can be chosen before the real decode.
            options.InJustDecodeBounds = true;
            BitmapFactory.DecodeResource(resources, resourceId, options);

            // Calculate inSampleSize
            options.InSampleSize = calculateInSampleSize(options, reqWidth, reqHeight);

            // Decode bitmap with inSampleSize set
            options.InJustDecodeBounds = false;
            options.InPurgeable = true;
            options.InInputShareable = true;
            Bitmap bitmap = BitmapFactory.DecodeResource(resources, resourceId, options);

            return bitmap;
        }



        //Returns a reduced version of the possibly large original image.
        public static Bitmap GetSampledBitmapFromFile(string originalFile, int reqWidth, int reqHeight)
        {
            // First decode with inJustDecodeBounds=true to check dimensions
            BitmapFactory.Options options = new BitmapFactory.Options();
            // Same two-pass decode as for resources: bounds first, then pixels at the computed
            // sample size.
            options.InJustDecodeBounds = true;
            options.InPurgeable = true;
            options.InInputShareable = true;
            BitmapFactory.DecodeFile(originalFile, options);

            // Calculate inSampleSize
            options.InSampleSize = calculateInSampleSize(options, reqWidth, reqHeight);
            options.InJustDecodeBounds = false;

            Bitmap bitmap = BitmapFactory.DecodeFile(originalFile, options);

            return bitmap;
        }

        //Adds glow around the original image.
        public static Bitmap GetBitmapWithGlow(Bitmap originalBitmap, Color color)
        {
            // Recycling the previous result here means any bitmap returned by an earlier call can
            // no longer be drawn.
            if (glowBitmap != null)
            {
                glowBitmap.Recycle();
                glowBitmap = null;
                GC.Collect();
            }

            // Same size as the input, so the glow can only spread into transparent margin the
            // input already has. The rounded-corner step leaves roughly 15 to 31 pixels of such
            // margin on a 300x300 image.
            glowBitmap = Bitmap.CreateBitmap(originalBitmap.Width, originalBitmap.Height, Bitmap.Config.Argb4444);
            Canvas canvas = new Canvas(glowBitmap);
            Paint paint = new Paint();
            // An alpha-only copy of the input's shape, which gives a solid silhouette in the paint
            // colour when drawn.
            Bitmap extractedAlpha = originalBitmap.ExtractAlpha();
            paint.Color = color;

            // The silhouette is drawn twice: first sharp, then with a 15-pixel normal blur so the
            // colour fades outwards. The original is drawn last on top, so only the glow around
            // the edge stays visible.
            canvas.DrawBitmap(extractedAlpha, 0, 0, paint);

            BlurMaskFilter blurmask = new BlurMaskFilter(15f, BlurMaskFilter.Blur.Normal);

            paint.SetMaskFilter(blurmask);
            canvas.DrawBitmap(extractedAlpha, 0, 0, paint);

            canvas.DrawBitmap(originalBitmap, 0, 0, null);

            return glowBitmap;
        }

        //Give a new image rounded corners
        public static Bitmap GetBitmapWithRoundedCorners(Bitmap originalBitmap)
        {
            Bitmap roundedBitmap = Bitmap.CreateBitmap(originalBitmap.Width, originalBitmap.Height, Bitmap.Config.Argb4444);
            Canvas canvas = new Canvas(roundedBitmap);
            float radius = 15;

            Color color = Color.Black;
            Paint paint = new Paint(PaintFlags.FilterBitmap);

            Rect rect = new Rect(0, 0, originalBitmap.Width, originalBitmap.Height);
            // For a 300x300 input, the mask spans 15.5 to 269 on both axes, with corners of radius
            // 25 from roundPx; radius only sets these insets.
            RectF rectF = new RectF(0.5f + radius, 0.5f + radius, originalBitmap.Width - 1 - radius * 2, originalBitmap.Height - 1 - radius * 2);

            float roundPx = 25;

            paint.AntiAlias = true;
            canvas.DrawARGB(0, 0, 0, 0);
            paint.Color = color;
            canvas.DrawRoundRect(rectF, roundPx, roundPx, paint);
            // SrcIn keeps the image only where the black mask was drawn, so everything outside the
            // rounded rectangle stays transparent.
            paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
            // For a 300x300 input, the image is scaled into 4 to 282, and only the part inside the
            // mask region remains.
            Rect rectTwo = new Rect(4, 4, originalBitmap.Width - 18, originalBitmap.Height - 18);
            canvas.DrawBitmap(originalBitmap, rect, rectTwo, paint);

            return roundedBitmap;
        }

        //Returns a better version of the possibly large original image
        public static Bitmap GetQualityResizedBitmap(Bitmap originalBitmap, int width, int height)
        {
            // Scales to exactly the given size without keeping aspect ratio, so a 400x300 input is
            // stretched to 300x300.
            Bitmap scaledBitmap = Bitmap.CreateScaledBitmap(originalBitmap, width, height, true);
            Bitmap newBitmap = Bitmap.CreateBitmap(scaledBitmap.Width, scaledBitmap.Height, Bitmap.Config.Argb4444);
            Canvas canvas = new Canvas(newBitmap);
            Paint paint = new Paint(PaintFlags.FilterBitmap);

            Rect rect = new Rect(0, 0, scaledBitmap.Width, scaledBitmap.Height);

            paint.AntiAlias = true;
            // The default paint fills the rectangle opaque black, then SrcIn draws the scaled
            // image over the whole area into the Argb4444 bitmap.
            canvas.DrawRect(rect, paint);
            paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
            canvas.DrawBitmap(scaledBitmap, rect, rect, paint);
            // The input is recycled, so callers must not use it after this returns.
            originalBitmap.Recycle();
            originalBitmap = null;

            return newBitmap;
        }

        //Will take the orientation of the original image into account
        public static Bitmap GetBitmapFromGallery(Context context, string imagePath)
        {
            string originalFile = GetGalleryAbsolutePath(context, imagePath);

            var orientation = GetImageOrientation(originalFile);

            // Gallery photos are decoded aiming at 800x800, larger than the 300x300 used by the
            // item pipeline.
            Bitmap bitmap = GetSampledBitmapFromFile(originalFile, 800, 800);

            // Rotation produces a new bitmap; at 0 degrees the decoded bitmap is returned as is.
            if (orientation != 0)
            {
                Matrix matrix = new Matrix();
                matrix.PostRotate(orientation);
                return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
            }
            else {
                return bitmap;
            }
        }

        public static Bitmap RotateBitmap(Context context, Bitmap bitmap, int orientation)
        {
            // A zero orientation returns the same bitmap instance rather than a copy.
            if (orientation == 0)
            {
                return bitmap;
            }

            Matrix matrix = new Matrix();
            matrix.PostRotate(orientation);
            return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
        }

        //Retreives the file location of a photo from the user's image gallery
        public static string GetGalleryAbsolutePath(Context context, string imagePath)
        {
            string[] projection = { "_data" };
            // imagePath must be a content URI string, and the _data column of its first row holds
            // the file path.
            ICursor imageCursor = context.ContentResolver.Query(Android.Net.Uri.Parse(imagePath), projection, null, null, null);
            try
            {
                imageCursor.MoveToFirst();

                int column_index = imageCursor.GetColumnIndex(projection[0]);
                string imgPath = imageCursor.GetString(column_index);
                return imgPath;
            }
            finally
            {
                // Closed in finally, so the cursor is released even when reading the column
                // throws.
                imageCursor.Close();
            }
        }

        public static int GetImageOrientation(string originalFile)
        {
            int exiforientation = 0;

            try
            {
                Java.IO.File file = new Java.IO.File(originalFile);
                ExifInterface exif = new ExifInterface(file.AbsolutePath);

                // EXIF orientation values 3, 6 and 8 map to 180, 90 and 270 degrees. Value 1, the
                // mirrored values and a missing tag (read as 0) give no rotation.
                var attributeValue = exif.GetAttributeInt(ExifInterface.TagOrientation, 0);

                if (attributeValue == 3)
                {
                    exiforientation = 180;

                }
                else if (attributeValue == 6)
                {
                    exiforientation = 90;
                }
                else if (attributeValue == 8)
                {
                    exiforientation = 270;
                }//Default

            }
            catch (System.Exception)
            {

            }

            // A file that cannot be read also yields 0, since the exception is swallowed.
            return exiforientation;
        }


        //Creates all necessary images of the image
        private static string createItemImagesFromBitmap(Bitmap originalBitmap, List<Color> glowColors)
        {
            //Clean Bitmap
            Bitmap qualityResized = GetQualityResizedBitmap(originalBitmap, 300, 300);

            Bitmap roundedBitmap = GetBitmapWithRoundedCorners(qualityResized);

            Bitmap bitmapWithGlow;
            if (glowColors.Count > 0)
            {
                //Get Normal Bitmap
                bitmapWithGlow = GetBitmapWithGlow(roundedBitmap, glowColors[0]);
            }
            else {
                // With no glow colours, the normal-border file receives the plain rounded image.
                bitmapWithGlow = roundedBitmap;
            }
            Bitmap bitmapSelectedGlow;

            //Stores the images on the device
            string applicationFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            // Milliseconds in the stamp keep prefixes apart for calls made within the same second,
            // and all three files share this prefix.
            string datestring = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            string filenameRegular = System.IO.Path.Combine(applicationFolderPath, datestring + "_regular" + ".png");
            string filenameBorderNormal = System.IO.Path.Combine(applicationFolderPath, datestring + "_border_normal" + ".png");
            string filenameBorderSelected = System.IO.Path.Combine(applicationFolderPath, datestring + "_border_selected" + ".png");

            //Full image Circle
            FileStream fileStreamRegular = System.IO.File.Create(filenameRegular, 1024);
            roundedBitmap.Compress(Bitmap.CompressFormat.Png, 90, fileStreamRegular);
            fileStreamRegular.Close();

            //Image stroke Circle
            FileStream fileStreamBorderNormal = System.IO.File.Create(filenameBorderNormal, 1024);
            // Must be written before the second glow call below, because that call recycles
            // glowBitmap, which is this very bitmap.
            bitmapWithGlow.Compress(Bitmap.CompressFormat.Png, 90, fileStreamBorderNormal);
            fileStreamBorderNormal.Close();

            //Check if an Second glow color is set and get bitmap if needed
            if (glowColors.Count > 1)
            {
                // Only reached with two or more colours; any colours beyond the second are
                // ignored.
                bitmapSelectedGlow = GetBitmapWithGlow(roundedBitmap, glowColors[1]);

                //Image stroke Circle Selected
                FileStream fileStreamBorderSelected = System.IO.File.Create(filenameBorderSelected, 1024);
                bitmapSelectedGlow.Compress(Bitmap.CompressFormat.Png, 90, fileStreamBorderSelected);
                fileStreamBorderSelected.Close();

                //Recycle
                if (bitmapSelectedGlow != null)
                {
                    bitmapSelectedGlow.Recycle();
                    bitmapSelectedGlow = null;
                }
            }

            //Clean Bitmaps
            if (qualityResized != null)
            {
                qualityResized.Recycle();
                qualityResized = null;
            }
            if (originalBitmap != null)
            {
                originalBitmap.Recycle();
                originalBitmap = null;
            }
            if (roundedBitmap != null)
            {
                roundedBitmap.Recycle();
                roundedBitmap = null;
            }
            if (bitmapWithGlow != null)
            {
                bitmapWithGlow.Recycle();
                bitmapWithGlow = null;
            }
            GC.Collect();

            // The returned path has no suffix or extension. Appending _regular.png,
            // _border_normal.png or _border_selected.png gives the files written above.
            return System.IO.Path.Combine(applicationFolderPath, datestring);
        }

        private static int calculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            // Raw height and width of image
            int width = options.OutWidth;
            int height = options.OutHeight;
            int inSampleSize = 1;

            // Images already within the requested size keep a sample size of 1.
            if (height > reqHeight || width > reqWidth)
            {

                // Calculate ratios of height and width to requested height and width
                int heightRatio = (int)Math.Round((float)height / (float)reqHeight);
                // Example: a 1200x900 image with 300x300 requested gives heightRatio 3 and
                // widthRatio 4, so 3 is chosen. Math.Round rounds halves to even, so a ratio of
                // 2.5 becomes 2.
                int widthRatio = (int)Math.Round((float)width / (float)reqWidth);

                // Choose the smallest ratio as inSampleSize value, this will guarantee
                // a final image with both dimensions larger than or equal to the
                // requested height and width.
                inSampleSize = heightRatio < widthRatio ? heightRatio : widthRatio;
            }

            // BitmapFactory rounds a non-power-of-two sample size down, so a result of 3 decodes
            // at half size, 600x450 in the example above.
            return inSampleSize;
        }
    }
}
