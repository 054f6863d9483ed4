/*
 * Shows hint and message popups as separate windows placed next to an anchor view, through one
 * shared instance. Each Display overload inflates the popup layout, wires its close button and
 * passes it to InitPopup. InitPopup checks whether the user still wants hints, records which hints
 * were shown, fills and styles the text, and hands the layout to AddPopup. AddPopup arranges the
 * arrow, close button and body for the chosen side, adds the window at a first estimated size, and
 * corrects height and position once after the first layout pass. DisposeAll and ToggleVisibility
 * act on every layout kept in the shared list.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Jeugdsparen_Common;
using System.Collections;
using Java.Lang;
using nl.velnonix.kidsgeldwijs.main.interfaces;
using Android.Graphics;
using System.Runtime;
using Android.Runtime;
using Android.Util;
using Console = System.Console;

namespace nl.velnonix.kidsgeldwijs.main.helpers
{
    public class Popup
    {
        /// <summary>
        /// The single shared instance, created on the first read of Instance; the private
        /// constructor leaves no other way to get one.
        /// </summary>
        private static Popup _instance = null;
        /// <summary>
        /// Read only by the Display overload with title and button resources, which subscribes its
        /// OnCustomButtonClick to the custom button, so it must be set before that call whenever
        /// the button resource is not -1.
        /// </summary>
        public IOnPopupButtonClickHandler ClickHandler;
        /// <summary>
        /// Holds every layout that passed the show checks in InitPopup. A layout closed by its own
        /// button is removed from the window but stays here, which is why DisposeAll catches
        /// IllegalArgumentException.
        /// </summary>
        private ArrayList listPopup;
        /// <summary>
        /// Replaced by every Display call and used by the close handlers, HideTips, DisposeAll and
        /// GetLocation, so popups opened earlier also use the latest context.
        /// </summary>
        private Context context;
        /// <summary>
        /// Text size in sp for the title and description, 14 unless a caller changes it before
        /// Display.
        /// </summary>
        public float FontSize;
        /// <summary>
        /// Names the side of the anchor the popup sits on; GetLocation and AddPopup switch on the
        /// integer value.
        /// </summary>
        public enum PopupPosition
        {
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 3,
            BottomRight = 4,
            LeftTop = 5,
            LeftBottom = 6,
            CenterInScreen = 7
        }

        private Popup()
        {
            listPopup = new ArrayList();
            FontSize = 14f;
        }

        /// <summary>
        /// Set to true by InitPopup once a popup is added; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool isVisible { get; set; }

        public static Popup Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Popup();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Displays the specified context.
        /// </summary>
        /// <param name="_context">The parent context.</param>
        /// <param name="_element">the element, the popup will be position in relation to.</param>
        /// <param name="_position">The position.</param>
        /// <param name="_id">The string id to be displayed inside the popup.</param>
        public void Display(Context _context, View _element, PopupPosition _position, int _id, bool _hideCheckbox, params Java.Lang.Object[] values)
        {

            this.context = _context;

            // The context must be an Activity, since its LayoutInflater and WindowManager are
            // used.
            LayoutInflater vi = ((Activity)_context).LayoutInflater;


            // Inflated with no parent, because the layout becomes its own window in AddPopup
            // rather than part of the activity's view tree.
            RelativeLayout ll = (RelativeLayout)vi.Inflate(Resource.Layout.popup, null);

            ImageButton ib = ll.FindViewById<ImageButton>(Resource.Id.popup_close_button);
            // The handler reads the context field, not _context, when it runs.
            ib.Click += delegate
            {
                ((Activity)context).WindowManager.RemoveView(ll);
            };

            InitPopup(ll, _element, _position, _id, _hideCheckbox, values);

        }

        /// <summary>
        /// Displays the specified context.
        /// </summary>
        /// <param name="_context">The parent context.</param>
        /// <param name="_element">the element, the popup will be position in relation to.</param>
        /// <param name="_position">The position.</param>
        /// <param name="_id">The string id to be displayed inside the popup.</param>
        public void Display(Context _context, View _element, PopupPosition _position, int _id, bool _hideCheckbox)
        {

            this.context = _context;

            LayoutInflater vi = ((Activity)_context).LayoutInflater;


            RelativeLayout ll = (RelativeLayout)vi.Inflate(Resource.Layout.popup, null);

            ImageButton ib = ll.FindViewById<ImageButton>(Resource.Id.popup_close_button);
            ib.Click += delegate
            {
                ((Activity)context).WindowManager.RemoveView(ll);
            };

            // An empty value array makes InitPopup set the string by id, without formatting.
            InitPopup(ll, _element, _position, _id, _hideCheckbox, new Java.Lang.Object[] { });

        }

        public void Display(Context _context, View _element, PopupPosition _position, int _id, int _titleResource, int _buttonResource, bool _hideCheckBox)
        {

            this.context = _context;

            LayoutInflater vi = ((Activity)_context).LayoutInflater;

            RelativeLayout ll = (RelativeLayout)vi.Inflate(Resource.Layout.popup, null);

            ImageButton ib = ll.FindViewById<ImageButton>(Resource.Id.popup_close_button);
            // A button resource of -1 hides the close button; any other value becomes its image
            // and sends its clicks to ClickHandler instead of closing the popup.
            if (_buttonResource == -1)
            {
                ib.Visibility = ViewStates.Gone;
            }
            else
            {
                ib.SetImageResource(_buttonResource);
                ib.Click += ClickHandler.OnCustomButtonClick;
            }

            TextView tv = ll.FindViewById<TextView>(Resource.Id.popup_title);
            tv.SetTextSize(ComplexUnitType.Sp, FontSize);
            tv.SetText(_titleResource);
            InitPopup(ll, _element, _position, _id, _hideCheckBox, new Java.Lang.Object[] { });

        }


        private void InitPopup(RelativeLayout ll, View _element, PopupPosition _position, int _id, bool _hideCheckbox, Java.Lang.Object[] values)
        {
            // Hints stay on when no user id is stored (-1) or no profile is found for it.
            bool displayHints = true;
            int userId = Global.GetUserId(context);

            if (userId != -1)
            {
                Profiel user = BusinessLogic.Instance.GetProfiel(userId);

                if (user != null)
                {
                    displayHints = user.hints;
                }
            }

            // The resource name of the string id, together with the user id, is the key that marks
            // a hint as already shown.
            string popupIdName = context.Resources.GetResourceName(_id);
            // With _hideCheckbox true both checks are skipped and nothing is recorded, so such a
            // popup appears on every call; a hint appears once per user and not at all while that
            // user's hints are off.
            if (BusinessLogic.Instance.GetPopupShown(popupIdName, userId) && !_hideCheckbox)
            {
                // DON'T DISPLAY
                return;
            }
            else if (!displayHints && !_hideCheckbox)
            {
                // DON'T DISPLAY
                return;
            }
            if (!_hideCheckbox)
            {
                // Recorded before the popup is shown, so a second Display of the same string id
                // for this user returns early at the check above.
                PopupShown popupShown = new PopupShown(popupIdName, userId);
                BusinessLogic.Instance.InsertPopupShown(popupShown);
            }

            // Added before AddPopup, so a popup that fails to be added to the window is still in
            // the list.
            listPopup.Add(ll);

            // With format values the string is built by GetString with them as format arguments;
            // without, the resource text is set directly.
            if (values.Length == 0)
            {
                ll.FindViewById<TextView>(Resource.Id.popup_desc).SetText(_id);
            }
            else
            {
                ll.FindViewById<TextView>(Resource.Id.popup_desc).Text = context.GetString(_id, values);
            }

            ll.FindViewById<TextView>(Resource.Id.popup_desc).SetTextSize(ComplexUnitType.Sp, FontSize);
            // Loads a custom font from the app assets and applies it through FontManager to the
            // whole layout.
            Typeface customTypeface = Typeface.CreateFromAsset(context.Assets, "fonts/MyriadPro-Light.otf");
            FontManager.SetFont(ll, customTypeface, customTypeface, customTypeface);

            // Hide check box - because it's not a tip
            if (_hideCheckbox)
            {
                // Non-hint popups hide the show-again row, since they have no hint setting to
                // change.
                ll.FindViewById<RelativeLayout>(Resource.Id.popup_show_again).Visibility = ViewStates.Gone;
            }

            // Toggling the check box switches the hints setting of the current user.
            ImageButton check_box = ll.FindViewById<ImageButton>(Resource.Id.popup_hide);
            // Wired even when the row is hidden; HideTips flips the stored hints setting of the
            // current user.
            check_box.Click += HideTips;

            // The anchor, layout and position go on to AddPopup, which builds the window
            // parameters and adds the view.
            AddPopup(context, _element, ll, _position);
            isVisible = true;
        }


        /// <summary>
        /// Selected means hints are off. Each click flips both the check box and the stored
        /// setting. Popups already open stay on screen. With no stored user there is no setting,
        /// so the click changes nothing, as hints then stay on.
        /// </summary>
        private void HideTips(object sender, System.EventArgs e)
        {
            int userId = Global.GetUserId(context);
            Profiel stored_user = BusinessLogic.Instance.GetProfiel(userId);
            if (stored_user == null)
            {
                return;
            }

            ImageButton check_box = (ImageButton)sender;

            if (check_box.Selected)
            {
                stored_user.hints = true;
                check_box.Selected = false;
            }
            else
            {
                stored_user.hints = false;
                check_box.Selected = true;
            }

            BusinessLogic.Instance.UpdateProfiel(stored_user);
        }

        public void DisposeAll()
        {
            foreach (RelativeLayout ll in listPopup)
            {
                try
                {
                    ((Activity)context).WindowManager.RemoveView(ll);
                }
                catch (IllegalArgumentException e)
                {
                    Console.WriteLine(e.Message);
                }
            }

            listPopup.Clear();
        }

        public void ToggleVisibility(bool show)
        {
            foreach (RelativeLayout ll in listPopup)
            {
                try
                {
                    if (show)
                    {
                        ll.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        ll.Visibility = ViewStates.Invisible;
                    }
                }
                catch (IllegalArgumentException e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// Adds the popup to the UI.
        /// </summary>
        /// <param name="_context">The parent context.</param>
        /// <param name="_element_to_position">The element to position.</param>
        /// <param name="_element_to_show">The element to show.</param>
        /// <param name="_position">The position.</param>
        private void AddPopup(Context _context, View _element_to_position, View _element_to_show, PopupPosition _position)
		{
			// A fixed first estimate of 400 by 300 dp; the height is replaced once the real layout
			// has been measured.
			int popupWidth = Global.DpToPx(_context, 400);
			int popupHeight = Global.DpToPx(_context, 300);

			int[] location = new int[2];
            try
            {
                _element_to_position.GetLocationInWindow(location);
            }
            catch (System.Exception) { }
            ImageView popup_arrow = _element_to_show.FindViewById<ImageView>(Resource.Id.popup_arrow);

			// The arrow is fixed at 40 by 40 dp in every position.
			RelativeLayout.LayoutParams popup_arrow_params = new RelativeLayout.LayoutParams(Global.DpToPx(_context, 40), Global.DpToPx(_context, 40));

			RelativeLayout rl_popup = _element_to_show.FindViewById<RelativeLayout>(Resource.Id.popup);
			RelativeLayout.LayoutParams popup_params = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

			RelativeLayout popup_close_button = _element_to_show.FindViewById<RelativeLayout>(Resource.Id.popup_close_button_layout);
			RelativeLayout.LayoutParams popup_close_button_params = new RelativeLayout.LayoutParams(Global.DpToPx(_context, 40), Global.DpToPx(_context, 40));

			// Computed with the estimated height, then recomputed in the layout listener below.
			location = GetLocation((int)_position, popupWidth, popupHeight, _element_to_position, _context);

			// Each case places the close-button block, which holds the arrow, on the side facing
			// the anchor and mirrors or flips the arrow to point at it. The -6 margins are raw
			// pixels that make the body overlap that block so the arrow joins it. For TopLeft, the
			// block sits below the body at the right edge and the arrow is mirrored horizontally.
			switch ((int)_position)
			{
				case (int)PopupPosition.TopLeft:
					popup_close_button_params.AddRule(LayoutRules.AlignParentRight);
					popup_close_button_params.AddRule(LayoutRules.Below, Resource.Id.popup);
					popup_params.SetMargins(0, 0, 0, -6);
					popup_arrow.ScaleX = -1f;
					popup_close_button_params.SetMargins(0, 0, Global.DpToPx(_context, 8), 0);
					break;
				case (int)PopupPosition.TopRight:
					popup_arrow_params.AddRule(LayoutRules.AlignParentLeft);
					popup_close_button_params.AddRule(LayoutRules.Below, Resource.Id.popup);
					popup_params.SetMargins(0, 0, 0, -6);
					popup_arrow.ScaleY = -1;
					popup_arrow.ScaleX = -1;
					popup_close_button_params.SetMargins(Global.DpToPx(_context, 8), 0, 0, 0);
					break;
				case (int)PopupPosition.BottomLeft:
					popup_close_button_params.AddRule(LayoutRules.AlignParentRight);
					popup_params.AddRule(LayoutRules.Below, Resource.Id.popup_close_button_layout);
					popup_params.SetMargins(0, -6, 0, 0);
					popup_close_button_params.SetMargins(0, 0, Global.DpToPx(_context, 8), 0);
					break;
				case (int)PopupPosition.BottomRight:
					popup_arrow_params.AddRule(LayoutRules.AlignParentLeft);
					popup_arrow.ScaleY = -1f;
					popup_params.SetMargins(0, -6, 0, 0);
					popup_params.AddRule(LayoutRules.Below, Resource.Id.popup_close_button_layout);
					popup_close_button_params.SetMargins(Global.DpToPx(_context, 8), 0, 0, 0);
					break;
				case (int)PopupPosition.LeftTop:
					popup_arrow.Rotation = 0f;
					popup_params.SetMargins(-6, 0, 0, 0);
					popup_params.AddRule(LayoutRules.RightOf, Resource.Id.popup_close_button_layout);
					popup_close_button_params.SetMargins(0, Global.DpToPx(_context, 8), 0, 0);
					break;
				case (int)PopupPosition.LeftBottom:
					// LeftBottom uses a taller 40 by 46 dp block, aligned to the bottom together
					// with the body.
					popup_close_button_params = new RelativeLayout.LayoutParams(Global.DpToPx(_context, 40), Global.DpToPx(_context, 46));
					popup_arrow.Rotation = 0f;
					popup_arrow.ScaleY = -1f;
					popup_params.SetMargins(-6, 0, 0, 0);
					popup_params.AddRule(LayoutRules.RightOf, Resource.Id.popup_close_button_layout);
					popup_close_button_params.AddRule(LayoutRules.AlignParentBottom);
					popup_params.AddRule(LayoutRules.AlignParentBottom);
					popup_close_button_params.SetMargins(0, Global.DpToPx(_context, 8), 0, 0);
					break;
				// A centred popup has no anchor to point at, so the arrow and close button are
				// hidden.
				case (int)PopupPosition.CenterInScreen:
					popup_arrow.Visibility = ViewStates.Gone;
					popup_close_button.Visibility = ViewStates.Gone;
					break;
			}

            rl_popup.LayoutParameters = popup_params;
            popup_arrow.LayoutParameters = popup_arrow_params;
            popup_close_button.LayoutParameters = popup_close_button_params;

            // With Left and Top gravity, X and Y are pixel offsets from the top left corner,
            // matching the window coordinates from GetLocation.
            WindowManagerLayoutParams wlp = new WindowManagerLayoutParams();
            wlp.X = location[0];
            wlp.Y = location[1];
            wlp.Gravity = GravityFlags.Left | GravityFlags.Top;

            wlp.Height = popupHeight;
            wlp.Width = popupWidth;
            // The popup neither takes focus nor blocks touches outside its own bounds, so the
            // screen behind it stays usable.
            wlp.Flags = WindowManagerFlags.NotFocusable | WindowManagerFlags.NotTouchModal;
            wlp.Format = Android.Graphics.Format.Rgba8888;
            wlp.Type = WindowManagerTypes.SystemAlert;

			((Activity)_context).WindowManager.AddView(_element_to_show, wlp);

			// Captured by the listener below so the size and position are corrected only on the
			// first global layout, not on every later one.
			bool size_known = false;

			ViewTreeObserver observer = _element_to_show.ViewTreeObserver;
			observer.GlobalLayout += (sender, e) =>
			{
				if (!size_known)
				{
					// Real height is the measured body plus 50 dp for the arrow and close button.
					// Top positions then move with it: anchor at y 1000, TopLeft, body 200 px, 50
					// dp at density 2 equal to 100 px, so height is 300 and y becomes 700.
					popupHeight = _element_to_show.FindViewById(Resource.Id.popup).Height + Global.DpToPx(_context, 50);
					location = GetLocation((int)_position, popupWidth, popupHeight, _element_to_position, _context);
					wlp.X = location[0];
					wlp.Y = location[1];
					wlp.Height = popupHeight;
					wlp.Width = popupWidth;

					// A failed update is only written to the console; the window keeps its first
					// estimated size and place.
					try
					{
						((Activity)_context).WindowManager.UpdateViewLayout(_element_to_show, wlp);
					}
					catch (Java.Lang.Exception exception) { Console.WriteLine(exception.Message); }

					size_known = true;
				}
			};
		}

        /// <summary>
        /// Gets the location.
        /// </summary>
        /// <param name="_position">The position.</param>
        /// <param name="popupWidth">Width of the popup.</param>
        /// <param name="popupHeight">Height of the popup.</param>
        /// <param name="_element_to_position">The element to position.</param>
        /// <param name="_context">The context.</param>
        private int[] GetLocation(int _position, int popupWidth, int popupHeight, View _element_to_position, Context _context)
        {
            // Stays at (0, 0) when no anchor is given, so the popup then appears at the top left
            // of the window.
            int[] location = new int[2];
            if (_element_to_position != null)
            {
                _element_to_position.GetLocationInWindow(location);

                // Each case puts the popup's top left corner against the named side of the anchor.
                // For an anchor at (500, 800) sized 100 by 50 with a popup of 800 by 600, TopLeft
                // gives (-300, 200) and BottomRight gives (600, 850).
                switch (_position)
                {
                    case (int)PopupPosition.TopLeft:
                        location[0] = location[0] - popupWidth;
                        location[1] = location[1] - popupHeight;
                        break;
                    case (int)PopupPosition.TopRight:
                        location[0] = location[0] + _element_to_position.Width;
                        location[1] = location[1] - popupHeight;
                        break;
                    case (int)PopupPosition.BottomLeft:
                        location[0] = location[0] - popupWidth;
                        location[1] = location[1] + _element_to_position.Height;
                        break;
                    case (int)PopupPosition.BottomRight:
                        location[0] = location[0] + _element_to_position.Width;
                        location[1] = location[1] + _element_to_position.Height;
                        break;
                    case (int)PopupPosition.LeftTop:
                        location[0] = location[0] + _element_to_position.Width;
                        // The 23 dp shift lines the arrow up with the anchor; LeftTop moves the
                        // popup up from the anchor's bottom edge, LeftBottom moves it down from
                        // where its bottom would meet the anchor's top.
                        location[1] = location[1] + _element_to_position.Height - Global.DpToPx(_context, 23);
                        break;
                    case (int)PopupPosition.LeftBottom:
                        location[0] = location[0] + _element_to_position.Width;
                        location[1] = location[1] - popupHeight + Global.DpToPx(_context, 23);
                        break;
                    case (int)PopupPosition.CenterInScreen:
                        // Centring uses the display size and ignores the anchor's position, though
                        // this code is only reached with a non-null anchor.
                        IWindowManager wm = context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();

                        Display display = wm.DefaultDisplay;

                        // With a display 1080 wide and a popup 800 wide, X is 540 minus 400, which
                        // is 140.
                        location[0] = (display.Width / 2) - (popupWidth / 2);
                        location[1] = (display.Height / 2) - (popupHeight / 2);
                        break;
                }
            }

            return location;
        }
    }
}
