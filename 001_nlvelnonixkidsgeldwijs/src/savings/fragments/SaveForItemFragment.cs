/*
 * Displays one savings goal as a card with its name, saved and target amounts, photo, a reached
 * checkmark and a stacked coin bar, and opens an editing overlay when the card or its edit button
 * is tapped. UpdateSaveGoal is the refresh path. It first checks whether the goal has just been
 * reached, and if so it reports this through the callback, stores the goal as reached and messages
 * a parent profile. It then rewrites the texts and image and redraws the bar, which needs the jar
 * image's measured height.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.main;
using System;
using Android.Graphics;
using System.Collections.Generic;
using nl.velnonix.kidsgeldwijs.main.helpers;
using Android.Views;
using nl.velnonix.kidsgeldwijs.main.fragments;
using Android.Content;
using Android.Net;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.savings.interfaces;

namespace nl.velnonix.kidsgeldwijs.savings.fragments
{
	public class SaveForItemFragment : Fragment
	{
		public Spaardoel _spaardoel;
		private View view;
		private OverlayFragment overlay;
		private SavingCallback callback;

		private ImageView SaveForImage = null;

		public SaveForItemFragment(Spaardoel p, SavingCallback _callback)
		{
			_spaardoel = p;
			this.callback = _callback;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
		{
			base.OnCreateView(inflater, grp, bundle);

			try
			{
				view = inflater.Inflate(Resource.Layout.ItemSavingView, grp, false);
				FontManager.SetFont((ViewGroup)view);
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.Message);
			}

			FontManager.SetFont((ViewGroup)view);

			ImageButton button = view.FindViewById<ImageButton>(Resource.Id.itemEditButton);
			if (button != null)
			{
				button.Click += delegate
				{
					Popup.Instance.DisposeAll();
					Edit();
				};
			}

			RelativeLayout area = view.FindViewById<RelativeLayout>(Resource.Id.itemObject);
			if (area != null)
			{
				area.Click += delegate
				{
					Popup.Instance.DisposeAll();
					Edit();
				};
			}

			UpdateSaveGoal();

			return view;
		}

		private void Edit()
		{
			overlay = null;

			// A goal not yet reached opens the edit form, and a reached goal opens the reached
			// screen instead.
			if (!_spaardoel.spaardoelBereikt)
			{
				overlay = new OverlayFragment(new SaveForNewFragment(_spaardoel, this.callback));
			}
			else
			{
				overlay = new OverlayFragment(new SaveGoalReached(_spaardoel, this.callback, 0, false));
			}

			FragmentManager.BeginTransaction().Replace(Resource.Id.overlay_fragment, overlay)
				.AddToBackStack("Overlay").Commit();
		}

		public void UpdateSaveGoal()
		{
			// This form waits for a layout pass before drawing the bar, because the views have no
			// size yet when OnCreateView runs.
			UpdateSaveGoal(true);
		}

		public void UpdateSaveGoal(bool useObserver)
		{
			//Check if the target has been reached
			if (_spaardoel.ingelegd + 0.01 > _spaardoel.waarde && _spaardoel.spaardoelBereikt == false)
			{
				// The 0.01 margin counts a goal as reached within a cent: with waarde 50, ingelegd
				// 49.995 already counts and gives a remainder of -0.005, while ingelegd 60 gives a
				// remainder of 10. The spaardoelBereikt check stops this block from running twice.
				double remainder = _spaardoel.ingelegd - _spaardoel.waarde;
				// The callback gets the remainder before ingelegd is capped to waarde below, so
				// any surplus is only known at this point.
				this.callback.SaveGoalReached(_spaardoel, remainder);

				_spaardoel.ingelegd = _spaardoel.waarde;
				_spaardoel.spaardoelBereikt = true;
				_spaardoel.bereiktOp = DateTime.Now;
				BusinessLogic.Instance.UpdateSpaardoel(_spaardoel);

				//Notify the parent
				List<Profiel> parents = BusinessLogic.Instance.GetProfielenOuder();
				// Only the first parent profile returned gets the message, and with no parent
				// profiles nothing is sent.
				if (parents.Count > 0)
				{
					Profiel parent = parents[0];
					Profiel child = BusinessLogic.Instance.GetProfiel(Global.GetUserId(Activity));

					Bericht message = BusinessLogic.Instance.CreateBericht();
					message.bericht = string.Format(Resources.GetString(Resource.String.saveGoalReachedMessage), child.naam, _spaardoel.naam);
					message.profielId = parent.Id;
					message.plaatje = _spaardoel.foto;
					message.verzondenDatum = DateTime.Now;
					BusinessLogic.Instance.UpdateBericht(message, true);
				}
			}

			TextView name;
			name = view.FindViewById<TextView>(Resource.Id.itemName);
			Global.AutoScaleTextViewTextToWidth(name, _spaardoel.naam, Global.DpToPx(Activity, 225), 10, 18);

			TextView saving;
			saving = view.FindViewById<TextView>(Resource.Id.itemSaving);
			// Amounts use the #,##0.00 pattern, so 1234.5 shows as 1,234.50, with separators taken
			// from the current culture.
			string savingText = "€ " + _spaardoel.ingelegd.ToString("#,##0.00") + " van € " + _spaardoel.waarde.ToString("#,##0.00");
			Global.AutoScaleTextViewTextToWidth(saving, savingText, Global.DpToPx(Activity, 175), 8, 18);

			// The photo is loaded only on the first call where foto is set, and later refreshes
			// keep that image; the file name is foto with _regular.png appended.
			if (SaveForImage == null && _spaardoel.foto != null)
			{
				SaveForImage = view.FindViewById<ImageView>(Resource.Id.itemImage);
				SaveForImage.SetImageURI(Android.Net.Uri.Parse(_spaardoel.foto + "_regular.png"));
			}

			ImageView checkmark = view.FindViewById<ImageView>(Resource.Id.imageCheckmark);

			if (_spaardoel.spaardoelBereikt)
			{
				checkmark.Visibility = ViewStates.Visible;
			}
			else
			{
				checkmark.Visibility = ViewStates.Invisible;
			}

			updateBar(useObserver);
		}

		private void updateBar(bool useObserver)
		{
			if (useObserver)
			{
				bool observerTriggered = false;

				ViewTreeObserver viewTreeObserver = view.ViewTreeObserver;
				viewTreeObserver.GlobalLayout += delegate
				{
					// GlobalLayout can fire on every layout pass, so the flag makes the bar draw
					// only once, on the first pass, when the jar has its height.
					if (!observerTriggered)
					{
						observerTriggered = true;

						fillBar();
					}
				};
			}
			else
			{
				fillBar();
			}
		}

		private void fillBar()
		{
			ImageView barBackground = view.FindViewById<ImageView>(Resource.Id.itemJar);
			RelativeLayout barLayout = view.FindViewById<RelativeLayout>(Resource.Id.barCoinLayout);

			double spaardoelIngelegd = _spaardoel.ingelegd;
			double spaardoelTargetWaarde = _spaardoel.waarde;

			// The bar holds 20 coin slots, and the filled ones are the saved share rounded: waarde
			// 50 and ingelegd 12.5 give 20/50*12.5 = 5, and anything above 20 is capped at 20.
			int maxCoins = 20;
			int savedCoins = (int)Math.Round(((double)maxCoins / spaardoelTargetWaarde) * spaardoelIngelegd);
			savedCoins = savedCoins > maxCoins ? maxCoins : savedCoins;

			double coinHeightWidthRatio = 0.3;
			double coinHeightLayoutRatio = 0.28;

			// An unmeasured jar (height 0) draws nothing. A 200 px jar gives coinWidth 56,
			// coinHeight 16 and Y 184, with each coin 8 px above the last, so the 20th coin sits
			// at 32.
			if (barBackground.Height != 0)
			{
				//Depending on the height of the background we can calculate the coin height and width
				int parentHeight = (int)(barBackground.Height * coinHeightLayoutRatio);

				int coinWidth = parentHeight;
				int coinHeight = (int)(coinWidth * coinHeightWidthRatio);

				int Y = barBackground.Height - coinHeight;

				for (int i = 0; i < maxCoins; i++)
				{
					ImageView imageView = new ImageView(Activity);
					imageView.SetImageResource(Resource.Drawable.barCoinBackground);
					imageView.SetScaleType(ImageView.ScaleType.FitStart);
					imageView.LayoutParameters = new ViewGroup.LayoutParams(coinWidth, coinHeight);
					imageView.SetY(Y - i * (coinHeight / 2));

					barLayout.AddView(imageView);
				}

				// Filled coins are added after the background coins at the same offsets, so they
				// are drawn on top of the lowest slots.
				for (int i = 0; i < savedCoins; i++)
				{
					ImageView imageView = new ImageView(Activity);
					imageView.SetImageResource(Resource.Drawable.barCoinFill);
					imageView.SetScaleType(ImageView.ScaleType.FitStart);
					imageView.LayoutParameters = new ViewGroup.LayoutParams(coinWidth, coinHeight);
					imageView.SetY(Y - i * (coinHeight / 2));

					barLayout.AddView(imageView);
				}
			}
		}
	}
}
