/*
 * Loads note descriptions from the bills/bills.json asset into Bill objects and shows each one as
 * a thumb button in one of two rows. It then drives the preview, the flip button and the effect
 * popup around whichever note is selected. A selection travels from the thumb touch through
 * Bill.select and BillSelected to NewBillSelected and RenderSelectedBill. A tapped effect marker
 * comes back through Bill.EnterEffect to EnterEffect, and the popup's close button undoes it in
 * ExitEffect. Accelerometer readings, registered only between OnResume and OnPause, are passed on
 * to the selected note.
 */
using Android.App;
using Android.OS;
using Android.Views;
using System.Collections.Generic;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.main.helpers.effects;
using Newtonsoft.Json.Linq;
using System.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using System.IO;
using Android.Hardware;
using System;
using Android.Content;
using Android.Widget;
using System.Threading;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{

	public class BillcheckFragment : Fragment, ISensorEventListener {

		/// <summary>
		/// Makes FlipCurrentBill ignore further taps until the timer in FlipSelectedBill sets it
		/// back to true.
		/// </summary>
		private bool flipEnabled = true;

		SensorManager _sensorManager;
		public BillcheckFragment(){}

		public override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			// Set here because OnCreate runs before OnResume, which registers the listener with
			// this manager.
			_sensorManager = (SensorManager)Activity.GetSystemService (Context.SensorService);
		}

		public override void OnResume() {
			base.OnResume();
			_sensorManager.RegisterListener(this, _sensorManager.GetDefaultSensor(SensorType.Accelerometer), SensorDelay.Ui);
		}

		public override void OnPause() {
			base.OnPause();
			// Stops readings while the fragment is paused; OnResume registers the listener again.
			_sensorManager.UnregisterListener(this);
		}

		/// <summary>
		/// Filled from the JSON in OnCreateView; every later loop walks this list in file order.
		/// </summary>
		private List<Bill> bills;
		/// <summary>
		/// Set only by NewBillSelected, so it stays null until the first note is selected.
		/// </summary>
		private Bill selectedBill;

		private LinearLayout oldBillRow;
		private LinearLayout newBillRow;

		private RelativeLayout closeButton;
		private ImageView closeButtonImage;

		private RelativeLayout detailPopup;
		private TextView detailPopupTitle;
		private TextView detailPopupDescription;
		private RelativeLayout detailPopupCloseButton;

		private RelativeLayout billPreview;
		private TextView billTitle;
		private ImageButton flipBillButton;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle) {
			base.OnCreateView(inflater, grp, bundle);
			View view = inflater.Inflate(Resource.Layout.bill_check, grp, false);
			// The close button belongs to the activity's layout, not to the inflated view, so it
			// is looked up on Activity.
			closeButton = Activity.FindViewById<RelativeLayout>(Resource.Id.close);
			closeButtonImage = Activity.FindViewById<ImageView>(Resource.Id.close_img);
			flipBillButton = (ImageButton) view.FindViewById (Resource.Id.bill_flip);
			oldBillRow = (LinearLayout) view.FindViewById (Resource.Id.old_bills);
			newBillRow = (LinearLayout) view.FindViewById (Resource.Id.new_bills);
			billPreview = (RelativeLayout) view.FindViewById (Resource.Id.layover_holder);
			detailPopup = (RelativeLayout) view.FindViewById (Resource.Id.effect_popup);
			detailPopupTitle = (TextView)detailPopup.FindViewById (Resource.Id.popup_title);
			detailPopupDescription = (TextView) detailPopup.FindViewById (Resource.Id.popup_description);
			detailPopupCloseButton = (RelativeLayout)detailPopup.FindViewById (Resource.Id.popup_close);
			// Stays off until an effect is entered, so the hidden popup's close button does not
			// react to taps.
			detailPopupCloseButton.Clickable = false;
			detailPopupCloseButton.Click += ExitEffect;
			flipBillButton.Click += FlipCurrentBill;
			billTitle = (TextView) view.FindViewById (Resource.Id.bill_title);
			bills = new List<Bill> ();

			StreamReader reader = new StreamReader (Activity.Assets.Open ("bills/bills.json"));
			String result = reader.ReadToEnd ();
			reader.Close ();

			JObject o = JObject.Parse (result);
			JArray jsonBills = (JArray)o.GetValue ("Bills");
			foreach (JObject jsonBill in jsonBills) {
				String imagePath = (String)jsonBill.GetValue ("image");
				String imageBack = (String)jsonBill.GetValue ("imageBack");
				String smallImage = (String)jsonBill.GetValue ("smallImage");
				String smallImageBack = (String)jsonBill.GetValue ("smallImageBack");
				String carroussel = (String)jsonBill.GetValue ("carroussel");
				String id = (String)jsonBill.GetValue ("id");
				String name = (String)jsonBill.GetValue ("name");
				int row = (int)jsonBill.GetValue ("row");
				int order = (int)jsonBill.GetValue ("order");
				JArray effects = (JArray)jsonBill.GetValue ("effects");
				Bill thisBill = new Bill (id, name, row, order);
				// loadImageResources must run before loadEffects, because it sets the folder path
				// that AlphaEffect and HologramEffect are built with.
				thisBill.loadImageResources (Activity, imagePath, smallImage, imageBack, smallImageBack, carroussel);
				thisBill.loadEffects (effects);
				bills.Add (thisBill);

			}

			// The menu has to be built first, because it gives each note its thumb button and
			// subscribes NewBillSelected, and select below depends on both.
			RenderBillMenu();

			// On a fresh view the first note in file order is selected, and NewBillSelected then
			// renders it. An empty Bills array makes First throw.
			if (selectedBill == null) {
				bills.First ().select ();
			}

			FontManager.SetFont ((ViewGroup)view);
			Typeface tf = Typeface.CreateFromAsset (Activity.Assets, "fonts/MyriadPro-Light.otf");
			FontManager.SetFont(grp, tf, tf, tf);
			return view;
		}

		private void RenderBillMenu() {
				// OrderBy is stable, so notes with equal order keep their JSON order. For example,
				// orders 3, 1, 2 are added to their rows as 1, 2, 3.
				List<Bill> ordered_bills = bills.OrderBy (b => b.getOrder ()).ToList ();
				foreach (Bill b in ordered_bills) {
					ImageButton myButton = new ImageButton (Activity);
					// The thumb is as wide as its image and as tall as the row.
					myButton.LayoutParameters = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
					myButton.SetAdjustViewBounds (true);
					myButton.SetScaleType (ImageView.ScaleType.CenterInside);
					myButton.SetBackgroundResource (Resource.Drawable.bill_thumb);

					// Row 1 goes to the new row and row 2 to the old row. Any other row value
					// still gets a thumb and a handler but is added to no row.
					if (b.getRow () == 1) {
						newBillRow.AddView (myButton);
					} else if (b.getRow () == 2) {
						oldBillRow.AddView (myButton);
					}
					b.setThumbButton (myButton);
					b.BillSelected += NewBillSelected;
				}
		}

		/// <summary>
		/// Every thumb is disabled before both rows fade out over one second; the rows stay in the
		/// layout.
		/// </summary>
		private void HideBillMenu() {
			foreach (Bill b in bills) {
				b.disableButton ();
			}
			newBillRow.Animate().Alpha(0.0f).SetDuration(1000).Start();
			oldBillRow.Animate ().Alpha (0.0f).SetDuration (1000).Start ();
		}

		private void ShowBillMenu() {
			newBillRow.Animate().Alpha(1.0f).SetDuration(1000).Start();
			oldBillRow.Animate ().Alpha (1.0f).SetDuration (1000).Start ();
			foreach (Bill b in bills) {
				b.enableButton ();
			}
		}

		/// <summary>
		/// The EnterEffect subscription added here is removed by unselectBills before the next
		/// selection or flip, so a note holds it only once.
		/// </summary>
		private void RenderSelectedBill() {
			selectedBill.render(billPreview, Activity);
			selectedBill.EnterEffect += EnterEffect;
			// Formats the title as the nieuw string resource, a dash and the note's name.
			String title = string.Format ("{0} - {1}", GetString (Resource.String.nieuw), selectedBill.getName ());
			billTitle.Text = title;
			Timer t = null;
			Activity activity = Activity;
			// t is read inside the callback to dispose the one-shot timer. The callback runs on a
			// thread-pool thread, so the buttons are enabled on the UI thread.
			t = new Timer((obj) =>
				{
					activity.RunOnUiThread(enableButtons);
					t.Dispose();
				}, null, 500, Timeout.Infinite);
		}

		/// <summary>
		/// The same note stays selected; only its side changes, and this restores the EnterEffect
		/// subscription that FlipCurrentBill removed.
		/// </summary>
		private void FlipSelectedBill() {
			selectedBill.flip(billPreview, Activity);
			selectedBill.EnterEffect += EnterEffect;
			Timer t = null;
			Activity activity = Activity;
			// flipEnabled is reset only here, after 500 ms and on the UI thread, so the flip button
			// ignores taps while the back or front is being laid out.
			t = new Timer((obj) =>
				{
					activity.RunOnUiThread(() => {
						flipEnabled = true;
						enableButtons();
					});
					t.Dispose();
				}, null, 500, Timeout.Infinite);
		}

		private void enableButtons() {
			foreach (Bill b in bills) {
				b.enableButton ();
			}
		}
		/// <summary>
		/// Removes the fragment's EnterEffect handler from the previous selection, then unselects
		/// every other note, which clears its effect subscriptions and resets its thumb. The
		/// current note itself is left as it is.
		/// </summary>
		private void unselectBills(Bill current) {
			if (selectedBill != null) {
				selectedBill.EnterEffect -= EnterEffect;
			}
			foreach (Bill b in bills) {
				if (!b.Equals (current)) {
					b.unselect ();
				}
			}
		}
		/// <summary>
		/// sender is the Bill whose thumb was released. All thumbs are disabled until the timer in
		/// RenderSelectedBill fires 500 ms later.
		/// </summary>
		private void NewBillSelected(object sender, EventArgs e) {
			foreach (Bill b in bills) {
				b.disableButton ();
			}
			Bill bill = (Bill)sender;
			unselectBills (bill);
			selectedBill = bill;
			RenderSelectedBill ();
		}

		/// <summary>
		/// sender is the Effect whose marker was tapped, passed on unchanged by Bill.OnEnterEffect.
		/// While the popup shows, the menu and the activity's close button are hidden and disabled,
		/// so the only way out is the popup's close button.
		/// </summary>
		private void EnterEffect(object sender, EventArgs e) {
			Effect effect = (Effect)sender;
			detailPopupTitle.Text = effect.GetTitle ();
			detailPopupDescription.Text = effect.GetDescription ();
			detailPopupCloseButton.Clickable = true;
			HideBillMenu ();
			selectedBill.CenterPreview(Activity);
			ShowPopup ();
			closeButtonImage.Animate ().Alpha (0.0f).SetDuration (1000).Start ();
			closeButton.Clickable = false;
		}

		private void ShowPopup() {
			detailPopup.Animate().Alpha(1.0f).SetDuration(1000).Start();
		}

		private void HidePopup() {
			detailPopupCloseButton.Clickable = false;
			detailPopup.Animate().Alpha(0.0f).SetDuration(1000).Start();
		}

		/// <summary>
		/// Reverses EnterEffect: ResetPreview clears the note's selected effect and shows its
		/// markers again, then the menu, popup and close button return to their earlier state.
		/// </summary>
		private void ExitEffect(object sender, EventArgs e) {
			selectedBill.ResetPreview(Activity);
			ShowBillMenu ();
			HidePopup ();
			closeButtonImage.Animate ().Alpha (1.0f).SetDuration (1000).Start ();
			closeButton.Clickable = true;
		}

		/// <summary>
		/// The thumbs disabled here are re-enabled, together with flipEnabled, by the timer in
		/// FlipSelectedBill.
		/// </summary>
		private void FlipCurrentBill(object sender, EventArgs e) {
			if (flipEnabled) {
				flipEnabled = false;
				foreach (Bill b in bills) {
					b.disableButton ();
				}
				unselectBills (selectedBill);
				FlipSelectedBill ();
			}
		}
		/// <summary>
		/// Last accelerometer reading, kept so that an event repeating it exactly can be skipped.
		/// </summary>
		private float lastSensor_x;
		private float lastSensor_y;
		private float lastSensor_z;

		public void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy) {
		}

		public void OnSensorChanged(SensorEvent e) {
			float x = e.Values[0];
			float y = e.Values[1];
			float z = e.Values[2];
			if (lastSensor_x == x && lastSensor_y == y && lastSensor_z == z) {
				return;
			}
			lastSensor_x = x;
			lastSensor_y = y;
			lastSensor_z = z;
			// Bill.updateSensor passes the values on only while an effect is entered, so readings
			// are dropped at other times.
			if (selectedBill != null) {
				selectedBill.updateSensor(lastSensor_x, lastSensor_y, lastSensor_z);
			}
		}


	}
}
