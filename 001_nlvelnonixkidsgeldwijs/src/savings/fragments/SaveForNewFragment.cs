/*
 * Builds and runs the form for creating a new saving goal or editing an existing Spaardoel. The
 * form holds a name, an amount split into a whole-part field and a cents field, and a picture
 * chosen through photo, default-image, gallery and crop picker fragments. Each picker replaces
 * fragment_container with its own back-stack entry and reports back through OnImageReturned, which
 * either posts a crop step or loads the picture's "_border_normal.png" file into the preview. The
 * picker fields and savingPicturePath are shared state: clearSubFragments pops any open picker
 * before another opens or before saving. saveSaveGoal validates the form, stores the goal through
 * BusinessLogic, for a new goal sends a Bericht to a parent profile, and finally calls
 * callback.SavingAdded.
 */
using System;
using System.IO;

using Android.App;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Graphics;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs.savings.adapters;
using nl.velnonix.kidsgeldwijs.savings.interfaces;
using nl.velnonix.kidsgeldwijs.main.fragments;
using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.main.interfaces;
using nl.velnonix.kidsgeldwijs.login.activities;

using System.Collections.Generic;


namespace nl.velnonix.kidsgeldwijs.savings.fragments
{
	public class SaveForNewFragment : Fragment, ImagePickerCallback
	{
		/// <summary>
		/// Taken from the name field's background before any attention shape is applied. It is used
		/// to reset all three input fields at the start of each save attempt.
		/// </summary>
		private Drawable originalBackground;

		private ImagePhotoFragment imagePhotoFragment;
		private ImageDefaultFragment imageDefaultFragment;
		private ImageGalleryFragment imageGalleryFragment;
		private ImageCropFragment imageCropFragment;

		private ImageButton chooseGalleryImageButton;
		private ImageButton makePhotoButton;
		private ImageButton chooseImageButton;
		private ImageButton selectedImageButton;
		private ImageButton buttonDelete;

		private ImageButton buttonClear;

		private string savingPicturePath;
		private View view;
		private Bitmap bitmap;
		private double payment;
		private EditText saveGoal;
		private EditText amount_1;
		private EditText amount_2;
		private bool isSaveGoal { get; set; }
		private bool isChorePaymentOne;
		private bool isChorePaymentTwo;

		/// <summary>
		/// Used only when no Spaardoel was passed in; on save it is handed to CreateNewSpaardoel to
		/// create the new goal.
		/// </summary>
		private int position;
		private SavingCallback callback;
		private Spaardoel spaardoel;


		/// <summary>
		/// Constructor for a new goal: spaardoel stays null, so the view hides the delete and clear
		/// layouts and opens with the picker labels shown.
		/// </summary>
		public SaveForNewFragment(int _position, SavingCallback _callback)
		{
			position = _position;
			callback = _callback;
		}

