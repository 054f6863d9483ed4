using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Graphics;
using Android.Preferences;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.login.helpers;

namespace nl.velnonix.kidsgeldwijs.login.fragments
{
	/// <summary>
	/// Shows up to four masked digits for the PIN being typed and checks them against the selected
	/// profile's stored PIN.
	/// </summary>
	public class PinDisplayFragment : Fragment
	{
		private List<int> _enteredDigits = new List<int>();
		private View _root;
		private readonly int[] _ids = {Resource.Id.txt_pin1, Resource.Id.txt_pin2, Resource.Id.txt_pin3, Resource.Id.txt_pin4};

		public PinDisplayFragment ()
		{
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			_root = inflater.Inflate (Resource.Layout.Fragment_Pin_Display, container, false);
			FontManager.SetFont ((ViewGroup)_root);
			
			//unused click areas -> prevent ghost clicking
			_root.Click += OnNopClick;

			return _root;
		}


		public void OnNopClick (object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Takes in a digit and shows it on the first available pin code TextView.
		/// </summary>
		/// <returns>The amount of digits entered.</returns>
		/// <param name="digit">Digit to enter.</param>
		public int EnterDigit (int digit)
		{
			// A fifth digit is ignored, but the count is still returned so the caller can confirm
			// on four.
			if (_enteredDigits.Count < 4) // Only allow for a maximum pincode
			{
				_enteredDigits.Add (digit); // Add the digit
				UpdateDisplay(_enteredDigits.Count - 1, true);
			}

			return _enteredDigits.Count; // Return the amount of digits entered, for automatically entering confirmation
		}

		private void UpdateDisplay(int index, bool setDigit)
		{
			// The index comes from the digit count, so it always falls within the four ids while
			// at most four digits are held.
			TextView currentDigit = _root.FindViewById<TextView>(_ids[index]);
			if (currentDigit == null)
			{
				return;
			}

			if (setDigit)
			{
				currentDigit.Text = "*";
			}
			else
			{
				currentDigit.Text = string.Empty;
			}
		}

		/// <summary>
		/// Removes the last digit entered
		/// </summary>
		/// <returns><c>true</c>, if the last digit was removed, <c>false</c> when there are no digits to remove.</returns>
		public bool RemoveDigit ()
		{
			if (_enteredDigits.Count > 0) // Can't remove if there are no digits
			{
				int removeIndex = _enteredDigits.Count - 1;
				_enteredDigits.RemoveAt(removeIndex); // Remove last item
				UpdateDisplay(removeIndex, false);
				return true; // Removed last digit
			}

			return false; // No digit was removed, as there were none to remove.
		}

		/// <summary>
		/// Clears the digits.
		/// </summary>
		/// <param name="delayed">Whether clearing should be delayed a little.</param>
		public void ClearAllDigits(bool delayed)
		{
			// Clear internal representation immediately
			_enteredDigits.Clear();
			
			// Do the clear action
			// Digits are cleared at once so new input starts fresh even while the masked stars are
			// still showing during the delay.
			_root.PostDelayed(ClearAction, delayed ? 750 : 0);
		}
		
		private void ClearAction()
		{
			// Digits entered during the delay keep their stars.
			foreach (int textViewId in _ids.Skip(_enteredDigits.Count))
			{
				TextView textView = _root.FindViewById<TextView>(textViewId);
				// All four TextViews must exist in the layout; a missing one throws here, unlike
				// UpdateDisplay which skips it.
				textView.Text = string.Empty;
			}

			ChangeDisplayColor(Resource.Color.Colors_Sand); // Reset color to default
		}
		
		/// <summary>
		/// Confirms the entered pin.
		/// </summary>
		/// <returns><c>true</c> if entered pin is correct, <c>false</c> otherwise.</returns>
		public bool Confirm (int userId)
		{
			bool isCorrect = IsEnteredPincodeCorrect (userId);

			// Set color            
			if (isCorrect)
			{
				ChangeDisplayColor (Resource.Color.Colors_Green);
				// The profile id is only stored after a correct PIN, and Commit writes it
				// synchronously before the login flag is set.
				ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences (Activity);
				ISharedPreferencesEditor editor = prefs.Edit();
				editor.PutInt(Global.SharedKeyProfileId, userId);
				editor.Commit();
				LoginMonitor.Instance.IsLoggedIn = true;
			}
			else
			{
				ChangeDisplayColor (Resource.Color.Colors_Red);

				// Start wiggle animation and clear after it's done
				Animation wiggleAnim = AnimationUtils.LoadAnimation (_root.Context, Resource.Animation.wiggle);
				// Clearing is tied to the end of the wiggle so the red digits stay visible while
				// they shake.
				wiggleAnim.AnimationEnd += OnErrorAnimationEnd;
				// One animation instance is shared by all four views, so its end handler may be
				// raised for each of them.
				foreach (int textViewId in _ids)
				{
					TextView textView = _root.FindViewById<TextView>(textViewId);
					textView.StartAnimation(wiggleAnim);
				}
			}

			return isCorrect;
		}

		/// <summary>
		/// Check whether pincode is correct.
		/// </summary>
		/// <returns><c>true</c> if pincode is correct, <c>false</c> otherwise.</returns>
		private bool IsEnteredPincodeCorrect (int userId)
		{
			Jeugdsparen_Common.Profiel profiel = Jeugdsparen_Common.BusinessLogic.Instance.GetProfiel (userId);
			// A profile without a PIN can never be unlocked.
			if (profiel == null || string.IsNullOrWhiteSpace (profiel.pin))
			{
				return false;
			}
			
			// Digits are joined without separators, so 1, 0, 2, 3 becomes "1023" and leading zeros
			// are kept.
			string enteredPin = string.Join(string.Empty, _enteredDigits);
			return profiel.pin.Equals (enteredPin);
		}

		private void OnErrorAnimationEnd (object sender, Animation.AnimationEndEventArgs e)
		{
			ClearAllDigits (false); // Don't delay the clear
		}

		private void ChangeDisplayColor (int colorResId)
		{
			Color color = Resources.GetColor (colorResId);
			foreach (int textViewId in _ids)
			{
				TextView textView = _root.FindViewById<TextView>(textViewId);
				textView.SetTextColor (color);
			}
		}
	}
}
