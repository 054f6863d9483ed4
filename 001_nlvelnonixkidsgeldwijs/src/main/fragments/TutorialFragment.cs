/*
 * Runs a step-by-step tutorial as a series of popups over the hosting activity's screen.
 * OnCreateView builds the list of steps, each tied to a view found in the activity, and shows the
 * step at the current index. Each click on the skip button raises the index, notifies the click
 * handler and shows the next step. A shared Popup.Instance does the drawing and reports clicks
 * back to this fragment. The fragment also puts a radial shadow behind the popup, centred on a
 * point stored with each step.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Util;
using Android.Widget;
using Android.Preferences;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views.Animations;
using Java.Lang;
using Jeugdsparen_Common;

using Newtonsoft.Json.Linq;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.main.interfaces;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{
	[Activity(Label = "TutorialFragment")]
	public class TutorialFragment : Fragment, IOnPopupButtonClickHandler
	{
		/// <summary>
		/// Starts at 0 and is not reset in OnCreateView, so a recreated view resumes at the current
		/// step while the step list is rebuilt.
		/// </summary>
		private int tutorialIndex;
		private List<Tutorial> tutorialList;
		private View view;
		IOnPopupButtonClickHandler clickHandler;

		public TutorialFragment() {}

		public TutorialFragment(IOnPopupButtonClickHandler _clickHandler)
		{
			clickHandler = _clickHandler;
		}

		public override void OnAttach(Activity activity)
		{
			base.OnAttach(activity);
			// A handler given to the constructor wins; otherwise the activity is used if it
			// implements the interface, else this stays null.
			clickHandler = clickHandler ?? activity as IOnPopupButtonClickHandler;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}
		
		public override View OnCreateView (LayoutInflater inflater, ViewGroup grp, Bundle bundle)
		{
			
			tutorialList = new List<Tutorial>();
			base.OnCreateView(inflater, grp, bundle);
			view = inflater.Inflate(Resource.Layout.fragment_invisible_tutorial, grp,false);

			FontManager.SetFont((ViewGroup)view);
			// Stays at 20 for every step; DisplayPopup sets it to 14 once the index runs past the
			// last step.
			Popup.Instance.FontSize = 20;

			var skipTutorialButton = view.FindViewById<LinearLayout>(Resource.Id.SkipTutorialButton);
			skipTutorialButton.Click +=(sender, e) => 
			{
				OnCustomButtonClick(sender, e);
			};
			// Steps are shown in the order they are added here. The last two numbers are the
			// gradient centre as fractions of this view's size, so -10 lies outside the usual 0 to
			// 1 range.
			AddTutorialItem(Popup.PopupPosition.TopRight,Activity.FindViewById(Resource.Id.MoneyAmount),Resource.String.tutorial_money_amount_title,Resource.String.tutorial_money_amount_contents,-10,-10);
			AddTutorialItem(Popup.PopupPosition.TopLeft,Activity.FindViewById(Resource.Id.vaultButton),Resource.String.tutorial_vault_button_title,Resource.String.tutorial_vault_button_contents,-10,-10);
			AddTutorialItem(Popup.PopupPosition.TopLeft,Activity.FindViewById(Resource.Id.settingsButton),Resource.String.tutorial_settings_button_title,Resource.String.tutorial_setting_button_contents,-10,-10);
			AddTutorialItem(Popup.PopupPosition.BottomRight,Activity.FindViewById(Resource.Id.ShowGoalButton),Resource.String.tutorial_goal_button_title,Resource.String.tutorial_goal_button_contents,0.2,0.2);
			AddTutorialItem(Popup.PopupPosition.BottomRight,Activity.FindViewById(Resource.Id.ChoreContainerParent),Resource.String.tutorial_chore_container_title,Resource.String.tutorial_chore_container_contents,0.5,0.1);
			AddTutorialItem(Popup.PopupPosition.TopRight,Activity.FindViewById(Resource.Id.ChoreContainerChild),Resource.String.tutorial_chore_container_child_title,Resource.String.tutorial_chore_container_chil_contents,0.3,0.9);
			AddTutorialItem(Popup.PopupPosition.TopLeft,Activity.FindViewById(Resource.Id.vaultButton),Resource.String.tutorial_finished_title,Resource.String.tutorial_finished_contents,-10,-10);
			DisplayPopup(tutorialIndex);
			return view;
		}

		public void ToggleTutorialPopupVisibility(bool show)
		{
			if (show) 
				System.Console.WriteLine ("Unhide");
			else
				System.Console.WriteLine ("Hide");

			Popup.Instance.ToggleVisibility (show);
		}

		public  void OnCustomButtonClick (object sender, EventArgs e)
		{
			// The index is raised before the handler is told, so the handler sees the step about
			// to be shown, not the one just closed.
			tutorialIndex++;
			clickHandler.TutorialIndexChanged (tutorialIndex, this);
			DisplayPopup(tutorialIndex);
		}
		
		/// <summary>
		/// Needed by IOnPopupButtonClickHandler; this fragment does nothing when called this way.
		/// </summary>
		public void TutorialIndexChanged(int index, TutorialFragment _fragment)
		{

		}

		private void AddTutorialItem(Popup.PopupPosition _popupPosition, View _elementToPositionTo, int _titleResource, int _contentResource, double _x, double _y)
		{
			var tutorialItem = new Tutorial (_popupPosition, _elementToPositionTo, _titleResource, _contentResource, _x, _y);
			tutorialList.Add(tutorialItem);
		}

		private void DisplayPopup(int index)
		{
			// An index past the end shows no popup, which ends the tutorial from this fragment's
			// side.
			if (index < tutorialList.Count) 
			{
				FrameLayout homeContainer = Activity.FindViewById<FrameLayout> (Resource.Id.home_content);
				homeContainer.SetBackgroundDrawable (null);
				// Clears the previous step's popup so only one is visible at a time.
				Popup.Instance.DisposeAll ();
				var tutorial = tutorialList [index];

				// Alpha rises from 10 to 100, so the shade gets darker away from the centre point.
				int[] colors = {
					Color.Argb (10, 0, 0, 0),
					Color.Argb (50, 0, 0, 0),
					Color.Argb (100,0,0,0)
				};
		
				var shape = new GradientDrawable (GradientDrawable.Orientation.TopBottom, colors);
				shape.SetShape (ShapeType.Rectangle);
				shape.SetGradientType (GradientType.RadialGradient);
				shape.SetGradientRadius (350);
				shape.SetGradientCenter (tutorial.x, tutorial.y);

				view.SetBackgroundDrawable(shape); 
				Popup.Instance.ClickHandler = this;
				// On the last step, -1 is passed instead of the skip button drawable. With 7 steps
				// that is index 6.
				Popup.Instance.Display (Activity, tutorial.elementToPositionTo, tutorial.popupPosition, tutorial.contentResource, tutorial.titleResource, tutorialIndex == tutorialList.Count - 1 ? -1 : Resource.Drawable.skip_button, true);
			} 
			else 
			{
				Popup.Instance.FontSize = 14;
			}
		}
	}

	/// <summary>
	/// Holds one tutorial step. The gradient centre is stored as float because
	/// GradientDrawable.SetGradientCenter takes floats.
	/// </summary>
	public class Tutorial
	{
		public Popup.PopupPosition popupPosition;
		public View elementToPositionTo;
		public int titleResource;
		public int contentResource;
		public float x;
		public float y;

		public Tutorial(Popup.PopupPosition _popupPosition, View _elementToPositionTo, int _titleResource, int _contentResource, double _x, double _y)
		{
			popupPosition = _popupPosition;
			elementToPositionTo = _elementToPositionTo;
			titleResource = _titleResource;
			contentResource = _contentResource;
			x = (float)_x;
			y = (float)_y;
		}
	}
}
