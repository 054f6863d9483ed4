/*
 * Shows ten money buttons, from 0.05 to 50, each with a count, and four goal slots that each hold
 * a child fragment. UpdateSavings loads the user's goals, fills the slots, and then calls
 * divideMoney. divideMoney splits the amount not yet in goals into a count per value, writes the
 * counts to profiel and pushes them to the buttons. Dragging a button's image onto a slot whose
 * goal is not reached adds that value to the goal, saves it and lowers that count; any other
 * release sends the image back. Child fragments report back through the SavingCallback methods,
 * which pop the back stack and refresh; profiel, list and moneyDivide are shared by all of these,
 * and list must be loaded before any amount is computed.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Graphics;
using Android.Graphics.Drawables;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.main.interfaces;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.savings.fragments;
using nl.velnonix.kidsgeldwijs.savings.adapters;
using nl.velnonix.kidsgeldwijs.login.interfaces;
using nl.velnonix.kidsgeldwijs.savings.elements;
using nl.velnonix.kidsgeldwijs.savings.interfaces;
using nl.velnonix.kidsgeldwijs.login.activities;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{
	/// <summary>
	/// Implements SavingCallback so the goal fragments built with this as parent can report adds,
	/// edits, deletes, reached goals and purchases.
	/// </summary>
	public class SavingsFragment : GeneralFragment, SavingCallback
	{
		private FooterCallback footerCallback;
	    private String TAG = "SavingsFragment";

	    /// <summary>
	    /// Container IDs of the four goal slots in position order: index 0 is position 1, so
	    /// hitTest's 1-based result minus one picks the slot.
	    /// </summary>
	    private List<int> list_objects;
	    /// <summary>
	    /// Goals as last loaded by UpdateSavings; moneyInSavingGoals sums over it, so it must be
	    /// set before any amount is computed.
	    /// </summary>
	    private List<Spaardoel> list;
	    /// <summary>
	    /// Counts per value from the last divideMoney(false), ascending by value; a drop lowers one
	    /// count here and divideMoney(true) compares a fresh split against it.
	    /// </summary>
	    private List<Eenheid> moneyDivide;
		/// <summary>
		/// Top-left screen position where the drag image was first placed; the return animation
		/// measures its offset from here. A local array of the same name in onGeldTouch hides it
		/// there.
		/// </summary>
		private float[] start_position; 
	    private View view;
	    /// <summary>
	    /// new_button and button_wrapper are set only while a drag image exists in the overlay; a
	    /// Down is ignored while they are set.
	    /// </summary>
	    private ImageButton new_button;
	    private RelativeLayout button_wrapper;
	    private Profiel profiel;
	    private FragmentLoad fragmentCallback;
	    private Fragment overlay_fragment;

	    private MoneyImageButton button5Cent, button10Cent, button20Cent, button50Cent, button1Euro, button2Euro, button5Euro, button10Euro, button20Euro, button50Euro;    
	    private ImageButton buttonKleinerMaken;
	    private TextView textViewKleinMaken;

		/// <summary>
		/// Container on the activity, above the fragment, where the drag image is drawn so it can
		/// move across all slots.
		/// </summary>
		public FrameLayout overlay;

		public int animateSpeed;
		/// <summary>
		/// Set on every Move; on release it decides whether the image is removed at once or
		/// animated back.
		/// </summary>
		private bool didCoinMove = false;

		private SoundHelper soundhelper;

	    /// <summary>
	    /// Both constructors fill list_objects with the same four slots; this one also keeps the
	    /// callback that OnViewCreated notifies.
	    /// </summary>
	    public SavingsFragment(FragmentLoad callback, FooterCallback footerCallback)
	    {
	        fragmentCallback = callback;
			this.footerCallback = footerCallback;

			list_objects = new List<int>();
			list_objects.Add(Resource.Id.rl_saving_goal_1);
			list_objects.Add(Resource.Id.rl_saving_goal_2);
			list_objects.Add(Resource.Id.rl_saving_goal_3);
			list_objects.Add(Resource.Id.rl_saving_goal_4);
	    }

		public SavingsFragment(FooterCallback footerCallback)
		{
			this.footerCallback = footerCallback;

			list_objects = new List<int>();
			list_objects.Add(Resource.Id.rl_saving_goal_1);
			list_objects.Add(Resource.Id.rl_saving_goal_2);
			list_objects.Add(Resource.Id.rl_saving_goal_3);
			list_objects.Add(Resource.Id.rl_saving_goal_4);
		}

	    public override void OnCreate(Bundle savedInstanceState)
	    {
	        base.OnCreate(savedInstanceState);
	    }
		/// <summary>
		/// Runs after OnCreateView, so the buttons and profiel exist when UpdateSavings fills the
		/// slots and splits the money.
		/// </summary>
		public override void OnViewCreated (View v, Bundle bundle)
		{
			base.OnViewCreated(v, bundle);

			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this.Activity);			               
            bool tutorial = prefs.GetBoolean(Global.SharedKeyTutorialShown, false);
            // Either branch sets -1, so FragmentLoaded gets -1 whether or not the tutorial was
            // shown.
            if (tutorial==false) {
                // Indien tutorial niet gespeeld is. Disable de animaties voor de eerste keer. Popup moet beter zichtbaar zijn.
                this.animateSpeed = -1;
            } else {
                this.animateSpeed = -1;
            }

			if (fragmentCallback != null)
            {
                fragmentCallback.FragmentLoaded(animateSpeed);
            }

			UpdateSavings(); 
		}
	    /// <summary>
	    /// Inflates the layout, preloads the seven sounds used by drag, drop, return, goal reached
	    /// and re-split, wires the ten money buttons and loads the profile. The counts given to
	    /// SetAmount here are only starting values; updateMoney overwrites them once a split is
	    /// made.
	    /// </summary>
	    public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
	    {
	        base.OnCreateView(inflater, grp, bundle);
			
			view = inflater.Inflate(Resource.Layout.savings_fragment, grp, false);
			soundhelper = new SoundHelper (this.Activity);
			soundhelper.LoadSound (SoundIDS.CoinBackId);
			soundhelper.LoadSound (SoundIDS.CoinDropId);
			soundhelper.LoadSound (SoundIDS.PaperDropId);
			soundhelper.LoadSound (SoundIDS.DragCoinId);
			soundhelper.LoadSound (SoundIDS.DragPaperId);
			soundhelper.LoadSound (SoundIDS.SaveGoalReachedId);
			soundhelper.LoadSound (SoundIDS.WisselId);

			FontManager.SetFont((ViewGroup)view);

			button5Cent = view.FindViewById<MoneyImageButton>(Resource.Id.button_5_cent);
			button5Cent.SetImageResource(Resource.Drawable._5cent);
			// value is what a drop adds to a goal; it must equal a waarde from getMoneyDivide,
			// since the drop handler and updateDivideProfile compare doubles with ==.
			button5Cent.value = 0.05;
			button5Cent.SetAmount(2);
			button5Cent.Touch += new EventHandler<View.TouchEventArgs>(onGeldTouch);

			button10Cent = view.FindViewById<MoneyImageButton>(Resource.Id.button_10_cent);
			button10Cent.SetImageResource(Resource.Drawable._10cent);
			button10Cent.value = 0.1;
			button10Cent.SetAmount(2);										
			button10Cent.Touch += new EventHandler<View.TouchEventArgs>(onGeldTouch);

			button20Cent = view.FindViewById<MoneyImageButton>(Resource.Id.button_20_cent);
			button20Cent.SetImageResource(Resource.Drawable._20cent);
			button20Cent.value = 0.20;
			button20Cent.SetAmount(1);
			button20Cent.Touch += new EventHandler<View.TouchEventArgs>(onGeldTouch);
			button50Cent = view.FindViewById<MoneyImageButton>(Resource.Id.button_50_cent);
			button50Cent.SetImageResource(Resource.Drawable._50cent);
			button50Cent.value = 0.50;
			button50Cent.SetAmount(1);
			button50Cent.Touch += new EventHandler<View.TouchEventArgs>(onGeldTouch);

			button1Euro = view.FindViewById<MoneyImageButton>(Resource.Id.button_1_euro);
			button1Euro.SetImageResource(Resource.Drawable._1euro);
			button1Euro.value = 1;
			button1Euro.SetAmount(2);
			button1Euro.Touch += new EventHandler<View.TouchEventArgs>(onGeldTouch);

			button2Euro = view.FindViewById<MoneyImageButton>(Resource.Id.button_2_euro);
			button2Euro.SetImageResource(Resource.Drawable._2euro);
			button2Euro.value = 2;
			button2Euro.SetAmount(1);
			button2Euro.Touch += new EventHandler<View.TouchEventArgs>(onGeldTouch);

			button5Euro = view.FindViewById<MoneyImageButton>(Resource.Id.button_5_euro);
			button5Euro.SetImageResource(Resource.Drawable._5euro);
			button5Euro.value = 5;
			button5Euro.SetAmount(1);
			button5Euro.Touch += new EventHandler<View.TouchEventArgs>(onGeldTouch);

			button10Euro = view.FindViewById<MoneyImageButton>(Resource.Id.button_10_euro);
			button10Euro.SetImageResource(Resource.Drawable._10euro);
			button10Euro.value = 10;
			button10Euro.SetAmount(0);
			button10Euro.Touch += new EventHandler<View.TouchEventArgs>(onGeldTouch);

			button20Euro = view.FindViewById<MoneyImageButton>(Resource.Id.button_20_euro);
			button20Euro.SetImageResource(Resource.Drawable._20euro);
			button20Euro.value = 20;
			button20Euro.SetAmount(0);
			button20Euro.Touch += new EventHandler<View.TouchEventArgs>(onGeldTouch);

			button50Euro = view.FindViewById<MoneyImageButton>(Resource.Id.button_50_euro);
			button50Euro.SetImageResource(Resource.Drawable._50euro);
			button50Euro.value = 50;
			button50Euro.SetAmount(0);
			button50Euro.Touch += new EventHandler<View.TouchEventArgs>(onGeldTouch);
			
			// Loaded first so its Id can be checked below; reloaded only when
			// UpdateZakgeldVoorProfiel reports true.
			profiel = BusinessLogic.Instance.GetProfiel(Global.GetUserId(this.Activity));
			
			this.overlay = this.Activity.FindViewById<FrameLayout>(Resource.Id.overlay);
			this.overlay.SetForegroundGravity(GravityFlags.Top | GravityFlags.Left);

			textViewKleinMaken = view.FindViewById<TextView>(Resource.Id.textview_kleiner_maken);

			buttonKleinerMaken = view.FindViewById<ImageButton>(Resource.Id.button_kleiner_maken);
			if (buttonKleinerMaken != null) {				
				// Re-splits the free amount from scratch, replacing counts that drops have
				// lowered, then greys the button until a later drop makes a different split
				// possible again.
				buttonKleinerMaken.Click += delegate {
					Popup.Instance.DisposeAll();
					soundhelper.PlaySound(SoundIDS.WisselId);
					
					divideMoney(false);

					buttonKleinerMaken.Enabled = false;
					textViewKleinMaken.SetTextColor(Resources.GetColor(Resource.Color.color_d5_light_grey));
				};
			}					
			// Starts disabled; only the drop handler enables it, when divideMoney(true) finds a
			// split that differs from the shown counts.
			buttonKleinerMaken.Enabled = false;	
			textViewKleinMaken.SetTextColor(Resources.GetColor(Resource.Color.color_d5_light_grey));

			// Only a profile with an Id above zero gets UpdateZakgeldVoorProfiel, with the amount
			// text taken from resources.
			if ((profiel != null) && (profiel.Id > 0)) {
				bool UpdateZakgeldVoorProfielResult = BusinessLogic.Instance.UpdateZakgeldVoorProfiel(profiel.Id, this.Resources.GetString(Resource.String.ElveviaKamaAmount));
				if (UpdateZakgeldVoorProfielResult) {
					BusinessLogic.Instance.UpdateBerichtenCounters();
					profiel = BusinessLogic.Instance.GetProfiel(profiel.Id);
				}
			}

			if ((Activity as LoginActivity).GA != null)
				(Activity as LoginActivity).GA.Track_App_Page("Scherm - Spaardoelen");

			return view;
	    }
		/// <summary>
		/// Splits the amount not yet in goals into a count per value in two greedy passes. The
		/// ascending pass takes at most one of each unit that fits; the descending pass then takes
		/// the largest unit as often as it fits before moving down. Example 8.35: the first pass
		/// takes 0.05, 0.1, 0.2, 0.5, 1 and 2, leaving 4.50; the second takes 2 twice and 0.5 once,
		/// ending at 0. With onlyCalculate false the counts replace moneyDivide and reach the
		/// buttons; with true it only reports whether they differ.
		/// </summary>
		private bool divideMoney(bool onlyCalculate)
	    {
			if (profiel != null) {
				
				// Negative when goals hold more than the total; then no unit fits and every count
				// stays zero.
				double divideValue = profiel.spaarpotTotaleWaarde - moneyInSavingGoals();

				var units = getMoneyDivide();

				var listarray = units.ToArray();

				// First try minimum number of coins.
				foreach (var item in units) {
					calculateDivide(ref divideValue, item);
				}
								
				// i moves down only when a unit does not fit, so the loop ends at i = -1 once the
				// rest is below 0.05.
				for (int i = listarray.Length - 1; i > -1; ) {
					if (!calculateDivide(ref divideValue, listarray[i]))
						// Only lower value when no more can be divided.
						i--;
				}
				
				if (!onlyCalculate) {
					moneyDivide = new List<Eenheid>(listarray);
					updateDivideProfile();
					buttonKleinerMaken.Enabled = false;
					textViewKleinMaken.SetTextColor(Resources.GetColor(Resource.Color.color_d5_light_grey));

					return true;
				} else {
					// Counts are compared by index, which holds because both arrays come from
					// getMoneyDivide in the same order.
					var listToCompare = moneyDivide.ToArray();
					bool result = false;

					if (listarray.Length == listToCompare.Length) {
						// Every unit is compared, so a change in any count gives true here.
						for (int i = 0; i < listarray.Length; i++) {
							int newEenheid = listarray [i].aantal;
							int oldEenheid = listToCompare [i].aantal;

							if (newEenheid != oldEenheid) {
								result = true;
							}	
						}
					} else {
						result = true;
					}

					return result;
				}
			}
			// Without a profile nothing is split and true is returned, which the drop handler
			// reads as a change.
			return true;
	    }
		/// <summary>
		/// Fills the screen for a demo: a temporary profile holding 10 is split onto the buttons,
		/// then slot 1 gets a sample goal worth 5.95. profiel is cleared at the end, so later
		/// updateMoney calls leave the shown counts as they are.
		/// </summary>
		public void SetDemoMode() {
            
            // Maak profiel en stel spaarpot waarde in op 10 en update fotos.
            profiel = new Profiel();
            profiel.spaarpotTotaleWaarde = 10;
            divideMoney(false);
            
            // Maak demo spaardoel om weg te zetten.
            Spaardoel spaardoel = new Spaardoel();
            spaardoel.naam = "Snoeppot";
            spaardoel.waarde = 5.95;
            spaardoel.Id = 1;
            spaardoel.positie = 1;
            Bitmap demoImage = ((BitmapDrawable)Resources.GetDrawable(Resource.Drawable.btn_KleurplaatSpaarpot)).Bitmap;
            spaardoel.foto = ImageParser.GetItemImageFromBitmap(demoImage, new List<Color>());

            // Stop deze goals in de fragment manager en sluit de oude af.
            Fragment frag = new SaveForItemFragment(spaardoel, this);
            // A failed commit is swallowed, so the demo goes on without the sample goal.
            try {
                FragmentManager.BeginTransaction().Replace(Resource.Id.rl_saving_goal_1, frag).Commit();
            } catch {
            }

            profiel = null;
        }
	    /// <summary>
	    /// Returns the first goal whose positie equals the slot number from hitTest, or null when
	    /// no goal sits there, as for hit -1 or an empty slot.
	    /// </summary>
	    public Spaardoel FindValue(int positie, double value)
	    {
	        foreach (var item in list)
	        {				
				if (item.positie == positie) 
					return item;
			}
	        return null;
	    }

		/// <summary>
		/// Anchors the tutorial popup to the 1 euro button, at its bottom right.
		/// </summary>
		public void DisplayTutorial() {            
			int message = Resource.String.popup_elementje_costs_5euro;			
			Popup.Instance.Display(this.Activity, view.FindViewById(Resource.Id.button_1_euro), Popup.PopupPosition.BottomRight, message, false);
		}

		/// <summary>
		/// The entry at BackStackEntryCount - 1 is the newest one, and Inclusive pops it too, so
		/// exactly that entry goes before the slots are rebuilt.
		/// </summary>
		public void SavingsChanged() { 
			int stackCount = FragmentManager.BackStackEntryCount;
			int firstFragmentId = FragmentManager.GetBackStackEntryAt(stackCount - 1).Id;
			try {
				FragmentManager.PopBackStack(firstFragmentId, PopBackStackFlags.Inclusive);
			} catch { }
			UpdateSavings();
		}

	    /// <summary>
	    /// Shows the reached-goal fragment inside an OverlayFragment in the overlay container, on
	    /// the back stack under the name Overlay, so a later pop of the newest entry closes it.
	    /// </summary>
	    public void SaveGoalReached(Spaardoel s, double wisselgeld)
	    {
			if ((Activity as LoginActivity).GA != null)
				(Activity as LoginActivity).GA.Track_App_Event("Spaardoel", "Spaardoel gehaald", "Spaardoel gehaald");

			soundhelper.PlaySound (SoundIDS.SaveGoalReachedId);
			overlay_fragment = new OverlayFragment(new SaveGoalReached(s, this, wisselgeld, true));
			try {
				FragmentManager.BeginTransaction().Replace(Resource.Id.overlay, overlay_fragment).AddToBackStack("Overlay").Commit();
			} catch { }
	    }

		/// <summary>
		/// An empty value shows nothing and leaves the split alone; otherwise the popup carries
		/// value and the money is re-split.
		/// </summary>
		public void SaveGoalPopup(string value)
		{
			if (value != String.Empty) {
				Popup.Instance.Display(this.Activity, view.FindViewById(Resource.Id.savings), Popup.PopupPosition.TopRight, Resource.String.popup_savegoal, true, value);
				divideMoney(false);
			}
		}

	    /// <summary>
	    /// Pays for a goal: pops one entry, lowers the total by the goal's waarde and saves the
	    /// profile, rebuilds the slots and money, then pops the newest remaining entry too.
	    /// Example: a total of 12.00 and a waarde of 5.95 leave 6.05, which UpdateSavings then
	    /// splits.
	    /// </summary>
	    public void SaveGoalBought(Spaardoel s)
	    {
	        popFragment();
	        profiel.spaarpotTotaleWaarde -= s.waarde;

	        BusinessLogic.Instance.UpdateProfiel(profiel);
	        UpdateSavings();

			int stackCount = FragmentManager.BackStackEntryCount;
			int firstFragmentId = FragmentManager.GetBackStackEntryAt(stackCount - 1).Id;

			try { 
				FragmentManager.PopBackStack(firstFragmentId, PopBackStackFlags.Inclusive);
			} catch {}
			TextView money = view.FindViewById<TextView>(Resource.Id.tekst_gesloten_envelop);
			Global.MoneyAnimation (Activity, money);

			soundhelper.PlaySound (SoundIDS.WisselId);
	    }
	    /// <summary>
	    /// Pops the newest back-stack entry, then opens the goal in SaveForNewFragment inside the
	    /// overlay, on the back stack under Overlay.
	    /// </summary>
	    public void EditSpaardoel(Spaardoel s)
	    {
			int stackCount = FragmentManager.BackStackEntryCount;
			int firstFragmentId = FragmentManager.GetBackStackEntryAt(stackCount - 1).Id;
			try {
				FragmentManager.PopBackStack(firstFragmentId, PopBackStackFlags.Inclusive);
			} catch { }
			
			overlay_fragment = new OverlayFragment(new SaveForNewFragment(s, this));
			try {
		        FragmentManager.BeginTransaction().Replace(Resource.Id.overlay, overlay_fragment).AddToBackStack("Overlay").Commit();
		    } catch { }
	    }

	    /// <summary>
	    /// One pop for the entry that reported the add, then the slots are rebuilt.
	    /// </summary>
	    public void SavingAdded(Fragment f)
	    {
	        popFragment();
	        UpdateSavings();
	    }

	    /// <summary>
	    /// Pops two entries, one more than SavingAdded, before rebuilding the slots.
	    /// </summary>
	    public void SavingDeleted(Fragment f)
	    {
	        popFragment();
	        popFragment();
	        UpdateSavings();
	    }

	    /// <summary>
	    /// Rebuilds all four slots from freshly loaded goals, then re-splits the free money; footer
	    /// buttons stay disabled in between and are re-enabled with a delay. divideMoney must
	    /// follow the load, since it sums ingelegd over list.
	    /// </summary>
	    public void UpdateSavings()
	    {
			if (footerCallback != null)
				footerCallback.DisableFooterButtons();

	        // Hier de spaardoelen ophalen uit de database en weergeven
	        list = BusinessLogic.Instance.GetSpaardoelenVoorProfiel(Global.GetUserId(Activity));
	        // Slots are filled for positions 1 to 4; a goal with any other positie is loaded but
	        // not shown, though its ingelegd still counts as money in goals.
	        renderSpaardoel(Resource.Id.rl_saving_goal_1, 1, list);
	        renderSpaardoel(Resource.Id.rl_saving_goal_2, 2, list);
	        renderSpaardoel(Resource.Id.rl_saving_goal_3, 3, list);
	        renderSpaardoel(Resource.Id.rl_saving_goal_4, 4, list);

	        View.Invalidate();
			divideMoney(false);

			if (footerCallback != null)
				footerCallback.EnableFooterButtonsDelayed();
	    }
	    /// <summary>
	    /// Returns ten fresh zero-count units in ascending value; divideMoney relies on this order
	    /// for its descending pass and its index comparison.
	    /// </summary>
	    private List<Eenheid> getMoneyDivide()
	    {
	        List<Eenheid> MoneyDivide = new List<Eenheid>();
	        MoneyDivide.Add(new Eenheid(0, 0.05));
	        MoneyDivide.Add(new Eenheid(0, 0.1));
	        MoneyDivide.Add(new Eenheid(0, 0.2));
	        MoneyDivide.Add(new Eenheid(0, 0.5));
	        MoneyDivide.Add(new Eenheid(0, 1));
	        MoneyDivide.Add(new Eenheid(0, 2));
	        MoneyDivide.Add(new Eenheid(0, 5));
	        MoneyDivide.Add(new Eenheid(0, 10));
	        MoneyDivide.Add(new Eenheid(0, 20));
	        MoneyDivide.Add(new Eenheid(0, 50));
			return MoneyDivide;
	    }
	    /// <summary>
	    /// Returns the 1-based position of the first slot the dragged view overlaps, or -1. A slot
	    /// matches when its left edge lies left of the view's left edge plus 20 dp and its right
	    /// edge passes 70% of the view's width, and the same holds vertically. Example: a slot at x
	    /// 100 with width 200, a view at x 150 with width 80, and 20 dp as 40 px give 100 &lt; 190
	    /// and 300 &gt; 206, so x matches. The slot position is taken on screen, the view's in the
	    /// window.
	    /// </summary>
	    private int hitTest(View v)
	    {
	        int column = 1;

	        foreach (var id in list_objects)
	        {
				var saving = Activity.FindViewById<ViewGroup>(id);
				Rect frame = new Rect();
				Rect itemFrame = new Rect();
				int[] savingLocation = new int[2];
				int[] itemLocation = new int[2];
				saving.GetLocationOnScreen (savingLocation);
				saving.GetLocalVisibleRect (frame);
				
				v.GetLocationInWindow (itemLocation);
				v.GetLocalVisibleRect (itemFrame);

				if ((savingLocation[0] < itemLocation[0] + Global.DpToPx(Activity,20)) 
					&& (savingLocation[0] + frame.Width()) > itemLocation[0] + (itemFrame.Width() * 0.7)
					&& (savingLocation[1] < itemLocation[1] + Global.DpToPx(Activity,20)) 
					&&  (savingLocation[1] + frame.Height()) > itemLocation[1] + (itemFrame.Height() * 0.7))
				{
					return column;
				}
	            column++;
	        }
	        return -1;
	    }
	    /// <summary>
	    /// Shows three amounts: the total, the free amount (total minus money in goals) and the
	    /// money in goals. Each is a euro sign plus format #,##0.00, using the current culture's
	    /// separators. Example: a total of 10 with 5.95 in goals gives two-decimal texts for 10,
	    /// 4.05 and 5.95.
	    /// </summary>
	    private void setMoneyLabels()
	    {
	        double verdeelBedrag = profiel.spaarpotTotaleWaarde - moneyInSavingGoals();
	        TextView money = view.FindViewById<TextView>(Resource.Id.tekst_gesloten_envelop);
			TextView inSpaardoelen = view.FindViewById<TextView>(Resource.Id.textview_inspaarpotjes);
			TextView verdeelbaar = view.FindViewById<TextView>(Resource.Id.textview_spaarpot);
	        money.Text = "€ " + profiel.spaarpotTotaleWaarde.ToString("#,##0.00");
	        verdeelbaar.Text = "€ " + verdeelBedrag.ToString("#,##0.00");
	        inSpaardoelen.Text = "€ " + moneyInSavingGoals().ToString("#,##0.00");

            // Nothing left to drag: the popup shows and the button is greyed, even if an earlier
            // drop had enabled it.
            if (verdeelBedrag <= 0)
            {
				Popup.Instance.Display(this.Activity, view.FindViewById(Resource.Id.savings), Popup.PopupPosition.TopRight, Resource.String.popup_all_money_used, true);
				buttonKleinerMaken.Enabled = false;	
				textViewKleinMaken.SetTextColor(Resources.GetColor(Resource.Color.color_d5_light_grey));
            }
	    }

	    /// <summary>
	    /// Copies every count in moneyDivide into the matching profile field, then refreshes
	    /// buttons and labels. The exact double cases match because the units are built from these
	    /// same values; a unit with any other value is skipped.
	    /// </summary>
	    private void updateDivideProfile()
	    {
	        foreach (var e in moneyDivide)
	        {
	            switch (e.waarde)
	            {
	                case 0.05:
	                    profiel.aantal5cent = e.aantal;
	                    break;
	                case 0.1:
	                    profiel.aantal10cent = e.aantal;
	                    break;
	                case 0.2:
	                    profiel.aantal20cent = e.aantal;
	                    break;
	                case 0.5:
	                    profiel.aantal50cent = e.aantal;
	                    break;
	                case 1:
	                    profiel.aantal1euro = e.aantal;
	                    break;
	                case 2:
	                    profiel.aantal2euro = e.aantal;
	                    break;
	                case 5:
	                    profiel.aantal5euro = e.aantal;
	                    break;
	                case 10:
	                    profiel.aantal10euro = e.aantal;
	                    break;
	                case 20:
	                    profiel.aantal20euro = e.aantal;
	                    break;
	                case 50:
	                    profiel.aantal50euro = e.aantal;
	                    break;
	            }
	        }
	        updateMoney();
	    }
	    /// <summary>
	    /// Takes one unit when it fits: raises its count, lowers the rest and returns whether it
	    /// did. Rounding to two decimals keeps double drift from blocking the next test: 0.3 - 0.1
	    /// is 0.19999999999999998 unrounded, which would then fail against 0.2.
	    /// </summary>
	    private bool calculateDivide(ref double overgeblevenWaarde, Eenheid eenheid)
	    {
			if (overgeblevenWaarde >= eenheid.waarde)
			{
				eenheid.aantal++;
				overgeblevenWaarde = Math.Round(overgeblevenWaarde - eenheid.waarde, 2);
				return true;
			}
	        return false;
	    }

	    /// <summary>
	    /// Sums ingelegd over all loaded goals, whatever their positie; zero when list is empty.
	    /// </summary>
	    private double moneyInSavingGoals()
	    {
	        double totalMoneyInSavingGoals = 0;
	        foreach (var item in list)
	        {
	            totalMoneyInSavingGoals += item.ingelegd;
	        }

	        return totalMoneyInSavingGoals;
	    }

	    #region Touch events
		/// <summary>
		/// Drives one drag of a money image. Down builds a copy of the button's image in the
		/// overlay, Move keeps it centred under the finger, and Up or Cancel either drops it into a
		/// goal or sends it back. The copy is 1.5 times the button's size, or 1.2 times for values
		/// above 2.
		/// </summary>
		private void onGeldTouch(object sender, View.TouchEventArgs e)
	    {
			MoneyImageButton button = (MoneyImageButton)sender;

			int size_x = (int)(button.Width * 1.5);
			int size_y = (int)(button.Height * 1.5);

			if (button.value > 2) {
				size_x = (int)(button.Width * 1.2);
				size_y = (int)(button.Height * 1.2);
			}

			// Recomputed on every event from the button's screen position, since the touch
			// coordinates are relative to the button that received Down.
			int[] start_position = new int[2];
			button.GetLocationOnScreen(start_position);									

			FrameLayout.LayoutParams imgViewParams = new FrameLayout.LayoutParams(size_x, size_y);
			imgViewParams.Gravity = GravityFlags.Top | GravityFlags.Left;

	        switch (e.Event.Action)
	        {
	            case MotionEventActions.Down:
					if (new_button == null) {
						// Set sound
						if (button.value < 5)
							soundhelper.PlaySound(SoundIDS.DragCoinId);
						else
							soundhelper.PlaySound(SoundIDS.DragPaperId);

						// The source button is hidden while its copy is dragged and shown again
						// when the drag ends, whichever way.
						button.Visibility = ViewStates.Invisible;

						this.start_position = new float[2];

						button_wrapper = new RelativeLayout(this.Activity);
						button_wrapper.LayoutParameters = new RelativeLayout.LayoutParams(size_x, size_y);
						new_button = new ImageButton(this.Activity);
						new_button.SetImageResource(button.ResourceId);		
						new_button.SetScaleType (ImageView.ScaleType.FitCenter);
						new_button.SetBackgroundDrawable(null);

						// Centres the copy on the finger: touch x within the button, plus the
						// button's screen x, minus half the copy width. Example: a touch at 30 in
						// a button at screen x 200 with a 120 px copy gives 170.
						this.start_position [0] = e.Event.GetX() + start_position[0] - (size_x/2);
						this.start_position [1] = e.Event.GetY() + start_position[1] - (size_y/2);

						button_wrapper.SetX(this.start_position[0]);
						button_wrapper.SetY(this.start_position[1]);

						new_button.LayoutParameters = imgViewParams;
						button_wrapper.AddView(new_button);
						overlay.AddView(button_wrapper);
						didCoinMove = false;
					}
	                break;
	            case MotionEventActions.Move:
					if (button_wrapper != null) {
						// Same formula as on Down, so the copy follows the finger without jumping.
						button_wrapper.SetX(e.Event.GetX() + start_position[0] - (size_x/2));
						button_wrapper.SetY(e.Event.GetY() + start_position[1] - (size_y/2));
						didCoinMove = true;
					}
	                break;
	            case MotionEventActions.Up:  // Einde aanraking  
	            case MotionEventActions.Cancel:
					if (button_wrapper != null) {							
	                    var hit = hitTest(new_button);
	                    var spaardoel = FindValue(hit, button.value);
	                    // A drop counts only when the finger is lifted over one of the four goal
	                    // areas that holds a goal not yet reached. Anything else, a cancelled drag
	                    // too, sends the coin back.
	                    if ((e.Event.Action == MotionEventActions.Up) && (hit != -1) && (spaardoel != null) && (!spaardoel.spaardoelBereikt))
	                    {
							// The goal's amount is raised at once, but stored only when the
							// animation ends.
							spaardoel.ingelegd += button.value;

							AnimationSet animationSet = new AnimationSet(true);
							RotateAnimation rotate = new RotateAnimation(0f,180f,Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f);
							rotate.Duration = 300;
							ScaleAnimation scaleAnim = new ScaleAnimation(
										1.0f, 0.0f, // Start and end values for the X axis scaling
										1.0f, 0.0f, // Start and end values for the Y axis scaling
										Dimension.RelativeToSelf, 0.5f, // Pivot point of X scaling
										Dimension.RelativeToSelf, 0.5f); // Pivot point of Y scaling
							scaleAnim.Duration = 300;

							animationSet.AddAnimation(rotate);
							animationSet.AddAnimation(scaleAnim);
							new_button.StartAnimation(animationSet);

							// Change sound!
							if (button.value < 5)
								soundhelper.PlaySound(SoundIDS.CoinDropId);
							else
								soundhelper.PlaySound(SoundIDS.PaperDropId);

							// After the spin and shrink, the overlay is cleared on a later
							// message, the button reappears and the slot's fragment at hit - 1
							// shows the new amount. The matching count in moneyDivide drops by
							// one, the goal is saved and the counts reach the profile and buttons.
							// Last, a fresh split is compared; if it differs, buttonKleinerMaken
							// is enabled.
							animationSet.AnimationEnd += (object obj, Animation.AnimationEndEventArgs anim_event) =>
							{
								new Handler().Post(new Java.Lang.Runnable(clearOverlay));
								button.Visibility = ViewStates.Visible;

								// Get Fragment and update savings info
								var fragmentid = list_objects[hit - 1];

									// Every unit with the dropped value loses one; getMoneyDivide
									// holds one unit per value, so one count changes.
									foreach (var item in moneyDivide) {
										if (item.waarde == button.value) {
											item.aantal--;
										}
									}

									// The cast holds because renderSpaardoel puts a
									// SaveForItemFragment in every slot whose position has a goal,
									// and a drop is only accepted where FindValue found one.
									var fragment = (SaveForItemFragment)FragmentManager.FindFragmentById(fragmentid);
									fragment._spaardoel = spaardoel;
									fragment.UpdateSaveGoal(false);										

	                            BusinessLogic.Instance.UpdateSpaardoel(spaardoel);
	                            updateDivideProfile();

								if (divideMoney(true)) {
									buttonKleinerMaken.Enabled = true;
									textViewKleinMaken.SetTextColor(Resources.GetColor(Resource.Color.black_kidsg));
								}
							};
	                    }
						else
						{
							int[] stoppos = new int[2];							
							new_button.GetLocationOnScreen (stoppos);							

							// A tap without movement removes the copy at once instead of animating
							// it back.
							if (!didCoinMove) {
								
								button_wrapper.Visibility = ViewStates.Gone;
								button.Visibility = ViewStates.Visible;

								new Handler().Post(new Java.Lang.Runnable(updateMoney)); 

								FrameLayout layout = this.Activity.FindViewById<FrameLayout>(Resource.Id.overlay);
								layout.RemoveView(button_wrapper);

								new_button = null;
								button_wrapper = null;

							} else{ 

								// Moves the copy from where it was released back to where it first
								// appeared, by the negative of the distance between the two.
								TranslateAnimation back = new TranslateAnimation(
									0,
									(stoppos[0] - this.start_position[0]) * (-1),
									0,
									(stoppos[1] - this.start_position[1]) * (-1));

								back.Duration = 200;
								button_wrapper.StartAnimation (back);

								back.AnimationEnd += (object a, Animation.AnimationEndEventArgs b) => {

									button_wrapper.Visibility = ViewStates.Gone;
									button.Visibility = ViewStates.Visible;

									new Handler().Post(new Java.Lang.Runnable(updateMoney)); 

									FrameLayout layout = this.Activity.FindViewById<FrameLayout>(Resource.Id.overlay);
									layout.RemoveView(button_wrapper);

									new_button = null;
									button_wrapper = null;
								};
							}

							// Played for every release that is not a drop, tap or cancel alike.
							soundhelper.PlaySound (SoundIDS.CoinBackId);
						}
					}
	                break;
	        }
	    }
		/// <summary>
		/// Posted after a drop so the copy is removed on a later message; clearing both fields ends
		/// the drag state so the next Down is accepted.
		/// </summary>
		private void clearOverlay()
		{
			overlay.RemoveView(button_wrapper);
			new_button = null;
			button_wrapper = null;
		}
	    /// <summary>
	    /// Pushes the ten profile counts to the buttons and refreshes the labels; does nothing
	    /// while profiel is null, as after SetDemoMode.
	    /// </summary>
	    private void updateMoney()
	    {
	        if (profiel != null)
	        {
	            button5Cent.SetAmount(profiel.aantal5cent);
	            button10Cent.SetAmount(profiel.aantal10cent);
	            button20Cent.SetAmount(profiel.aantal20cent);
				button50Cent.SetAmount(profiel.aantal50cent);

	            button1Euro.SetAmount(profiel.aantal1euro);
	            button2Euro.SetAmount(profiel.aantal2euro);
	            button5Euro.SetAmount(profiel.aantal5euro);

	            button10Euro.SetAmount(profiel.aantal10euro);
	            button20Euro.SetAmount(profiel.aantal20euro);
				button50Euro.SetAmount(profiel.aantal50euro);

	            setMoneyLabels();
	        }
	    }
	    #endregion Touch events
	    #region Fragment management
	    /// <summary>
	    /// Pops one back-stack entry; any exception is dropped so callers carry on.
	    /// </summary>
	    private void popFragment()
	    {
	        try
	        {
	            FragmentManager.PopBackStack();
	        }
	        catch
	        {
	        }
	    }

	    /// <summary>
	    /// Puts one slot's fragment in place: the first goal with this position, or a
	    /// SafeForFragment that knows the position. An exception is logged with the position and
	    /// message, and the slot keeps its old fragment.
	    /// </summary>
	    private void renderSpaardoel(int resource, int position, List<Spaardoel> list)
	    {
			try{
				Fragment item = null;
				foreach (var spaardoel in list)
				{
					if (spaardoel.positie == position)
					{
						item = new SaveForItemFragment(spaardoel, this);
						break;
					}
				}

				if (item == null)
				{
					item = new SafeForFragment(position, this);
				}
				FragmentManager.BeginTransaction().Replace(resource, item).Commit();
			}
			catch (Exception e) {
				Android.Util.Log.Error(TAG, string.Format("rederSpaardoel({0},{1}) throws ", position.ToString(), e.Message));
			}
	    }	    
	    #endregion Fragment management

		/// <summary>
		/// Loads regular and bold typefaces from assets and applies them to the footer text views,
		/// the regular ones first, then the bold.
		/// </summary>
		private void setFontFooter(View v)
		{
			Typeface MyriadProRegular = Typeface.CreateFromAsset(this.Activity.Assets, "fonts/MyriadPro-Regular.otf");			
			TextView textViewSpaarpot = v.FindViewById<TextView>(Resource.Id.textview_spaarpot);
			TextView textView5cent = v.FindViewById<TextView>(Resource.Id.savings);
			TextView textView5euro = v.FindViewById<TextView>(Resource.Id.textview_5euro);
			FontManager.SetFont(textViewSpaarpot, MyriadProRegular,MyriadProRegular,MyriadProRegular);
			FontManager.SetFont(textView5cent, MyriadProRegular,MyriadProRegular,MyriadProRegular);
			FontManager.SetFont(textView5euro, MyriadProRegular,MyriadProRegular,MyriadProRegular);

			Typeface MyriadProBold = Typeface.CreateFromAsset(this.Activity.Assets, "fonts/MyriadPro-Bold.otf");
			TextView textViewBedragEnvelop = v.FindViewById<TextView>(Resource.Id.tekst_gesloten_envelop);
			TextView textViewSpaarpotBedrag = v.FindViewById<TextView>(Resource.Id.textview_spaarpot);
			TextView textViewSpaarpotBedragVerdeel = v.FindViewById<TextView>(Resource.Id.textview_inspaarpotjes);
			TextView textViewInspaarpotjes = v.FindViewById<TextView>(Resource.Id.textview_inspaarpotjes);
			TextView textView10cent = v.FindViewById<TextView>(Resource.Id.textview_10cent);
			FontManager.SetFont(textViewBedragEnvelop, MyriadProBold,MyriadProBold,MyriadProBold);
			FontManager.SetFont(textViewSpaarpotBedrag, MyriadProBold,MyriadProBold,MyriadProBold);
			FontManager.SetFont(textViewSpaarpotBedragVerdeel, MyriadProBold,MyriadProBold,MyriadProBold);
			FontManager.SetFont(textViewInspaarpotjes, MyriadProBold,MyriadProBold,MyriadProBold);
			FontManager.SetFont(textView10cent, MyriadProBold,MyriadProBold,MyriadProBold);
		}
	}
}
