/*
 * Inflates a twelve-button keypad and turns each button click into a numeric key code for an
 * IOnKeypadButtonClickedHandler. All buttons share one click handler, which maps the clicked
 * view's id to a KeyValues member and forwards it as an int. The handler comes from the
 * constructor or, if none was given, from the hosting activity when the fragment attaches.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using nl.velnonix.kidsgeldwijs.login.interfaces;
using nl.velnonix.kidsgeldwijs.main.fragments;
using Android.Content;

namespace nl.velnonix.kidsgeldwijs.login.fragments
{
	public class KeyPadBackFragment : GeneralFragment
	{
		/// <summary>
		/// Control keys use negative values, so the codes 0 to 9 equal the digit itself and can
		/// never collide with delete, confirm or unknown.
		/// </summary>
		public enum KeyValues
		{
			KeyUnknown = -3,
			KeyDelete = -2,
			KeyConfirm = -1,
			Key0 = 0,
			Key1 = 1,
			Key2 = 2,
			Key3 = 3,
			Key4 = 4,
			Key5 = 5,
			Key6 = 6,
			Key7 = 7,
			Key8 = 8,
			Key9 = 9
		}
		
		
		private IOnKeypadButtonClickedHandler _buttonHandler;
		
		
		public KeyPadBackFragment ()
		{
		}
		
		/// <summary>
		/// The handler is given here; after the parameterless constructor it is taken from the
		/// activity in OnAttach.
		/// </summary>
		public KeyPadBackFragment (IOnKeypadButtonClickedHandler buttonHandler)
		{
			_buttonHandler = buttonHandler;
		}
		
		public override void OnAttach (Android.App.Activity activity)
		{
			base.OnAttach (activity);
			// A handler passed to the constructor wins; the activity is used only when none was
			// given, and the 'as' cast yields null if the activity does not implement the
			// interface.
			_buttonHandler = _buttonHandler ?? activity as IOnKeypadButtonClickedHandler;
		}
		
		
		public override void OnCreate (Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}
		
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			// The view is not attached to the container here, because the fragment manager adds
			// it.
			View view = inflater.Inflate (Resource.Layout.Fragment_Keypad, container, false);
			SetKeypadClickHandlers (view);
			
			return view;
		}
		
		// Individual button click event handling
		private void SetKeypadClickHandlers (View root)
		{
			// Only ids listed here get the shared click handler, so a new keypad button must be
			// added both here and to the switch below.
			var keypadIds = new int[]
			{
				Resource.Id.imgbtn_pin_1,
				Resource.Id.imgbtn_pin_2,
				Resource.Id.imgbtn_pin_3,
				Resource.Id.imgbtn_pin_4,
				Resource.Id.imgbtn_pin_5,
				Resource.Id.imgbtn_pin_6,
				Resource.Id.imgbtn_pin_7,
				Resource.Id.imgbtn_pin_8,
				Resource.Id.imgbtn_pin_9,
				Resource.Id.imgbtn_pin_backspace,
				Resource.Id.imgbtn_pin_0,
				Resource.Id.imgbtn_pin_enter
			};

			foreach (int keypadId in keypadIds)
			{
				ImageButton imageBtn = root.FindViewById <ImageButton> (keypadId);
				imageBtn.Click += OnKeypadButtonClicked;
			}

		}
		
		// Keypad button event handler
		private void OnKeypadButtonClicked (object sender, EventArgs e)
		{
			if (sender is View)
			{
				View view = (View)sender;
				
				KeyValues keyValue;
				// Any id not listed falls to KeyUnknown; for example, the backspace button maps to
				// KeyDelete and is sent as -2.
				switch (view.Id)
				{
				case Resource.Id.imgbtn_pin_0:
					keyValue = KeyValues.Key0;
					break;
				case Resource.Id.imgbtn_pin_1:
					keyValue = KeyValues.Key1;
					break;
				case Resource.Id.imgbtn_pin_2:
					keyValue = KeyValues.Key2;
					break;
				case Resource.Id.imgbtn_pin_3:
					keyValue = KeyValues.Key3;
					break;
				case Resource.Id.imgbtn_pin_4:
					keyValue = KeyValues.Key4;
					break;
				case Resource.Id.imgbtn_pin_5:
					keyValue = KeyValues.Key5;
					break;
				case Resource.Id.imgbtn_pin_6:
					keyValue = KeyValues.Key6;
					break;
				case Resource.Id.imgbtn_pin_7:
					keyValue = KeyValues.Key7;
					break;
				case Resource.Id.imgbtn_pin_8:
					keyValue = KeyValues.Key8;
					break;
				case Resource.Id.imgbtn_pin_9:
					keyValue = KeyValues.Key9;
					break;
				case Resource.Id.imgbtn_pin_backspace:
					keyValue = KeyValues.KeyDelete;
					break;
				case Resource.Id.imgbtn_pin_enter:
					keyValue = KeyValues.KeyConfirm;
					break;
				default:
					keyValue = KeyValues.KeyUnknown;
					break;
				}
				
				_buttonHandler.OnSafeButtonClicked (this, (int)keyValue);
			}
		}
	}
}
