using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;
using System.Collections.Generic;
using Jeugdsparen_Common;
using System;
using Android.Hardware;
using nl.velnonix.kidsgeldwijs.main.fragments;
using Android.Graphics;
using Android.Graphics.Drawables;
using nl.velnonix.kidsgeldwijs.main;
using nl.velnonix.kidsgeldwijs.main.helpers;
using Android.Views.InputMethods;
using Android.Text;
using nl.velnonix.kidsgeldwijs.main.interfaces;
using nl.velnonix.kidsgeldwijs.login.interfaces;
using nl.velnonix.kidsgeldwijs.login.activities;

namespace nl.velnonix.kidsgeldwijs.login.fragments
{
	/// <summary>
	/// CreateVaultFragment
	/// The Create VaultFragment is responsible for creating the profiles
	/// </summary>
	public class CreateVaultFragment : Fragment, ImagePickerCallback 
	{
		private View view;
		private Profiel profile;
		private Drawable originalBackground;
		private DatePickerDialogFragment datePickerFragment;
		private ImageButton makePhotoButton;
		private ImageButton chooseImageButton;
		private ImageButton chooseGalleryImageButton;
		private ImageButton selectedImageButton;
		private ImagePhotoFragment imagePhotoFragment;
		private ImageDefaultFragment imageDefaultFragment;
		private ImageGalleryFragment imageGalleryFragment;
		private ImageCropFragment imageCropFragment;
		private EditText vaultName;
		private EditText birthDate;
		private EditText vaultCodeNrOne;
		private EditText vaultCodeNrTwo;
		private EditText vaultCodeNrThree;
		private EditText vaultCodeNrFour;
		private TextView selectedImageText;
		private ImageButton isParentCheck;
		private ImageButton isHintActiveCheck;
		private ImageButton save;
		private ImageButton delete;
		private ImageButton editImage;
		private View imagesLayout;
		private string profilePicturePath;
		private FooterCallback callback;
		private bool isEditMode;
		private bool parentExists;
		private bool isName;
		private bool isBirthdate;
		private bool isVaultNrOne;
		private bool isVaultNrTwo;
		private bool isVaultNrThree;
		private bool isVaultNrFour;
		private DateTime birthDateToDate;
		private VaultCallback vaultCallback;

		/// <summary>
		/// This value indicates whether the hints are set at the creation
		/// </summary>
		public bool isHintActive { get; set; }
		public bool isParent { get; set; }

		// Default constructor
		public CreateVaultFragment() { }
		
		/// <summary>
		/// Constructor if a parent already exists and is current parent
		/// </summary>
		/// <param name="parentExists">Indication if a parent exists</param>
		/// <param name="parentIsChecked">Indication if the current parent is a parent</param>
		public CreateVaultFragment(bool _parentExists, bool _parentIsChecked)
		{
			parentExists = _parentExists;
			isParent = _parentIsChecked;
		}
		
		public CreateVaultFragment(bool _parentExists, bool _parentIsChecked, VaultCallback _vaultCallback)
		{
			parentExists = _parentExists;
			isParent = _parentIsChecked;
			vaultCallback = _vaultCallback;
		}
		
		/// <summary>
		/// Constructor if this is edit mode
		/// </summary>
		/// <param name="_callback">Callback to communicate with the parent</param>
		public CreateVaultFragment(FooterCallback _callback)
		{
			// Definding a callback interface to communicate with parent
			callback = _callback;
			isEditMode = true;
		}
		
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}
		
