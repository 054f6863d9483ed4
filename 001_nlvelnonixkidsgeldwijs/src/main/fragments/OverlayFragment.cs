using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.main.fragments;
using nl.velnonix.kidsgeldwijs.login.activities;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{
	/// <summary>
	/// Hosts another fragment in a frame over the current screen, with a darkened background that
	/// closes it when tapped.
	/// </summary>
	public class OverlayFragment : Fragment
    {
		private Fragment fragment;
        private int width; // 0 keeps the layout's own size
		private int height;
		private int frameId;
		public bool IsTutorial;

        public OverlayFragment(Fragment fragment)
        {
            this.fragment = fragment;
            this.width = 0;
			this.height = 0;
        }

		public OverlayFragment (Fragment fragment, int width, int height)
		{
			this.fragment = fragment;
			this.width = width;
			this.height = height;
		}

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
        {
            base.OnCreateView(inflater, grp, bundle);

            View view = inflater.Inflate(Resource.Layout.Fragment_Overlay, grp, false);
			FontManager.SetFont ((ViewGroup)view);
			
			// If dynamic width given, set width of RelativeLayout
			if (width > 0 || height > 0)
			{
				RelativeLayout relativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.rlOverlayContentFramer);
				ViewGroup.LayoutParams parms = relativeLayout.LayoutParameters;

				if (width > 0)
				{
					parms.Width = width;
				}

				if (height > 0)
				{
					parms.Height = height;
				}

				relativeLayout.LayoutParameters = parms;
			}

            // Register an on click listener for the background: on click --> removing this fragment out of the screen.
            RelativeLayout background = view.FindViewById <RelativeLayout> (Resource.Id.rlOverlayBackground);
			EventHandler close = (sender, e) =>
			{
				if (IsTutorial)
				{
					// Tutorial overlays assume they are hosted by LoginActivity; any other host
					// makes this cast throw.
					LoginActivity activity = (LoginActivity)Activity;
					activity.ToggleTutorialPopupVisibility(true);
				}
				else
				{
					Popup.Instance.DisposeAll();
				}
				
				int fragmentCount = this.FragmentManager.BackStackEntryCount;
				// Only the top back stack entry is popped, so the overlay must be the last
				// fragment added to the back stack.
				int fragmentId = this.FragmentManager.GetBackStackEntryAt(fragmentCount - 1).Id;
				this.FragmentManager.PopBackStack(fragmentId, PopBackStackFlags.Inclusive);
			};
			background.Click += close;
			// The screen's close button at the top right closes the overlay in the same way.
			view.FindViewById(Resource.Id.close).Click += close;

			// Intercept click events, don't allow the children to receive clicks.
			view.Touch += ConsumeTouch;

            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            // The content fragment is placed during view creation, so recreating the view replaces
            // it again. The frame keeps an id of its own, so an overlay opened from within another
            // overlay fills its own frame and leaves the other's content in place.
            View frame = view.FindViewById(Resource.Id.flOverlayFragment);
            if (frameId == 0)
            {
                frameId = View.GenerateViewId();
            }
            frame.Id = frameId;
            // A view built again (the overlay popped back) takes its content back from the old one.
            if (fragment.IsAdded)
            {
                transaction.Remove(fragment);
            }
            transaction.Replace(frameId, fragment);
            transaction.Commit();

            return view;
        }

		private void ConsumeTouch (object sender, View.TouchEventArgs e)
		{
			// Ignore the touch event
			// The touch event will be consumed in a passive way
		}
	}
}