		/// <summary>
		/// Constructor for editing: savingPicturePath starts at the goal's current foto, so saving
		/// without picking a new image keeps that picture when its "_border_normal.png" file
		/// exists.
		/// </summary>
		public SaveForNewFragment(Spaardoel s, SavingCallback _callback)
		{
			spaardoel = s;
			callback = _callback;

			savingPicturePath = spaardoel.foto;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
		{
			base.OnCreateView(inflater, grp, bundle);

			// Return view if we've already created it (eg: orientation change)
			if (view != null) {
				return view;
			}

			view = inflater.Inflate(Resource.Layout.fragment_overlay_savings_saveforitem, grp, false);

			FontManager.SetFont((ViewGroup)view);

			ImageButton avatarButton = view.FindViewById<ImageButton>(Resource.Id.fos_button_take_from_avatar);
			// This id is looked up again for chooseImageButton below, so this glow image belongs
			// to the default-image picker button.
			avatarButton.SetImageDrawable(Global.GetImageWithGlow(Activity, Resources.GetDrawable(Resource.Drawable.default_avatar_fish)));

			ImageButton addTransactionButton = view.FindViewById<ImageButton>(Resource.Id.fos_bnt_save);
			addTransactionButton.Click += delegate {
				saveSaveGoal();
			};

			makePhotoButton = view.FindViewById<ImageButton>(Resource.Id.fos_button_take_photo);
			makePhotoButton.SetImageDrawable(Global.GetImageWithGlow(Activity, Resources.GetDrawable(Resource.Drawable.overlay_button_make_photo)));
			// When the device reports no camera, the button is disabled and no click handler is
			// attached.
			if (Android.Hardware.Camera.NumberOfCameras > 0) {
				makePhotoButton.Enabled = true;
				makePhotoButton.Click += (a, b) => {
					// Pops any picker that is still open first, so each open picker has exactly
					// one back-stack entry.
					clearSubFragments();

					Global.HideKeyboard(Activity, view);
					Popup.Instance.DisposeAll();

					imagePhotoFragment = new ImagePhotoFragment(this, Global.ImageType.SavingsImage);

					FragmentManager.BeginTransaction()
								.Replace(Resource.Id.fragment_container, imagePhotoFragment)
								.AddToBackStack (null)
								.Commit();
				};
			} else {
				makePhotoButton.Enabled = false;
			}

			chooseImageButton = view.FindViewById<ImageButton>(Resource.Id.fos_button_take_from_avatar);
			chooseImageButton.Click += (a, b) => {
				clearSubFragments();

				Global.HideKeyboard(Activity, view);
				Popup.Instance.DisposeAll();

				imageDefaultFragment = new ImageDefaultFragment(this, Global.ImageType.SavingsImage);

				FragmentManager.BeginTransaction()
								.Replace(Resource.Id.fragment_container, imageDefaultFragment)
								.AddToBackStack (null)
								.Commit();
			};

			chooseGalleryImageButton = view.FindViewById<ImageButton>(Resource.Id.fos_button_take_from_gallery);
			chooseGalleryImageButton.SetImageDrawable(Global.GetImageWithGlow(Activity, Resources.GetDrawable(Resource.Drawable.overlay_button_take_from_gallery)));
			chooseGalleryImageButton.Click += (a, b) => {
				clearSubFragments();

				Global.HideKeyboard(Activity, view);
				Popup.Instance.DisposeAll();

				imageGalleryFragment = new ImageGalleryFragment(this, Global.ImageType.SavingsImage);

				FragmentManager.BeginTransaction()
								.Replace(Resource.Id.fragment_container, imageGalleryFragment)
								.AddToBackStack (null)
								.Commit();
			};

			// A second handler on the same button; both run on every click, in the order they were
			// added.
			chooseGalleryImageButton.Click += (a, b) => {
				System.Console.WriteLine ("Gallery Image");
			};

			selectedImageButton = view.FindViewById<ImageButton>(Resource.Id.overlayImage);
			selectedImageButton.Click += (a, b) => {
				Global.HideKeyboard(Activity, view);
				Popup.Instance.DisposeAll();

				// Tapping the preview goes back to the picker labels, and that also clears
				// savingPicturePath.
				toggleImagePickerElements(true);
			};

			// The inputs are looked up only while the fields are unset; the early return above
			// means this code runs once per fragment instance.
			if (saveGoal == null) {
				saveGoal = view.FindViewById<EditText>(Resource.Id.fos_etxt_title);
				amount_1 = view.FindViewById<EditText>(Resource.Id.fos_etxt_payment_1);
				amount_2 = view.FindViewById<EditText>(Resource.Id.fos_etxt_payment_2);
			}
			originalBackground = saveGoal.Background;

			if (spaardoel != null) {
				saveGoal.Text = spaardoel.naam;

				// "0.00" always yields two decimals, and the split accepts '.' or ',' as the
				// culture's separator. For example, 12.5 becomes "12.50", which fills the fields
				// with "12" and "50".
				string val = spaardoel.waarde.ToString("0.00");
				string[] splitVal = val.Split(new char[] {'.', ','});
				amount_1.Text = splitVal[0];
				amount_2.Text = splitVal.Length == 2 ? splitVal[1] : "0";

				buttonDelete = view.FindViewById<ImageButton>(Resource.Id.buttonDelete);
				buttonDelete.Click += (a, b) => {
					Global.HideKeyboard(Activity, view);
					Popup.Instance.DisposeAll();

					// The confirmation receives the same goal and callback; it is pushed under a
					// named back-stack entry instead of a null one.
					SaveForDeleteConfirmation deleteConfirm = new SaveForDeleteConfirmation (spaardoel, callback);
					FragmentManager.BeginTransaction()
								.Replace(Resource.Id.fragment_container, deleteConfirm)
								.AddToBackStack("OverlayDeleteConfirm")
								.Commit();
				};

				buttonClear = view.FindViewById<ImageButton>(Resource.Id.buttonClearOverlay);
				buttonClear.Click += (a, b) => {
					Global.HideKeyboard(Activity, view);
					Popup.Instance.DisposeAll();

					// Resets the goal's progress and stores it at once, without validating or
					// saving the name, amount or picture edited on this form.
					spaardoel.ingelegd = 0;
					spaardoel.spaardoelBereikt = false;
					BusinessLogic.Instance.UpdateSpaardoel(spaardoel);

					callback.SavingAdded(this);
				};

				// Reuses the picture-return path to show the stored picture: it sets
				// savingPicturePath to foto, and if the bordered file exists it loads that file
				// into the preview in a posted callback.
				OnImageReturned (spaardoel.foto, false);
				toggleImagePickerElements (false);
			} else {
				// No saving goal existent => Don't show delete button, but show image selection buttons.
				view.FindViewById<LinearLayout> (Resource.Id.buttonlayout_save_saving_goal).Visibility = ViewStates.Invisible;
				view.FindViewById<LinearLayout> (Resource.Id.clear_overlay_layout).Visibility = ViewStates.Invisible;

				toggleImagePickerElements (true);
			}

			return view;
		}

		private void saveSaveGoal()
		{
			Popup.Instance.DisposeAll();
			// The flag is reset so that the checks below decide afresh whether to show a hint.
			Popup.Instance.isVisible = false;

			saveGoal.SetBackgroundDrawable(originalBackground);
			amount_1.SetBackgroundDrawable(originalBackground);
			amount_2.SetBackgroundDrawable(originalBackground);

			// Check if saving goal given.
			if (string.IsNullOrWhiteSpace(saveGoal.Text.ToString())) {

				saveGoal.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.overlay_shape_square_rounded_attention));
				isSaveGoal = false;

				if (Popup.Instance.isVisible == false) {
					Popup.Instance.Display(Activity, saveGoal, Popup.PopupPosition.LeftTop, Resource.String.hint_order_label, true);
				}
			} else {
				isSaveGoal = true;
			}