		public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
		{
			// Creates the view
			base.OnCreateView(inflater, grp, bundle);
			view = inflater.Inflate(Resource.Layout.login_vault_create_changeprofile, grp, false);

			// Set font for all elements within the view
			FontManager.SetFont((ViewGroup) view);

			// Get the headline and introduction elements
			TextView headline = view.FindViewById<TextView>(Resource.Id.profile_introheadline);

			// Define the profile depending on editing state of fragment
			if (isEditMode)
			{
				// Edit mode always works on the profile of the currently logged-in user id.
				int profileId = Global.GetUserId(Activity);

				profile = BusinessLogic.Instance.GetProfiel(profileId);
				headline.SetText(Resource.String.profile_createprofileheadlineeditmode);
			} else
			{
				// Create temporary profile
				profile = BusinessLogic.Instance.CreateNewProfiel();
				headline.SetText(Resource.String.profile_createprofileheadlinecreatemode);
			}
			
			// Toggle soft input mode
			Activity.Window.SetSoftInputMode(SoftInput.AdjustPan);
			
			// Get an reference to the vaultName EditText element
			vaultName = view.FindViewById<EditText>(Resource.Id.vaultinput_name);
			vaultName.FocusChange += (a, b) =>
			{
				hidePopupsWhileEditting();
			};
			vaultName.EditorAction += doneEditVaultName;
			
			// Get an reference to the birthdate EditText element
			birthDate = view.FindViewById<EditText>(Resource.Id.vaultinput_birthdate);
			Global.HideKeyboard(Activity, view);
			// 'Birthdate selection' for Honeycomb and higher
			// This code creates an alertdialog with a datepicker element
			if(Android.OS.Build.VERSION.Release.StartsWith("3.")) {
				birthDate.Click += (a, b) =>
				{
					Global.HideKeyboard(Activity, view);
					if(datePickerFragment == null) {
						DateTime currentDate = DateTime.Parse ("01-01-2006");
						if (isEditMode){
							currentDate = profile.geboorteDatum;  
						}
						datePickerFragment = new DatePickerDialogFragment( currentDate  );
						datePickerFragment.EventDateSet += newBirthDate;
					}
					// Pops up with an animation at the center
					// Using this since Datepicker does not work properly with animations
					if(Popup.Instance.isVisible)
					{
						Popup.Instance.DisposeAll();
						Popup.Instance.isVisible = false;
					} 
					if(!datePickerFragment.isShown) 
					{
						datePickerFragment.Show(FragmentManager, null);
						datePickerFragment.isShown = true;
					}

				};
			} else {			
				birthDate.Touch += (a, b) =>
				{
					Global.HideKeyboard(Activity, view);
					if(datePickerFragment == null) {
						DateTime currentDate = DateTime.Parse ("01-01-2006");
						if (isEditMode){
							currentDate = profile.geboorteDatum;  
						}
						datePickerFragment = new DatePickerDialogFragment( currentDate  );
						datePickerFragment.EventDateSet += newBirthDate;
					}
					// Pops up with an animation at the center
					// Using this since Datepicker does not work properly with animations
					if(Popup.Instance.isVisible)
					{
						Popup.Instance.DisposeAll();
						Popup.Instance.isVisible = false;
					} 
					if(!datePickerFragment.isShown) 
					{
						datePickerFragment.Show(FragmentManager, null);
						datePickerFragment.isShown = true;
						// Touch fires several times for one gesture (down, move, up). isShown
						// stays true for 500 ms so the same touch does not open the dialog again;
						// resetDatePickerBool then re-enables it.
						view.PostDelayed(resetDatePickerBool, 500);
					}
				};
			}
			
			// Get an reference to the vaultcodeOne EditText element
			vaultCodeNrOne = view.FindViewById<EditText>(Resource.Id.vaultcode_one);
			vaultCodeNrOne.FocusChange += (a, b) =>
			{
				hidePopupsWhileEditting();
			};
			vaultCodeNrOne.TextChanged += (a, b) =>
			{
				// One digit per box: as soon as a box holds a character, focus moves to the next
				// box.
				if(vaultCodeNrOne.Text.Length == 1)
				{
					vaultCodeNrTwo.RequestFocus();
				}
			};
			
			// Get an reference to the vaultcodeTwo EditText element
			vaultCodeNrTwo = view.FindViewById<EditText>(Resource.Id.vaultcode_two);
			vaultCodeNrTwo.FocusChange += (a, b) =>
			{
				hidePopupsWhileEditting();
			};
			vaultCodeNrTwo.TextChanged += (a, b) =>
			{
				if(vaultCodeNrTwo.Text.Length == 1)
				{
					vaultCodeNrThree.RequestFocus();
				}
			};
			
			// Get an reference to the vaultcodeThree EditText element
			vaultCodeNrThree = view.FindViewById<EditText>(Resource.Id.vaultcode_three);
			vaultCodeNrThree.FocusChange += (a, b) =>
			{
				hidePopupsWhileEditting();
			};
			vaultCodeNrThree.TextChanged += (a, b) =>
			{
				if(vaultCodeNrThree.Text.Length == 1)
				{
					vaultCodeNrFour.RequestFocus();
				}
			};
			
			// Get an reference to the vaultcodeFour EditText element
			vaultCodeNrFour = view.FindViewById<EditText>(Resource.Id.vaultcode_four);
			vaultCodeNrFour.FocusChange += (a, b) =>
			{
				hidePopupsWhileEditting();
			};
			vaultCodeNrFour.TextChanged += (a, b) =>
			{
				if(vaultCodeNrFour.Text.Length == 1)
				{
					// The last digit ends code entry, so the keyboard is closed instead of moving
					// focus.
					Global.HideKeyboard(Activity, view);
					vaultCodeNrFour.ClearFocus();
				}
			};
			
			// Save the original editText background
			originalBackground = vaultCodeNrOne.Background;
			
			// Get reference to the parentCheck element 
			isParentCheck = view.FindViewById<ImageButton>(Resource.Id.vault_parent_check);
			if(isParent) {
				isParentCheck.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.vault_button_check_on));	
			} else {
				isParentCheck.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.vault_button_check_off));	
			}
			isParentCheck.Click += (a, b) =>
			{
				Global.HideKeyboard(Activity, view);
				if(!isParent) {
					isParent = true;	
					isParentCheck.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.vault_button_check_on));
				} else {
					isParent = false;	
					isParentCheck.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.vault_button_check_off));	
				}
			};
					
			// Get reference to the hints check element 
			isHintActive = true;
			isHintActiveCheck = view.FindViewById<ImageButton>(Resource.Id.vault_enabled_hints);
			isHintActiveCheck.Click += (a, b) =>
			{
				Global.HideKeyboard(Activity, view);
				if(isHintActive) {
					isHintActive = false;	
					// The "check_on" drawable is shown when hints are switched off, and
					// "check_off" when they are on. The edit-mode setup below follows the same
					// mapping.
					isHintActiveCheck.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.vault_button_check_on));
				} else {
					isHintActive = true;	
					isHintActiveCheck.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.vault_button_check_off));	
				}
			};
			
			// Get the selectedImageText TextView element
			selectedImageText = view.FindViewById<TextView>(Resource.Id.vault_imageitem_selected_text);
			
			// Get the editImage Imagebutton element and the imagesLayout element
			editImage = view.FindViewById<ImageButton>(Resource.Id.vault_imageitem_selected_edit);
			imagesLayout = view.FindViewById(Resource.Id.vault_imageitems_layout);
			
			// Get the makePhotoButton from the view and assign event
			makePhotoButton = view.FindViewById<ImageButton>(Resource.Id.makephoto);
			makePhotoButton.SetImageDrawable(Global.GetImageWithGlow(Activity, Resources.GetDrawable(Resource.Drawable.imagepicker_camera)));
			// Camera required to make photo
			if(Android.Hardware.Camera.NumberOfCameras > 0 ) {
				makePhotoButton.Click += (a, b) =>
				{
					Global.HideKeyboard(Activity, view);
					// Hide current popups. Prevents keyboard not closing properly
					Popup.Instance.DisposeAll();
					
					// Loads new ImagePhotoFragment
					clearSubFragments();
					imagePhotoFragment = new ImagePhotoFragment(this, Global.ImageType.VaultAvatar);
					FragmentManager.BeginTransaction().Replace(Resource.Id.vault_imagepickroot, imagePhotoFragment).AddToBackStack(null).Commit();
				};
			} else {
				makePhotoButton.Enabled = false;
			}
			
			// Get the chooseImageButton from the view and assign event
			chooseImageButton = view.FindViewById<ImageButton>(Resource.Id.chooseimage);
			chooseImageButton.SetImageDrawable(Global.GetImageWithGlow(Activity, Resources.GetDrawable(Resource.Drawable.imagepicker_choose)));
			chooseImageButton.Click += (a, b) =>
			{
				Global.HideKeyboard(Activity, view);
				// Hide current popups. Prevents keyboard not closing properly
				Popup.Instance.DisposeAll();
					
				// Loads new ImageDefaultFragment
				clearSubFragments();
				imageDefaultFragment = new ImageDefaultFragment(this, Global.ImageType.VaultAvatar);
				FragmentManager.BeginTransaction().Replace(Resource.Id.vault_imagepickroot, imageDefaultFragment).AddToBackStack(null).Commit();
			};
			
			// Get the chooseGalleryImageButton from the view and assign event
			chooseGalleryImageButton = view.FindViewById<ImageButton>(Resource.Id.choosegallery);
			chooseGalleryImageButton.SetImageDrawable(Global.GetImageWithGlow(Activity, Resources.GetDrawable(Resource.Drawable.imagepicker_gallery)));
			chooseGalleryImageButton.Click += (a, b) =>
			{
				Global.HideKeyboard(Activity, view);
				// Hide current popups. Prevents keyboard not closing properly
				Popup.Instance.DisposeAll();
					
				// Loads new ImageGalleryFragment
				clearSubFragments();
				imageGalleryFragment = new ImageGalleryFragment(this, Global.ImageType.VaultAvatar);
				FragmentManager.BeginTransaction().Replace(Resource.Id.vault_imagepickroot, imageGalleryFragment).AddToBackStack(null).Commit();
			};
			
			// Get the selectedImageButton from the view and assign event
			selectedImageButton = view.FindViewById<ImageButton>(Resource.Id.vault_imageitem_selected);
			selectedImageButton.Click += (a, b) =>
			{
				Global.HideKeyboard(Activity, view);
				// Hide current popups. Prevents edit Imagebutton overlapping
				Popup.Instance.DisposeAll();
				toggleImagePickerElements(true);
			};			
						
			// When there already exists a parent, don't show the is parent option
			if(parentExists) {
				isParentCheck.Visibility = ViewStates.Invisible;
				view.FindViewById<TextView>(Resource.Id.vault_parent_text).Visibility = ViewStates.Invisible;
			}
			
			// When in edit mode, set edittextfields etc.
			if (isEditMode) 
			{
				// Get vaultcode numbers
				string pin = profile.pin;
				// The stored pin must have at least four characters, or the indexing into
				// pinNumbers below throws. Only the first four are shown; any extra characters are
				// dropped from the boxes.
				Char[] pinNumbers = pin.ToCharArray();
				
				// Set text from profile
				vaultName.Text = profile.naam;
				birthDate.Text = profile.geboorteDatum.ToShortDateString();
				birthDateToDate = profile.geboorteDatum;
				// isParent is loaded here for display only. In edit mode saveProfile does not
				// write it back.
				isParent = profile.ouder;
				isHintActive = profile.hints;
				vaultCodeNrOne.Text = pinNumbers[0].ToString();
				vaultCodeNrTwo.Text = pinNumbers[1].ToString();
				vaultCodeNrThree.Text = pinNumbers[2].ToString();
				vaultCodeNrFour.Text = pinNumbers[3].ToString();
				
				// Set image check button image
				if (!profile.hints) {
					isHintActiveCheck.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.vault_button_check_on));	
				} else {
					isHintActiveCheck.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.vault_button_check_off));	
				}
				
				// Set current image in the profile image button
				if(profile.foto != null && profilePicturePath == null) 
				{
				 	// In edit mode the stored picture is shown as if already cropped. This also
				 	// sets profilePicturePath, so an unchanged save keeps the same path.
				 	OnImageReturned(profile.foto, false);
				}
				
				// When there already exists a parent, don't show the is parent option
				isParentCheck.Visibility = ViewStates.Invisible;
				view.FindViewById<TextView>(Resource.Id.vault_parent_text).Visibility = ViewStates.Invisible;
				
				// Show the delete profile option
				delete = view.FindViewById<ImageButton>(Resource.Id.deleteprofile);
				delete.Visibility = ViewStates.Visible;
				TextView deleteText = view.FindViewById<TextView>(Resource.Id.deleteprofile_text);
				deleteText.Visibility = ViewStates.Visible;
				
				// Assign the delete click event
				delete.Click += (a, b) =>
				{
					Global.HideKeyboard(Activity, view);
						// Hide current popups. Prevents delete popup to be closed selecting 'no'
						Popup.Instance.DisposeAll();

					// Loads overlay fragment with deletefragment inside
					Fragment nextFragment = new OverlayFragment(new DeleteVaultFragment(profile));
					// The delete screen is wrapped in an overlay. It goes on the back stack under
					// "Edit Profile", so going back returns to this screen.
					FragmentManager.BeginTransaction().Replace(Resource.Id.layout_parent, nextFragment).AddToBackStack("Edit Profile").Commit();
				};
			}
			
			// Track Google Analytics Page
			if( ((Activity as LoginActivity).GA != null ) ) 
			{
				if (isEditMode){
					(Activity as LoginActivity).GA.Track_App_Page("Scherm - Bewerken Profiel");
				} else {
					(Activity as LoginActivity).GA.Track_App_Page("Scherm - Maak Profiel");	
				}
			}
			
			// Get the save button and assign save event
			save = view.FindViewById<ImageButton>(Resource.Id.save);
			save.Click += (a, b) =>
			{
				// Start validating
				startValidating();
				Global.HideKeyboard(Activity, view);
				
				// Check if all variables are validated
				if( isName && isBirthdate && isVaultNrOne && isVaultNrTwo && isVaultNrThree && isVaultNrFour ) {
					// Create vault code
					string vaultCode = (vaultCodeNrOne.Text).ToString() + (vaultCodeNrTwo.Text).ToString() + (vaultCodeNrThree.Text).ToString() + (vaultCodeNrFour.Text).ToString();
					
					// Save profile with all the values
					saveProfile(profile, (vaultName.Text).ToString(), birthDateToDate, vaultCode);	
				}
			};
			
			return view;
		}
		
		/// <summary>
		/// redefines the DatePickerFragment shown boolean after the 500ms
		/// </summary>
		private void resetDatePickerBool()
		{
			// Guarded because the delayed reset can run before any picker has been created.
			if(datePickerFragment != null) datePickerFragment.isShown = false;
		}

		private void clearSubFragments()
		{
			// An open picker was added with its own back-stack entry, so it is popped, not removed.
			if(imagePhotoFragment != null && imagePhotoFragment.IsAdded) FragmentManager.PopBackStack();
			if(imageDefaultFragment != null && imageDefaultFragment.IsAdded) FragmentManager.PopBackStack();
			if(imageGalleryFragment != null && imageGalleryFragment.IsAdded) FragmentManager.PopBackStack();
			if(imageCropFragment != null && imageCropFragment.IsAdded) FragmentManager.PopBackStack();

			// The pop is only queued, not executed. Running it on the next loop pass lets it
			// finish before the GC.Collect call, and the references are nulled right away.
			view.Post(()=>{
				FragmentManager.ExecutePendingTransactions();
				System.GC.Collect();
			});

			imagePhotoFragment = null;
			imageDefaultFragment = null;
			imageGalleryFragment = null;
			imageCropFragment = null;
		}
		
		public void OnImageReturned(string picturePath, bool needsCropping)
		{
			// Get Google Analytics State
			if( ((Activity as LoginActivity).GA != null ) ) 
			{
				// Defines the event variables
				if ( imagePhotoFragment != null ) {
					(Activity as LoginActivity).GA.Track_App_Event( "Profiel", "Foto gemaakt", "Foto gemaakt");
				} else if ( imageDefaultFragment != null ) {
					(Activity as LoginActivity).GA.Track_App_Event( "Profiel", "Avatar gekozen", "Avatar gekozen");
				} else if ( imageGalleryFragment != null ) {
					(Activity as LoginActivity).GA.Track_App_Event( "Profiel", "Gallerij afbeelding gekozen", "Gallerij afbeelding gekozen");
				}
			}

			// The analytics event above depends on which picker sub-fragment is still set. The
			// returning picker pops its own back-stack entry, so the references are only nulled.
			imagePhotoFragment = null; imageDefaultFragment = null; imageGalleryFragment = null; imageCropFragment = null;
			
			// If cropping is needed, useful to see the image insde a frame
			if(needsCropping) 
			{
				// Loads new ImageCropFragment
				view.Post(()=>{
					imageCropFragment = new ImageCropFragment(this, picturePath, Global.ImageType.VaultAvatar);
					FragmentManager.BeginTransaction().Replace(Resource.Id.vault_imagepickroot, imageCropFragment).AddToBackStack(null).Commit();
				});
			}
			// Other wise the image seems to have been cropped, so just show it
			else
			{
				profilePicturePath = picturePath;
				
				// Checks if path exists. If this is the saving from the cropping/material created 			
				if (profilePicturePath != null && System.IO.File.Exists(profilePicturePath + "_border_normal.png")) {
					view.Post(()=>{
						// Create image object
						Android.Media.ExifInterface originalPhoto = new Android.Media.ExifInterface(profilePicturePath);
						int orientationPhoto = originalPhoto.GetAttributeInt(Android.Media.ExifInterface.TagOrientation, 1);
						BitmapFactory.Options options = new BitmapFactory.Options();
							options.InPurgeable = true;
							options.InInputShareable = true;
						Bitmap croppedImage = BitmapFactory.DecodeFile(profilePicturePath + "_border_normal.png", options);
						
						// Set new image in image select button and hides edit button
						selectedImageButton.SetImageBitmap(croppedImage);
						selectedImageButton.SetScaleType(ImageView.ScaleType.FitCenter);
						toggleImagePickerElements(false);
					});
				}
			}
		}
		
		public void OnImageReturned(string picturePath, bool needsCropping, string placeholder)
		{
			
		}
		
		/// <summary>
		/// Toggles the visibility of the image select buttons and the selected image button
		/// </summary>
		/// <param name="showImagePickerElements"></param>
		private void toggleImagePickerElements(bool showImagePickerElements)
		{
			// Show and hide buttons depending on given bool
			ViewStates imageVisibilityState, editVisibilityState;
			if(showImagePickerElements)
			{
				imageVisibilityState = ViewStates.Visible;
				editVisibilityState = ViewStates.Invisible;
				
				// Hide current imageEditButton
				editImage.Visibility = ViewStates.Invisible;
			} else {
				imageVisibilityState = ViewStates.Invisible;
				editVisibilityState = ViewStates.Visible;
				
				// Show current imageEditButton
				editImage.Visibility = ViewStates.Visible;
			}
			
			// Set image all visibilities
			imagesLayout.Visibility = imageVisibilityState;
			selectedImageButton.Visibility = editVisibilityState;
			selectedImageText.Visibility = editVisibilityState;
			
			// When showing the imagepicker, remove the path
			if(showImagePickerElements)
			{
				// Opening the picker again forgets the new path. A save before a new image is
				// chosen then keeps profile.foto as it was, or falls back to the generated default
				// when foto is null.
				profilePicturePath = null;
			}
		}
		
		/// <summary>
		/// Callback from the datepickerFragment when a new date is selected
		/// Updates birthday text
		/// </summary>
		/// <param name="source"></param>
		/// <param name="date"></param>
		private void newBirthDate(object source, DateTime date)
		{
			birthDateToDate = date;
			birthDate.Text = date.ToShortDateString();
			datePickerFragment.date = date;
			datePickerFragment.isShown = false;
			Global.HideKeyboard(Activity, view);			
			vaultCodeNrOne.RequestFocus();
			InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
			// The keyboard is forced open after a date is picked, so the user can go straight on
			// to typing the pin in the first box.
			imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
		}
		
		/// <summary>
		/// Handling the edittext Done button click 
		/// Loads the datepicker for selecting a birthday and moves focus to the pincode field
		/// Events for done vary per device
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void doneEditVaultName(object sender, TextView.EditorActionEventArgs e)
		{
			// Only the Done action opens the date picker. Other editor actions are ignored.
			if(e.ActionId == ImeAction.Done) {
				// Set focus to next field
				birthDate.RequestFocus();
				
				// Define birthday
				if(datePickerFragment == null) {
					DateTime currentDate = DateTime.Parse ("01-01-2006");
					if (isEditMode){
						currentDate = profile.geboorteDatum;  
					}
					datePickerFragment = new DatePickerDialogFragment( currentDate  );
					datePickerFragment.EventDateSet += newBirthDate;
				}

				// Opens birthdaypicker
				datePickerFragment.Show(FragmentManager, null);
			}
		}
		
		/// <summary>
		/// Validating the given input fields to check if all fields are filled properly.
		/// Fields with an error will get a red border and an error message poput shows below 
		/// </summary>
		private void startValidating()
		{
			// Hide current popups. Prevents keyboard not closing properly
			Popup.Instance.DisposeAll();
			// Cleared first so that the first invalid field in top-to-bottom order gets the popup.
			// The isVisible checks below then stop later fields from opening another one.
			Popup.Instance.isVisible = false;

			// Set background to default for all fields
			vaultName.SetBackgroundDrawable(originalBackground);
			birthDate.SetBackgroundDrawable(originalBackground);
			vaultCodeNrOne.SetBackgroundDrawable(originalBackground);
			vaultCodeNrTwo.SetBackgroundDrawable(originalBackground);
			vaultCodeNrThree.SetBackgroundDrawable(originalBackground);
			vaultCodeNrFour.SetBackgroundDrawable(originalBackground);
			
			// Vault Name Validation
			if( string.IsNullOrWhiteSpace((vaultName.Text).ToString()) ) {
				// Shows error state and poput
				this.vaultName.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.input_field_error));
				isName = false;
				
				// Show popup if isn't showing any other popups
				if(!Popup.Instance.isVisible)
					Popup.Instance.Display(Activity, vaultName, Popup.PopupPosition.LeftTop, Resource.String.profile_errorname, true);
			} else {
				isName = true;
			}
			
			// VaultBirthdate Validation
			if( string.IsNullOrWhiteSpace((birthDate.Text).ToString()) ) {
				// Shows error state and poput
				this.birthDate.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.input_field_error));
				isBirthdate = false;
				
				// Show popup if isn't showing any other popups
				if(!Popup.Instance.isVisible)
					Popup.Instance.Display(Activity, birthDate, Popup.PopupPosition.LeftBottom, Resource.String.profile_errorbirthdate, true);
			} else {
				isBirthdate = true;
			}
			
			// VaultCodeNrOne Validation
			if( string.IsNullOrWhiteSpace((vaultCodeNrOne.Text).ToString()) ) {
				// Shows error state and poput
				this.vaultCodeNrOne.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.input_field_error));
				isVaultNrOne = false;
				
				// Show popup if isn't showing any other popups
				if(!Popup.Instance.isVisible)
					Popup.Instance.Display(Activity, vaultCodeNrFour, Popup.PopupPosition.LeftBottom, Resource.String.profile_errorvaultcode, true);
			} else {
				isVaultNrOne = true;
			}
			
			// VaultCodeNrTwo Validation
			if( string.IsNullOrWhiteSpace((vaultCodeNrTwo.Text).ToString()) ) {
				// Shows error state and poput
				this.vaultCodeNrTwo.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.input_field_error));
				isVaultNrTwo = false;
				
				// Show popup if isn't showing any other popups
				if(!Popup.Instance.isVisible)
					Popup.Instance.Display(Activity, vaultCodeNrFour, Popup.PopupPosition.LeftBottom, Resource.String.profile_errorvaultcode, true);
			} else {
				isVaultNrTwo = true;
			}
			
			// VaultCodeNrThree Validation
			if( string.IsNullOrWhiteSpace((vaultCodeNrThree.Text).ToString()) ) {
				// Shows error state and poput
				this.vaultCodeNrThree.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.input_field_error));
				isVaultNrThree = false;
				
				// Show popup if isn't showing any other popups
				if(!Popup.Instance.isVisible)
					Popup.Instance.Display(Activity, vaultCodeNrFour, Popup.PopupPosition.LeftBottom, Resource.String.profile_errorvaultcode, true);
			} else {
				isVaultNrThree = true;
			}
			
			// VaultCodeNrFour Validation
			if( string.IsNullOrWhiteSpace((vaultCodeNrFour.Text).ToString()) ) {
				// Shows error state and poput
				this.vaultCodeNrFour.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.input_field_error));
				isVaultNrFour = false;
				
				// Show popup if isn't showing any other popups
				if(!Popup.Instance.isVisible)
					Popup.Instance.Display(Activity, vaultCodeNrFour, Popup.PopupPosition.LeftBottom, Resource.String.profile_errorvaultcode, true);
			} else {
				isVaultNrFour = true;
			}
		}
		
		/// <summary>
		/// Hide current popups. Prevents keyboard not closing properly
		/// </summary>
		private void hidePopupsWhileEditting()
		{
			InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
			// Popups are only dismissed while the keyboard is accepting text. Focus changes
			// without an active input leave them open.
			if(imm.IsAcceptingText && Popup.Instance.isVisible)
			{
				Popup.Instance.DisposeAll();
				Popup.Instance.isVisible = false;
			}
		}
		
		/// <summary>
		/// Saves the temporary profile
		/// </summary>
		/// <param name="profile">Profile object</param>
		/// <param name="name">Username</param>
		/// <param name="birthDate">Birthdate</param>
		/// <param name="vaultCode">VaultCode (Pincode)</param>
		private void saveProfile(Profiel profile, string name, DateTime birthDate, string vaultCode )
		{
			bool isFirst = false;
			
			// Assign values
			profile.naam = name;
			profile.geboorteDatum = birthDate;
			profile.pin = vaultCode;
			
			// Only when creating... parent should not be changed when editting
			if(!isEditMode) 
			{
				profile.ouder = isParent;
				profile.kind = !isParent;
			}
			profile.hints = isHintActive;
			
			// Create dummy data if this profile is new
			if (profile.Id == -1) 
			{
				profile.spaarpotTotaleWaarde = 10;
				isFirst = true;
			}
			
			// If there is a new profile picture save it, if there isnt any and the profile has no picture then load the default image
			if (profilePicturePath != null && System.IO.File.Exists(profilePicturePath + "_border_normal.png")) {
				profile.foto = profilePicturePath;	
			} else if(profile.foto == null) {
				// With no new picture and no stored one, a default image is built from the choose
				// icon in orange and blue. This ensures a saved profile always has a foto.
				BitmapFactory.Options options = new BitmapFactory.Options();
				options.InPurgeable  = true; // Tells system to inpurge if needed
				options.InInputShareable = true;
				Bitmap originalBitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.imagepicker_choose, options);
				List<Color> palette = new List<Color>( new Color[] { Resources.GetColor(Resource.Color.orange), Resources.GetColor(Resource.Color.blue) });
				
				profile.foto = ImageParser.GetItemImageFromBitmap(originalBitmap, palette);
			}
			
			// Update BusinessLogic with profile, saves new profile or updates existing one
			BusinessLogic.Instance.UpdateProfiel(profile);
			
			// VaultAdded fires only for a newly stored profile. It also requires the constructor
			// that takes a VaultCallback.
			if(isFirst && vaultCallback != null) {
				vaultCallback.VaultAdded(profile);
			}
			
			// Do next actions depending on state
			if (isEditMode) 
			{
				// Update footer when needed
				callback.UpdateFooterProfile();	
			} else 
			{
				// Create messages for the created profile
				if(profile.ouder) {
					// Create welcome message all of the childs
					List<Profiel> kids = BusinessLogic.Instance.GetProfielenKind();
					foreach(Profiel kid in kids) {
						Bericht kidMessage = BusinessLogic.Instance.CreateBericht();
							kidMessage.bericht = string.Format( Resources.GetString(Resource.String.boodschappen_nieuweOuder), profile.naam);
							kidMessage.profielId = kid.Id;
							kidMessage.plaatje = profile.foto;
							kidMessage.verzondenDatum = System.DateTime.Now;
						BusinessLogic.Instance.UpdateBericht(kidMessage, false);
					}
				}
				Bericht vaultMessage = BusinessLogic.Instance.CreateBericht();
					// In create mode isParent equals profile.ouder, because both were set from it
					// a few lines above.
					if(isParent) {
						vaultMessage.bericht = string.Format( Resources.GetString(Resource.String.boodschappen_nieuwProfielOuder), profile.naam);
					} else {
						vaultMessage.bericht = string.Format( Resources.GetString(Resource.String.boodschappen_nieuwProfielKind), profile.naam);
					}
					vaultMessage.profielId = profile.Id;
					vaultMessage.verzondenDatum = System.DateTime.Now;
					vaultMessage.plaatje = profile.foto;
				BusinessLogic.Instance.UpdateBericht(vaultMessage, true);
				
				// Add placeholder spaarproject
				Spaardoel saveGoal = BusinessLogic.Instance.CreateNewSpaardoel(1);
					saveGoal.naam = Resources.GetString(Resource.String.createvault_placeholder_name);
					saveGoal.waarde = 5.95;
					saveGoal.profielId = profile.Id;
					saveGoal.bereiktOp = System.DateTime.Now;
					BitmapFactory.Options options = new BitmapFactory.Options();
						options.InPurgeable  = true; // Tells system to inpurge if needed
						options.InInputShareable = true;
					Bitmap originalBitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.imageitem_shoes, options);
					List<Color> palette = new List<Color>( new Color[]{ Resources.GetColor(Resource.Color.orange)});
				saveGoal.foto = ImageParser.GetItemImageFromBitmap(originalBitmap, palette);
				BusinessLogic.Instance.UpdateSpaardoel(saveGoal);
				
				// Track Google Analytics Event
				if( ((Activity as LoginActivity).GA != null ) ) 
				{
					if(profile.ouder) { 
						(Activity as LoginActivity).GA.Track_App_Event( "Profiel", "Profiel aangemaakt (Ouder)", "Profiel aangemaakt (Ouder)");
					} else { 
						(Activity as LoginActivity).GA.Track_App_Event( "Profiel", "Profiel aangemaakt (Kind)", "Profiel aangemaakt (Kind)");
					}
				}
			}
			
			// Clear this fragment
			FragmentManager.BeginTransaction().Remove(this).Commit();
			FragmentManager.PopBackStack();
		}
	}
}
