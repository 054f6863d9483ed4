/*
 * Holds one note's bitmaps, thumb button and effects, and draws its front or back side into a
 * holder layout. render adds the side's picture at once, but it places the effects and their
 * markers only on the first global layout pass. Only then is the picture's pixel size known, so
 * the effects' percentage positions can be converted. A tapped marker is recorded as the selected
 * effect and raised again as EnterEffect. CenterPreview and ResetPreview zoom the holder in and
 * out around it, and updateSensor reaches only that selected effect.
 */
using Android.Graphics;
using Android.Widget;
using System.Collections.Generic;
using Android.App;
using Android.Content.Res;
using System.IO;
using Android.Views;
using Android.Content;
using Newtonsoft.Json.Linq;
using System;
using nl.velnonix.kidsgeldwijs.main.helpers.effects;

namespace nl.velnonix.kidsgeldwijs.main.helpers 
{ 
	public class Bill {
		private String imagePath;

		private Bitmap image;
		private Bitmap smallImage;
		private Bitmap imageBack;
		private Bitmap smallImageBack;
		private Bitmap carrousselImage;

		/// <summary>
		/// Thumb touches are ignored while this is false; select sets it to false, and the fragment
		/// enables it again.
		/// </summary>
		private bool buttonEnabled = true;

		private ImageButton thumbButton;

		private String id;
		private String name;
		private int row;
		private int order;

		private List<Effect> effects;
		private Effect selectedEffect;

		private RelativeLayout viewHolder;
		public event EventHandler BillSelected;
		public event EventHandler EnterEffect;
		float preview_center;
		float bill_width;
		float bill_height;

		bool billLoaded = false;

		ImageView alphaTestHolder;

		ImageView preview = null;
		ImageView oldpreview = null;

		/// <summary>
		/// Chooses the side render draws. An effect belongs to the shown side when its onFront
		/// matches this flag.
		/// </summary>
		private bool onFront = true;
		private bool firstRender = true;

		public Bill(String id, String name, int row = 0, int order = 0) {
			this.id = id;
			this.name = name;
			this.row = row;
			this.order = order;
		}

		public void loadImageResources(Activity a, String image, String smallImage, String imageBack, String smallImageBack, String carroussel) {
			alphaTestHolder = new ImageView (a);
			// Every file name is resolved under bills/<id>/, and the effects built later in
			// loadEffects are given the same folder.
			imagePath = "bills/" + this.id +"/";
			// Each bitmap loads on its own, so a missing or unreadable file leaves only that field
			// null and the rest still load.
			try {
				image = this.imagePath + image;
				using Stream imageStream = a.Assets.Open (image);
				this.image = BitmapFactory.DecodeStream (imageStream);
			} catch {
			}
			try {
				using Stream carrousselStream = a.Assets.Open (this.imagePath + carroussel);
				this.carrousselImage = BitmapFactory.DecodeStream (carrousselStream);
			} catch {
			}
			try {
				using Stream smallImageStream = a.Assets.Open (this.imagePath + smallImage);
				this.smallImage = BitmapFactory.DecodeStream (smallImageStream);
			} catch {
			}
			try {
				using Stream imageBackStream = a.Assets.Open (this.imagePath+ imageBack);
				this.imageBack = BitmapFactory.DecodeStream (imageBackStream);
			} catch{
			}
			try {
				using Stream smallImageBackStream = a.Assets.Open (this.imagePath + smallImageBack);
				this.smallImageBack = BitmapFactory.DecodeStream (smallImageBackStream);
			} catch {
			}
		}
		/// <summary>
		/// Effects keep their JSON order. Entries whose type is not alpha, hologram or description
		/// are skipped, and a description becomes a base Effect with no overlay.
		/// </summary>
		public void loadEffects(JArray e) {
			this.effects = new List<Effect> ();
			foreach (JObject effect in e) {

				String type = (String)effect.GetValue ("type");
				if (type.Equals ("alpha")) {
					this.effects.Add (new AlphaEffect (imagePath, effect));
				} else if (type.Equals ("hologram")) {
					this.effects.Add (new HologramEffect (imagePath, effect));
				} else if (type.Equals ("description")) {
					this.effects.Add (new Effect (effect));
				}
			}
		}
		public void setThumbButton(ImageButton thumb) {
			this.thumbButton = thumb;
			this.thumbButton.SetImageBitmap (this.carrousselImage);
			this.thumbButton.Touch += ButtonOnTouch;
		}
		/// <summary>
		/// Down shows the pressed background. Up or Cancel selects the note, so a cancelled gesture
		/// still counts as a tap.
		/// </summary>
		private void ButtonOnTouch(Object sender, View.TouchEventArgs args) {
			ImageButton btn = (ImageButton)sender;
			if (this.buttonEnabled) {
				if (args.Event.Action == MotionEventActions.Down) {
					btn.SetBackgroundResource (Resource.Drawable.bill_pressed);
				}
				if (args.Event.Action == MotionEventActions.Cancel || args.Event.Action == MotionEventActions.Up) {
					this.select ();
				}
			}
		}

