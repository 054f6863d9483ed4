/*
 * Shows the screen for a savings goal (Spaardoel) that has been reached. The text combines the
 * current user's name, the goal's waarde and naam, and a random tip. hideButtons picks one of two
 * modes for the main button. With it false, the button deletes the goal and reports
 * SaveGoalBought. With it true, the button reports any leftover wisselgeld and pops the overlay.
 * The reset button zeroes ingelegd, clears spaardoelBereikt, saves and calls SavingAdded, and the
 * edit button hands the goal to EditSpaardoel. A close handler is added to the activity's overlay
 * button and removed again in OnDestroyView.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.login.activities;
using nl.velnonix.kidsgeldwijs.main.fragments;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.savings.interfaces;
using Bitmap = Android.Graphics.Bitmap;

namespace nl.velnonix.kidsgeldwijs.savings.fragments
{
    public class SaveGoalReached : Fragment
    {
        private SavingCallback callback;
        private Jeugdsparen_Common.Spaardoel spaardoel;
        private Fragment overlay;
        private View view;
        private ImageView closeOverlayButton;
        /// <summary>
        /// Kept in a field because removing a handler needs the same delegate instance that was
        /// added, which OnDestroyView uses.
        /// </summary>
        private EventHandler closeOverlayClick;
        private string wisselgeld;
        private double _wisselgeld;
        private bool hideButtons;

        public SaveGoalReached(Jeugdsparen_Common.Spaardoel _spaardoel, SavingCallback _callback, double _wisselgeld, bool _hideButtons)
        {
            spaardoel = _spaardoel;
            callback = _callback;
            hideButtons = _hideButtons;
            this._wisselgeld = _wisselgeld;
            
            // Formatted once for SaveGoalPopup, while _wisselgeld keeps the number for the > 0
            // checks; 2.5 becomes 2.50 with the current culture's separators.
            wisselgeld = _wisselgeld.ToString("#,##0.00");
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
        {
            base.OnCreateView(inflater, grp, bundle);
            view = inflater.Inflate(Resource.Layout.saving_goal_reached_fragment, grp, false);
            FontManager.SetFont((ViewGroup)view);
            SetText();
            var UpdateButton = view.FindViewById<ImageButton>(Resource.Id.imageButton_CloseButton);
            var ReloadButton = view.FindViewById<ImageButton>(Resource.Id.btn_reset_goalButton);
            var EditButton = view.FindViewById<ImageButton>(Resource.Id.btn_edit_goalButton);

            // With buttons shown, the main button gets the opened background and both picture
            // layouts are visible; otherwise both layouts are hidden but keep their space.
            if (!hideButtons)
            {
                UpdateButton.SetImageResource(Resource.Drawable.saving_goal_opened_bg);
                view.FindViewById<LinearLayout>(Resource.Id.LayoutEmptyPicture).Visibility = ViewStates.Visible;
                view.FindViewById<LinearLayout>(Resource.Id.Layout_spaardoelPicture).Visibility = ViewStates.Visible;
            }
            else
            {
                view.FindViewById<LinearLayout>(Resource.Id.LayoutEmptyPicture).Visibility = ViewStates.Invisible;
                view.FindViewById<LinearLayout>(Resource.Id.Layout_spaardoelPicture).Visibility = ViewStates.Invisible;
            }
            
            UpdateButton.Click += (sender, e) =>
            {
                // The same button buys the goal in one mode and closes the overlay in the other.
                if (!hideButtons)
                {
                    //Empty savinggoal at buy price.
                    Jeugdsparen_Common.BusinessLogic.Instance.DeleteSpaardoel(spaardoel);

                    // The goal is deleted before the callback hears of it, and this branch does
                    // not pop the overlay itself.
                    callback.SaveGoalBought(spaardoel);

                    if (((LoginActivity)this.Activity).GA != null)
                    {
                        ((LoginActivity)this.Activity).GA.Track_App_Event("Spaardoel", "Spaardoel gekocht", "Spaardoel gekocht");
                    }
                }
                else
                {
                    if (_wisselgeld > 0)
                    {
                        // Leftover wisselgeld is reported only when it is positive.
                        callback.SaveGoalPopup(wisselgeld);
                    }
                    
                    //Close overlay and show main page
                    int count = this.FragmentManager.BackStackEntryCount;
                    int id = this.FragmentManager.GetBackStackEntryAt(count - 1).Id;
                    // Pops the top back stack entry inclusively, the same step the overlay close
                    // handler takes.
                    this.FragmentManager.PopBackStack(id, PopBackStackFlags.Inclusive);
                }
            };

            ReloadButton.Click += (sender, e) =>
            {
                if (((LoginActivity)this.Activity).GA != null)
                {
                    ((LoginActivity)this.Activity).GA.Track_App_Event("Spaardoel", "Spaardoel geleegd", "Spaardoel geleegd");
                }

                // Reset puts the saved amount back to 0 and clears the reached flag before saving,
                // then passes this fragment to SavingAdded.
                spaardoel.ingelegd = 0;
                spaardoel.spaardoelBereikt = false;
                Jeugdsparen_Common.BusinessLogic.Instance.UpdateSpaardoel(spaardoel);
                callback.SavingAdded(this);
            };

            EditButton.Click += (sender, e) =>
            {
                // The goal stays reached unless the form saves another price.
                callback.EditSpaardoel(spaardoel);
            };

            // This close button lives in the overlay around this fragment, not in this fragment's
            // view, so its handler is removed again when this view is destroyed.
            closeOverlayButton = Activity.FindViewById<ImageView>(Resource.Id.iv_CloseButtonOverlay);
            
            closeOverlayClick = (sender, e) =>
            {
                if (_wisselgeld > 0)
                {
                    callback.SaveGoalPopup(wisselgeld);
                }
                
                //Close overlay and show main page
                int count = this.FragmentManager.BackStackEntryCount;
                int id = this.FragmentManager.GetBackStackEntryAt(count - 1).Id;
                this.FragmentManager.PopBackStack(id, PopBackStackFlags.Inclusive);
            };
            // Added each time a view is created here and removed in OnDestroyView, so handlers
            // don't pile up across view recreations.
            closeOverlayButton.Click += closeOverlayClick;
            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Uses the stored delegate; writing the lambda again would create a new delegate that
            // does not match.
            closeOverlayButton.Click -= closeOverlayClick;
        }

        private void SetText()
        {
            var profile = Jeugdsparen_Common.BusinessLogic.Instance.GetProfiel(Global.GetUserId(Activity));
            // The text is filled only when the current user's profile is found; otherwise the
            // layout's own text stays.
            if(profile != null)
            {
                Random rnd = new Random();
                string[] tipStrings = Resources.GetStringArray(Resource.Array.tips_array);
                // rnd.Next(0, Length) returns 0..Length−1, so any tip in the array can be chosen.
                string randomTip = tipStrings[rnd.Next(0, tipStrings.Length)];
            
                TextView Text = view.FindViewById<TextView>(Resource.Id.tv_SaveGoalReached);  
                string reachedTextFormat = Resources.GetString(Resource.String.SaveGoalReachedText);
                    
                // Placeholders: {0} profile naam, {1} goal waarde as "#,##0.00", {2} goal naam,
                // {3} the tip.
                Text.Text = string.Format(reachedTextFormat, new object[] {profile.naam, spaardoel.waarde.ToString("#,##0.00"), spaardoel.naam, randomTip });
            }
        }
    }
}