			// The cents field is divided by 100 as written. For example, "12" and "50" give 12.50,
			// while "12" and "5" give 12.05.
			float autoPayment = convertPaymentString(amount_1.Text.ToString());
			float decimalPayment = convertPaymentString(amount_2.Text.ToString());
			payment = autoPayment + (decimalPayment / 100);

			// Empty fields count as 0, and an amount of 0 or less fails.
			if (payment <= 0) {
				amount_1.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.overlay_shape_square_rounded_attention));
				amount_2.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.overlay_shape_square_rounded_attention));

				// The two payment flags are always set together, so they act as a single check on
				// the combined amount.
				isChorePaymentOne = false;
				isChorePaymentTwo = false;

				if (Popup.Instance.isVisible == false) {
					Popup.Instance.Display(Activity, amount_2, Popup.PopupPosition.LeftTop, Resource.String.hint_order_payment, true);
				}
			} else {
				isChorePaymentOne = true;
				isChorePaymentTwo = true;
			}

			if (isChorePaymentOne && isChorePaymentTwo && isSaveGoal) {
				// Any open picker is closed before the goal is stored and the callback runs.
				clearSubFragments();

				bool newSpaardoel = false;
				if(spaardoel == null){
					spaardoel = BusinessLogic.Instance.CreateNewSpaardoel(position);
					newSpaardoel = true;
				}

				// If user made a new picture, no default image has been chosen and so savingPicturePath might be 'set',
				// then add that new picture to the transaction request
				if (savingPicturePath != null && File.Exists(savingPicturePath + "_border_normal.png") == true) {
					spaardoel.foto = savingPicturePath;

					// If user didnt take a new picture ('avatar photo'), but saving goal doesn't have a foto, then set a default foto
				} else if(spaardoel.foto == null){

					BitmapFactory.Options options = new BitmapFactory.Options();
                	options.InPurgeable = true;
                	options.InInputShareable = true;
					Bitmap circle = BitmapFactory.DecodeResource(Resources, Resource.Drawable.default_avatar_fish, options);
					List<Color> extraColors = new List<Color>(){ Resources.GetColor(Resource.Color.border_white) };
					// The default image is built from the fish avatar resource, with a white
					// border colour passed as an extra colour.
					spaardoel.foto = ImageParser.GetItemImageFromBitmap(circle, extraColors);
				}

				spaardoel.naam = saveGoal.Text;
				spaardoel.waarde = payment;
				spaardoel.profielId = Global.GetUserId(Activity);
				// A new goal starts empty. An edited goal keeps what was put in, and stays reached
				// only at the price it was reached at; at another price it is checked again.
				if (newSpaardoel) {
					spaardoel.ingelegd = 0;
				}
				// For example, a goal reached with ingelegd 20 and waarde 20 stays reached if
				// saved again at 20, and becomes not reached if saved at 25.
				spaardoel.spaardoelBereikt = spaardoel.spaardoelBereikt && spaardoel.ingelegd == spaardoel.waarde;
				// Set on every successful save, whether or not the goal is reached.
				spaardoel.bereiktOp = DateTime.Now;

				BusinessLogic.Instance.UpdateSpaardoel(spaardoel);

				// Send message to parent
				if(newSpaardoel){
					// Get the parent
					List<Profiel> ouders = BusinessLogic.Instance.GetProfielenOuder();
					if (ouders.Count > 0) {
						// Only the first parent profile returned is notified.
						Profiel ouder = ouders[0];
						Profiel kind = BusinessLogic.Instance.GetProfiel(Global.GetUserId(Activity));

						Bericht b = BusinessLogic.Instance.CreateBericht();
						// The message resource is formatted with the child's profile name first
						// and the goal name second.
						b.bericht = String.Format(Resources.GetString(Resource.String.message_saving), kind.naam, spaardoel.naam);
						b.profielId = ouder.Id;
						b.verzondenDatum = DateTime.Now;
						b.plaatje = spaardoel.foto;
						BusinessLogic.Instance.UpdateBericht(b, true);
					}
				}

				callback.SavingAdded(this);
			}
		}

		/// <summary>
		/// Closes every picker fragment that is currently added by popping the back stack once per
		/// picker. It then drops the references and recycles any held bitmap.
		/// </summary>
		private void clearSubFragments()
		{
			// An open picker was added with its own back-stack entry, so it is popped, not removed.
			if (imagePhotoFragment != null && imagePhotoFragment.IsAdded) {
				FragmentManager.PopBackStack();
			}

			if (imageDefaultFragment != null && imageDefaultFragment.IsAdded) {
				FragmentManager.PopBackStack();
			}

			if (imageGalleryFragment != null && imageGalleryFragment.IsAdded) {
				FragmentManager.PopBackStack();
			}

			if (imageCropFragment != null && imageCropFragment.IsAdded) {
				FragmentManager.PopBackStack();
			}

			// Commit pending fragment transactions
			if (view != null) {
				// The pops above are asynchronous. They are flushed on the next UI pass, not
				// inside the current transaction or callback.
				view.Post (delegate() {
					FragmentManager.ExecutePendingTransactions();
					// Runs right after the flushed pops, which can let the memory of the removed
					// picker views and bitmaps be reclaimed.
					GC.Collect();
				});
			}

			// The fields are cleared after the pops.
			imagePhotoFragment = null;
			imageDefaultFragment = null;
			imageGalleryFragment = null;
			imageCropFragment = null;

			if (bitmap != null) {
				bitmap.Recycle();
				bitmap = null;
			}
		}

		/// <summary>
		/// An empty string gives 0, which the payment check then counts as no amount.
		/// </summary>
		private float convertPaymentString(string paymentText)
		{
			if (string.IsNullOrEmpty(paymentText)) {
				return 0.0f;
			}

			double result = Convert.ToDouble(paymentText);
			return (float) result;
		}

		/// <summary>
		/// Callback from the pickers and the crop fragment. The host activity must be a
		/// LoginActivity, because the cast below throws otherwise.
		/// </summary>
		public void OnImageReturned (string picturePath, bool needsCropping)
		{
			LoginActivity loginActivity = (LoginActivity)Activity;
			// The event tracked depends on which picker field is still set; after cropping, all of
			// these fields are null, so no event is tracked.
			if (loginActivity.GA != null) {
				if (imagePhotoFragment != null) {
					loginActivity.GA.Track_App_Event ("Spaardoel", "Foto gemaakt", "Foto gemaakt");
				} else if (imageDefaultFragment != null) {
					loginActivity.GA.Track_App_Event ("Spaardoel", "Avatar gekozen", "Avatar gekozen");
				} else if (imageGalleryFragment != null) {
					loginActivity.GA.Track_App_Event ("Spaardoel", "Gallerij afbeelding gekozen", "Gallerij afbeelding gekozen");
				}
			}

			// The returning picker pops its own back-stack entry, so the references are only nulled.
			imagePhotoFragment = null;
			imageDefaultFragment = null;
			imageGalleryFragment = null;
			imageCropFragment = null;

			// Cropping starts in a posted callback, so the crop fragment is added after the
			// returning picker's pop.
			if (needsCropping) {
				view.Post(delegate() {
					// Start cropping
					imageCropFragment = new ImageCropFragment(this, picturePath, Global.ImageType.SavingsImage);
					FragmentManager.BeginTransaction()
								.Replace(Resource.Id.fragment_container, imageCropFragment)
								.AddToBackStack (null)
								.Commit();
				});
			} else {
				// A path given without cropping is kept even when its bordered file is missing,
				// but then the preview is not updated.
				savingPicturePath = picturePath;

				if (savingPicturePath != null && File.Exists(savingPicturePath + "_border_normal.png")) {
					view.Post(delegate() {
						BitmapFactory.Options options = new BitmapFactory.Options();
                        options.InPurgeable = true;
                        options.InInputShareable = true;
						Bitmap croppedCircleBitmap = BitmapFactory.DecodeFile(savingPicturePath + "_border_normal.png", options);
						// The decoded bitmap is given straight to the button and is not stored in
						// the bitmap field.
						selectedImageButton.SetImageBitmap(croppedCircleBitmap);
						selectedImageButton.SetScaleType(ImageView.ScaleType.FitCenter);

						toggleImagePickerElements(false);
					});
				}
			}
		}

		/// <summary>
		/// Used by pickers that also provide placeholder text. The hint is set in a posted
		/// callback, after the picture handling above has been queued.
		/// </summary>
		public void OnImageReturned (string picturePath, bool needsCropping, string placeholder)
		{
			OnImageReturned (picturePath, needsCropping);

			view.Post (delegate() {
				// Update placeholder
				saveGoal.Hint = placeholder;
			});
		}

		/// <summary>
		/// Only the three text labels and the preview change visibility. The picker buttons
		/// themselves stay as they are.
		/// </summary>
		private void toggleImagePickerElements(bool showImagePickerElements)
		{
			View galleryText = view.FindViewById(Resource.Id.fragment_meer_opties_ga_naar_galerij_label);
			View makePhotoText = view.FindViewById(Resource.Id.fragment_meer_opties_maak_zelf_foto_label);
			View selectAvatarText = view.FindViewById(Resource.Id.fragment_meer_opties_kies_avatar_label);

			// The three labels follow the picker state, while the preview follows the opposite
			// state.
			ViewStates stateImagePickerElements = showImagePickerElements ? ViewStates.Visible : ViewStates.Invisible;
			ViewStates statePreview = showImagePickerElements ? ViewStates.Invisible : ViewStates.Visible;

			galleryText.Visibility = stateImagePickerElements;
			selectedImageButton.Visibility = statePreview;
			makePhotoText.Visibility = stateImagePickerElements;
			selectAvatarText.Visibility = stateImagePickerElements;

			// If we're going to pick an image, we need to reset the path
			if (showImagePickerElements) {
				savingPicturePath = null;
			}
		}

		/// <summary>
		/// Recycles the bitmap field if it is set, as clearSubFragments does.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();

			// Clean up
			if (bitmap != null) {
				bitmap.Recycle();
				bitmap = null;
			}
		}
	}
}
