using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using nl.velnonix.kidsgeldwijs.main.helpers;

namespace nl.velnonix.kidsgeldwijs.savings.elements
{
	/// <summary>
	/// Button that adds a bunch of money. It contains an image button and
	/// shows the amount in a badge.
	/// </summary>
	public class MoneyButton : LinearLayout
	{
		private Context _context;
		private RelativeLayout amount;
		private RelativeLayout badge;
		private int buttonType;
		private TextView tv;

		public MoneyButton(Context context) : base(context)
		{
			Console.WriteLine ("first");
			_context = context;
			CreateBadgeViews ();
		}

		public MoneyButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			_context = context;

			// Attribute index 0 is the first attribute of the MoneyButton styleable, read as a
			// string.
			TypedArray a = context.ObtainStyledAttributes (attrs, Resource.Styleable.MoneyButton);
			string typeAttribute = a.GetString (0);
			// A missing attribute yields null, which also gives the default type 1.
			if (!string.IsNullOrEmpty (typeAttribute)) {
				buttonType = Convert.ToInt32((a.GetString(0)));
			} else {
				buttonType = 1;
			}
			a.Recycle ();

			CreateBadgeViews ();
		}

		public MoneyButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			_context = context;
			CreateBadgeViews ();
		}

		/// <summary>
		/// Makes the items required to show a badge view
		/// </summary>
		public void CreateBadgeViews() {
			Console.WriteLine ("second");
			amount = new RelativeLayout (_context);
			amount.LayoutParameters = new ViewGroup.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			// amount is added before inflation finishes, so OnFinishInflate also sees it among the
			// children.
			this.AddView (amount);

			// make new view
			badge = new RelativeLayout (_context);
			RelativeLayout.LayoutParams params1 = new RelativeLayout.LayoutParams (LayoutParams.WrapContent, LayoutParams.WrapContent);
			params1.AddRule (LayoutRules.AlignParentBottom, 1);
			badge.LayoutParameters = params1;

			badge.SetGravity (GravityFlags.Center);
			badge.SetBackgroundResource(Resource.Drawable.Cirkel);
			badge.SetPadding (0, 0, 0, 0);
	
			//set badge text
			tv = new TextView (_context);
			tv.SetTextSize (Android.Util.ComplexUnitType.Sp, 12);
			tv.SetTextColor (Resources.GetColor (Resource.Color.BlauwGrijs));
			tv.SetTypeface(null, TypefaceStyle.Bold);
			tv.Text = "1";
			FontManager.SetFont (tv);

			tv.LayoutParameters = new ViewGroup.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

			badge.AddView (tv);
		}

		public void SetBadge(int amount) {
			// tv is made by CreateBadgeViews(), which each constructor runs.
			tv.Text = amount.ToString();
		}

		protected override void OnFinishInflate () {
			// Removing shifts later children down, so the index and count step back with each
			// removed ImageButton.
			int count = this.ChildCount;
			for (int i = 0; i < count; i++) 
			{
				View v = this.GetChildAt (i);
				if (v is ImageButton) {
					Console.WriteLine ("gevonden");
					this.RemoveView (v);
					i--;
					count--;
					if (buttonType == 2) {
						// Type 2 buttons get a left and bottom inset so the badge does not cover
						// the image.
						v.SetPadding (15, 0, 0, 15);
					}
					amount.AddView(v); 
				}
			}
			amount.AddView(badge); 
		}

	}
}