		public void disableButton() {
			buttonEnabled = false;
		}
		public void enableButton() {
			buttonEnabled = true;
		}
			
		protected virtual void OnSelect(EventArgs e)
		{
			EventHandler handler = BillSelected;
			if (handler != null) {
				handler (this, e);
			}
		}
		protected virtual void OnEnterEffect(Object sender, EventArgs e)
		{
			EventHandler handler = EnterEffect;
			if (handler != null) {
				handler (sender, e);
			}
		}

		/// <summary>
		/// clear drops this note's effect subscriptions and marker references. Full image alpha and
		/// the border color then mark the thumb as not selected.
		/// </summary>
		public void unselect() {
			clear ();
			thumbButton.SetBackgroundResource (Resource.Color.GdwItemBorderMembersWithImage);
			try {
				this.thumbButton.ImageAlpha = 255;
			} catch {
			}
		}

		/// <summary>
		/// Disabling first keeps a second touch from selecting again. OnSelect runs the fragment's
		/// handler, which renders this note, before the thumb is styled active with image alpha 200
		/// of 255.
		/// </summary>
		public void select() {
			buttonEnabled = false;
			OnSelect (EventArgs.Empty);
			thumbButton.SetBackgroundResource (Resource.Drawable.bill_active);
			try {
				this.thumbButton.ImageAlpha = 200;
			} catch {
			}
		}

		public int getRow() {
			return this.row;
		}

		public int getOrder() {
			return this.order;
		}

		public String getName() {
			return this.name;
		}

		/// <summary>
		/// The old side's views and marker handlers are cleared before the other side is rendered.
		/// </summary>
		public void flip(RelativeLayout view, Activity a) {
			if (onFront) {
				onFront = false; 
			} else {
				onFront = true;
			}
			clear ();
			render (view, a, true, true);
		}

