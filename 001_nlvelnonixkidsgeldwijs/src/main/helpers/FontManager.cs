using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace nl.velnonix.kidsgeldwijs.main.helpers
{
    /// <summary>
    /// Gives text views the app's fonts. The fonts are loaded once by LoginActivity.
    /// </summary>
    public static class FontManager
    {
        public static Typeface PlainFont { get; set; }
        public static Typeface BoldFont { get; set; }
        public static Typeface ItalicFont { get; set; }

        /// <summary>
        /// Gives every text view in the tree the font of its style: bold, italic (the light cut)
        /// or plain.
        /// </summary>
        public static void SetFont(View view)
        {
            SetFont(view, PlainFont, BoldFont, ItalicFont);
        }

        public static void SetFont(View view, Typeface plain, Typeface bold, Typeface italic)
        {
            TextView textView = view as TextView;
            ViewGroup group = view as ViewGroup;
            if (textView != null)
            {
                TypefaceStyle style = textView.Typeface == null ? TypefaceStyle.Normal : textView.Typeface.Style;
                Typeface font = (style & TypefaceStyle.Bold) != 0 ? bold : (style & TypefaceStyle.Italic) != 0 ? italic : plain;
                // The style is kept, so setting the fonts again gives the same result.
                if (font != null)
                {
                    textView.SetTypeface(font, style);
                }
            }
            else if (group != null)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    SetFont(group.GetChildAt(i), plain, bold, italic);
                }
            }
        }
    }
}
