/*
 * Shared static helpers for the app's Android screens. They read the stored profile id from
 * default shared preferences and look up whether that profile is a parent. They also shrink a
 * TextView's font to fit its width, convert dp to pixels, layer a glow over a drawable, hide the
 * soft keyboard and play a two-stage pulse animation on a money label.
 */
using System;
using System.Linq;
using System.Runtime;
using Jeugdsparen_Common;

namespace nl.velnonix.kidsgeldwijs.main.helpers
{
	using System;
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Preferences;
	using Android.Util;
	using Android.Widget;
	using Android.Runtime;
	using Android.Views;
	using Android.Graphics;
	using Android.Graphics.Drawables;
	using Android.Views.InputMethods;
	using Android.Views.Animations;

	public static class Global 
	{
		/// <summary>
		/// Keys in the default shared preferences; GetUserId reads the profile id under the first.
		/// </summary>
		public static readonly string SharedKeyProfileId  = "profile_id";
		public static readonly string SharedKeyTutorialShown  = "tutorial_shown";

		public enum ImageType
		{
			VaultAvatar = 1,
			SavingsImage = 2,
			ChoreImage = 3,
		}

		public static void HideKeyboard(Activity activity, View view)
		{
			InputMethodManager inputMethodManager =(InputMethodManager)activity.GetSystemService(Context.InputMethodService);
			inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
		}

		public static void AutoScaleTextViewTextToWidth(TextView textView, string text)
		{
			// Before layout MeasuredWidth is 0, so any text overshoots and the size drops to the
			// 12 sp minimum with end ellipsis.
			var maxWidth = textView.MeasuredWidth;
			AutoScaleTextViewTextToWidth(textView, text, maxWidth, 12.0f, 40.0f);
		}

		public static void AutoScaleTextViewTextToWidth(TextView textView, string text,
			int maxWidth, float minFontSize, float maxFontSize)
		{
			// Sets the maximum first so the Paint measures the text at that size.
			textView.SetTextSize (ComplexUnitType.Sp, maxFontSize);
			Paint textPaint = textView.Paint;

			// Measures the text with "..." appended, leaving room for an ellipsis, but only the
			// plain text is set below.
			var newText=text+"...";

			double length = textPaint.MeasureText(newText);
			if (length > maxWidth)
			{
				var size = maxFontSize;
				// Scales the size in sp by how far the text plus an ellipsis overshoots, then
				// floors. Example: 300 px wide, text measuring 400 px at 40 sp gives
				// floor(300/400*40) = 30.
				var newSize= (float)Math.Floor(maxWidth/length * size);
				float newFontSize =Math.Max(minFontSize,newSize);
				textView.SetTextSize(ComplexUnitType.Sp, newFontSize);
				textView.Gravity=GravityFlags.CenterVertical;
				// End ellipsis is turned on only when the size is within 1 sp of the minimum, i.e.
				// shrinking alone could not make it fit.
				if (Math.Abs(newFontSize - minFontSize) < 1.0f)
				{
				    textView.Ellipsize = Android.Text.TextUtils.TruncateAt.End;
				} 
				else
				{
				    textView.Ellipsize = null;
				}
			}

			textView.Text=text;
		}

		public static int GetUserId(Context _context)
		{
			var preferences = PreferenceManager.GetDefaultSharedPreferences(_context);
			// Returns -1 when no profile id has been stored.
			var profileId= preferences.GetInt(Global.SharedKeyProfileId, -1);
			return profileId;
		}

		public static bool IsParent(Context _context)
		{
			var profile=BusinessLogic.Instance.GetProfiel(Global.GetUserId(_context)); 

			// With no matching profile, for example id -1, the user is treated as not a parent.
			if(profile!=null)
				return profile.ouder;
			else
				return false;
		}

		public static Drawable GetImageWithGlow(Context _context,Drawable _resource)
		{
			var resources = new Drawable[2]; 
			resources[0] = _resource;
			resources[1] = _context.Resources.GetDrawable(Resource.Drawable.glow);
			// LayerDrawable draws in array order, so the glow is painted on top of the given
			// drawable.
			var layerdrawable = new LayerDrawable(resources);
			return layerdrawable;
		}

		public static int DpToPx( Context _context, int dp)
		{
			DisplayMetrics displayMetrics = _context.Resources.DisplayMetrics;
			// Adding 0.5 before the cast rounds to the nearest pixel. Example: 3 dp at density 1.5
			// gives 4.5 + 0.5 = 5 px.
			int px = (int)(dp * displayMetrics.Density + 0.5);
			return px;
		}

		public static void MoneyAnimation(Context _context,TextView Text)
		{
			// Grows to 125% over 500 ms, pivoting at the view's top-left corner. FillAfter keeps
			// the enlarged state until the second animation starts.
			var sa = new ScaleAnimation (1.0f, 1.25f, 1.0f, 1.25f, Dimension.RelativeToSelf, 0,Dimension.RelativeToSelf ,0);
			sa.Duration=500;
			sa.FillAfter = true;
			sa.FillEnabled = true;
			Text.StartAnimation (sa);
			sa.AnimationStart += (sender, e) => 
			{
				Text.SetTextColor(_context.Resources.GetColor (Resource.Color.accent_color));
			};

			sa.AnimationEnd += (sender, e) => 
			{
				// Reassigns the captured variable, so the handler below is attached to the shrink
				// animation and turns the text back to black only after it ends.
				sa = new ScaleAnimation (1.25f, 1.0f, 1.25f, 1.0f, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0);
				sa.Duration = 500;
				sa.FillAfter = true;
				sa.FillEnabled = true;
				Text.StartAnimation (sa);

				sa.AnimationEnd +=(x,y) =>
				{
					Text.SetTextColor(_context.Resources.GetColor (Resource.Color.black_text));
				};
			};
		}
	}
}