		/// <summary>
		/// With clear set to false, the holder's existing children are kept. The preview goes in as
		/// the first child, so overlays and markers added later in the layout handler are drawn
		/// above it.
		/// </summary>
		public void render(RelativeLayout view,Activity a, bool clear = true, bool flip = false) {
			preview = null;
			if (clear) {
				view.RemoveAllViews ();
			}
			this.viewHolder = view;
			this.billLoaded = false;
			this.preview = new ImageView (a);
			this.preview.LayoutParameters = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			this.preview.SetAdjustViewBounds (true);
			this.preview.SetScaleType (ImageView.ScaleType.CenterInside);
			if (onFront) {
				this.preview.SetImageBitmap (this.image);
			} else {
				this.preview.SetImageBitmap (this.imageBack);
			}

			this.preview.SetBackgroundColor (Color.Azure);
			view.SetBackgroundColor (Color.Beige);

			ViewTreeObserver vto = this.preview.ViewTreeObserver;
			// The handler is never removed, so it runs on every layout pass; billLoaded limits
			// placement to the first pass after each render. All overlays are added before any
			// marker, so the markers sit on top.
			vto.GlobalLayout += delegate(object sender, EventArgs args) {
				if (!this.billLoaded) {
					this.billLoaded = true;
					this.bill_width = this.preview.Width;
					this.bill_height = this.preview.Height;
					foreach (Effect e in this.effects) {
						if ((onFront && e.onFront()) || (!onFront && !e.onFront())) {
							e.render (view, a, this.bill_width, this.bill_height);
						}
					}
					foreach (Effect e in this.effects) {
						if ((onFront && e.onFront()) || (!onFront && !e.onFront())) {
							e.renderMarker (view, a, this.bill_width, this.bill_height);
							// A note rendered again without clear (its thumb tapped again) is still
							// subscribed, so the old subscription goes first.
							e.SelectEffect -= EffectSelected;
							e.SelectEffect += EffectSelected;
						}
					}
				}
			};
			view.AddView (this.preview);
		}

		/// <summary>
		/// Only the shown side's markers are hidden. sender, the Effect, is passed on so the
		/// fragment can read its title and description.
		/// </summary>
		private void EffectSelected(object sender, EventArgs e) {
			Effect effect = (Effect)sender;
			this.selectedEffect = effect;
			// The marker's x, a percentage of the note's width, sets the horizontal shift in
			// CenterPreview.
			preview_center = effect.GetPreviewCenter ();
			foreach (Effect ef in this.effects) {
				if ((onFront && ef.onFront()) || (!onFront && !ef.onFront())) {
					ef.hideMarker ();
				}
			}
			this.OnEnterEffect (sender, EventArgs.Empty);
		}

		public void CenterPreview(Activity a) {
			int topspacing = Global.DpToPx (a, 80);
			int leftspacing = Global.DpToPx (a, 120);
			float offset = 0.0f;
			// Worked example: holder 800 px wide, marker at x = 60 %. child_positionX = 200. 800 /
			// 100 * 60 = 480, and 480 - 200 = 280. 280 * 1.5 * -1 = -420. Adding leftspacing gives
			// the X offset.
			int child_positionX = viewHolder.Width / 4;
			float scale = 1.5f;


			// A marker at or left of 40 % gets no shift beyond leftspacing. For example,
			// preview_center 30 gives offset = leftspacing.
			if (this.preview_center > 40) {
				offset = ((viewHolder.Width / 100f * this.preview_center) - child_positionX)*scale*-1;
			}
			offset += leftspacing;
			this.viewHolder.Animate().X(offset).Y(topspacing).ScaleX (scale).ScaleY (scale).SetDuration(1000).Start();

		}

		/// <summary>
		/// Clearing selectedEffect stops updateSensor from reaching the effect. The holder animates
		/// back to 0, 0 at scale 1.
		/// </summary>
		public void ResetPreview(Activity a) {
			this.selectedEffect = null;
			int topspacing = 0;
			float offset = 0.0f;
			float scale = 1.0f;
			this.viewHolder.Animate().X(offset).Y(topspacing).ScaleX (scale).ScaleY (scale).SetDuration(1000).Start();
			foreach (Effect e in this.effects) {
				if ((onFront && e.onFront()) || (!onFront && !e.onFront())) {
					e.showMarker ();
				}
			}

		}

		/// <summary>
		/// Does nothing until EffectSelected has set an effect, and again after ResetPreview clears
		/// it.
		/// </summary>
		public void updateSensor(float x, float y, float z) {
			if (selectedEffect != null) {
				selectedEffect.update (x, y, z);
			}

		}

		/// <summary>
		/// Covers the effects of both sides, so after a flip no old marker can raise
		/// EffectSelected; render then subscribes the shown side again.
		/// </summary>
		public void clear() {
			foreach (Effect e in this.effects) {
				e.SelectEffect -= EffectSelected;
				e.clear ();
			}
		}

	}
}
