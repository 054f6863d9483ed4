/*
 * Overlays an image on the note whose opacity follows the accelerometer's z value, starting fully
 * transparent.
 */
using System;
using Android.Widget;
using Android.App;
using Stream = System.IO.Stream;
using Android.Graphics;
using Newtonsoft.Json.Linq;
using Android.Views;
using Android.Content;

namespace nl.velnonix.kidsgeldwijs.main.helpers.effects
{
	public class AlphaEffect : Effect
	{
		public AlphaEffect (String imagePath, JObject effect) : base(effect) {
			this.image_src = imagePath + (String)effect.GetValue ("layoverImage");
		}

		int current = 0;
		String image_src;
		Bitmap image;
		ImageView alpha;

		public override void render(RelativeLayout view, Activity a, float w, float h) {
			
			try {
				using Stream imageStream = a.Assets.Open (this.image_src);
				image = BitmapFactory.DecodeStream (imageStream);
			}catch{
			}
			// Position and size are percentages of the note's pixel size. For example, w 800, h
			// 400, width 25, height 50, x 10, y 20 gives a 200 by 200 view at 80, 80.
			int calcWidth = (int)((w / 100f)*this.width);
			int calcHeight = (int)((h / 100f)*this.height);

			float offsetX = (w / 100f)*this.x;
			float offsetY = (h / 100f)*this.y;
			this.alpha = new ImageView(a);
				this.alpha.LayoutParameters = new LinearLayout.LayoutParams (calcWidth,  calcHeight);
				this.alpha.SetX (offsetX);
				this.alpha.SetY (offsetY);
			this.alpha.SetAdjustViewBounds (true);
			this.alpha.SetScaleType (ImageView.ScaleType.CenterInside);
				this.alpha.SetImageBitmap (image); 
				// current is 0, so the overlay stays invisible until update runs.
				this.alpha.Alpha = current;
				view.AddView (this.alpha);
		}
		public override void update(float x, float y, float z) {
			// For example, z = 0 gives 100 - 55 = 45, and times 1.5 that is 67.5, so alpha 0.675.
			// z = -11 gives 150, which is clamped to 100 (opaque), and z = 9 gives 0.
			float calculatedAlpha = 100f - (5f*(z+(11f)));
			calculatedAlpha = (float)(calculatedAlpha*1.5);
			if (calculatedAlpha < 0f) {
				calculatedAlpha = 0;
			}
			if (calculatedAlpha > 100) {
				calculatedAlpha = 100;
			}
			if (this.alpha != null) {
				this.alpha.Alpha = calculatedAlpha / 100f;
			}
		}
	}
}
