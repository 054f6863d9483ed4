/*
 * Base class for a feature shown on a note, read from one JSON effect entry. It holds a marker
 * location and an overlay position, both as percentages of the note's rendered size, plus a title,
 * description and side. renderMarker adds a tappable marker button, and releasing that button
 * raises SelectEffect, which Bill turns into the selected effect. render and update do nothing
 * here; subclasses that draw an overlay and follow the sensor override them.
 */
using System;
using Android.Widget;
using Android.App;
using Newtonsoft.Json.Linq;
using Android.Views;

namespace nl.velnonix.kidsgeldwijs.main.helpers.effects
{
	public class Effect
	{
		protected float x;
		protected float y;
		protected float width;
		protected float height;
		protected float marker_x;
		protected float marker_y;
		protected float marker_radius;
		protected Button effectButton;
		protected String title = String.Empty;
		protected String description = String.Empty;
		protected String side = String.Empty;
		public Effect (JObject effect) {
			JObject markLocation = (JObject)effect.GetValue ("markLocation");
			JObject position = (JObject)effect.GetValue ("position");
			// Either object may be absent, which leaves its values at 0.
			if (markLocation != null) {
				marker_x = (float)markLocation.GetValue ("x");
				marker_y = (float)markLocation.GetValue ("y");
				marker_radius= (float)markLocation.GetValue ("radius");
			}
			if (position != null) {
				x = (float)position.GetValue ("x");
				y = (float)position.GetValue ("y");
				width = (float)position.GetValue ("width");
				height = (float)position.GetValue ("height");
			}
			title = (String)effect.GetValue ("title");
			side = (String)effect.GetValue ("side");
			description = (String)effect.GetValue ("description");
		}


		public event EventHandler SelectEffect;

		public float GetPreviewCenter() {
			return this.marker_x;
		}
		public String GetTitle() {
			return this.title;
		}

		public String GetDescription() {
			return this.description;
		}

		public virtual void render(RelativeLayout view, Activity a, float width, float height) {
		}

		public bool onFront() {
			// Any side value other than exactly "front", including a missing one, puts the effect
			// on the back.
			return side == "front";
		}
		/// <summary>
		/// radius is used as the button's width and height, and the button is centred on the marker
		/// point. For example, parent 800 by 400, radius 10, x 50, y 25 gives an 80 by 80 button at
		/// 360, 60.
		/// </summary>
		public void renderMarker(RelativeLayout view, Activity a, float parentWidth, float parentHeight) {
			float calcRadius = (parentWidth/100f)*marker_radius;
			float calcX = (parentWidth/100f)*marker_x;
			float calcY = (parentHeight/100f)*marker_y;
			this.effectButton = new Button (a);
			this.effectButton.LayoutParameters = new LinearLayout.LayoutParams ((int)calcRadius, (int)calcRadius);
			this.effectButton.SetX (calcX-(calcRadius/2));
			this.effectButton.SetY (calcY-(calcRadius/2));
			this.effectButton.SetBackgroundResource (Resource.Drawable.key);
			this.effectButton.Touch += ButtonOnTouch;
			view.AddView (this.effectButton);
		}
		private void ButtonOnTouch(Object sender, View.TouchEventArgs args) {
			Button btn = (Button)sender;
			// Up or Cancel selects. The button stays pressed until showMarker resets it.
			if (args.Event.Action == MotionEventActions.Cancel || args.Event.Action == MotionEventActions.Up) {
				btn.Pressed = true;
				this.OnSelect (EventArgs.Empty);
			}
		}

		/// <summary>
		/// hideMarker and showMarker need the button created by renderMarker, and they throw
		/// NullReferenceException once clear has set it to null.
		/// </summary>
		public void hideMarker() {
			this.effectButton.Animate().Alpha(0.0f).SetDuration(1000).Start();
			this.effectButton.Enabled = false;
		}

		public void showMarker() {
			this.effectButton.Animate().Alpha(1.0f).SetDuration(1000).Start();
			this.effectButton.Enabled = true;
			this.effectButton.Pressed = false;
		}
		public virtual void update(float x, float y, float z) {
		}
		protected virtual void OnSelect(EventArgs e)
		{
			EventHandler handler = SelectEffect;
			if (handler != null) {
				handler (this, e);
			}
		}

		/// <summary>
		/// Drops only the reference; the button stays in the holder until the holder's views are
		/// removed.
		/// </summary>
		public void clear() {
			this.effectButton = null;
		}
	}
}
