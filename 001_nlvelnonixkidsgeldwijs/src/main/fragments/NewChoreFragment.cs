using System;
using System.Linq;
using System.IO;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using Jeugdsparen_Common;

using nl.velnonix.kidsgeldwijs.chores.fragments;
using nl.velnonix.kidsgeldwijs.chores.interfaces;
using nl.velnonix.kidsgeldwijs.login.activities;
using nl.velnonix.kidsgeldwijs.main.helpers;
using View = Android.Views.View;
using nl.velnonix.kidsgeldwijs.main.fragments;
using nl.velnonix.kidsgeldwijs.main.interfaces;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{
    /// <summary>
    /// A fragment class representing the New chore form.
    /// </summary>
    public class NewChoreFragment : Fragment, ImagePickerCallback
    {
        /// <summary>
        /// Kept for Post calls and keyboard hiding outside OnCreateView.
        /// </summary>
        private View view;
        /// <summary>
        /// Normal background of the description field. It is used to reset all four fields before
        /// each validation run.
        /// </summary>
        private Android.Graphics.Drawables.Drawable originalBackground;

        private ChoresCallBack callback;

        private ImageButton makePhotoButton;
        private ImageButton chooseImageButton;
        private ImageButton chooseGalleryImageButton;

        private ImageButton selectedImageButton;
        private ImageButton editImage;

        private ImagePhotoFragment imagePhotoFragment;
        private ImageDefaultFragment imageDefaultFragment;
        private ImageGalleryFragment imageGalleryFragment;
        private ImageCropFragment imageCropFragment;

        /// <summary>
        /// Base path of the chosen picture. It is null when none is chosen, or after the pickers
        /// are shown again.
        /// </summary>
        private string choresPicturePath;

        private EditText choreDesc;
        private EditText choreForWho;
        private EditText choreDuckats;
        private EditText choreCents;
        /// <summary>
        /// Set by startValidating and passed to addNewChore only after validation succeeds.
        /// </summary>
        private double payment;

        private TextView selectedImageText;
        private View imagesLayout;

        /// <summary>
        /// Initializes a new instance of the <see cref="NewChoreFragment"/> class.
        /// </summary>
        public NewChoreFragment(ChoresCallBack _callback)
        {
            callback = _callback;
        }

        /// <summary>
        /// Called to do initial creation of a fragment. This is called after OnAttach(Activity) and before
        /// onCreateView(LayoutInflater, ViewGroup, Bundle). 
        /// </summary>
        /// <param name="savedInstanceState">
        /// If the fragment is being re-created from a previous saved state, this is the state.
        /// </param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Create and return the view hierarchy associated with the fragment. When returning a View 
        /// from this method the system will call OnDestroyView() when it is detached from the fragment. 
        /// </summary>
        /// <param name="inflater">
        /// The LayoutInflater object that can be used to inflate any views in the fragment.
        /// </param>
        /// <param name="grp">
        /// If non-null, this is the parent view that the fragment's UI will be attached to.
        /// </param>
        /// <param name="bundle">
        /// If non-null, this fragment is being re-constructed from a previous saved state.
        /// </param>
        /// <returns>
        /// Return the View for the fragment's UI, or null.
        /// </returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
        {
            base.OnCreateView(inflater, grp, bundle);

            View view = inflater.Inflate(Resource.Layout.NewChore, grp, false);

            FontManager.SetFont((ViewGroup)view);

            choreDesc = view.FindViewById<EditText>(Resource.Id.choreDesc);
            // Focusing any of the four fields closes an open validation popup while the keyboard
            // is up.
            choreDesc.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
            {
                hidePopupWhenEditTextfield();
            };

            choreForWho = view.FindViewById<EditText>(Resource.Id.choreForWho);
            choreForWho.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
            {
                hidePopupWhenEditTextfield();
            };

            choreDuckats = view.FindViewById<EditText>(Resource.Id.choreDuckats);
            choreDuckats.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
            {
                hidePopupWhenEditTextfield();
            };

            choreCents = view.FindViewById<EditText>(Resource.Id.choreCents);
            choreCents.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
            {
                hidePopupWhenEditTextfield();
            };
            // The editor action on the last field hides the keyboard.
            choreCents.EditorAction += (object sender, TextView.EditorActionEventArgs e) =>
            {
                Global.HideKeyboard(Activity, view);
            };

            choreDesc.Hint = Resources.GetString(Resource.String.chores_desc_empty);
            // Captured before any error background is set, so it holds the field's normal look.
            originalBackground = choreDesc.Background;

            selectedImageText = view.FindViewById<TextView>(Resource.Id.chosenImageText);
            editImage = view.FindViewById<ImageButton>(Resource.Id.editImageButton);
            imagesLayout = view.FindViewById(Resource.Id.imagesLayout);

            makePhotoButton = view.FindViewById<ImageButton>(Resource.Id.photoButton);
            makePhotoButton.SetImageDrawable(Global.GetImageWithGlow(Activity, Resources.GetDrawable(Resource.Drawable.pictogram_photo)));
            // Without a camera, the button stays visible but is disabled and gets no click
            // handler.
            if (Android.Hardware.Camera.NumberOfCameras > 0)
            {
                makePhotoButton.Click += (object sender, EventArgs e) =>
                {
                    Popup.Instance.DisposeAll();
                    Global.HideKeyboard(Activity, view);
                    // Each picker first removes the previous one, then takes imagePickerLayout.
                    // The back stack entry lets Back close it.
                    clearSubFragments();
                    imagePhotoFragment = new ImagePhotoFragment(this, Global.ImageType.ChoreImage);
                    FragmentManager.BeginTransaction().Replace(Resource.Id.imagePickerLayout, imagePhotoFragment).AddToBackStack(null).Commit();
                };
            }
            else
            {
                makePhotoButton.Enabled = false;
            }

            // Choose the avatar from a list where all found avatars are visible
            chooseImageButton = view.FindViewById<ImageButton>(Resource.Id.browseImageButton);
            chooseImageButton.SetImageDrawable(Global.GetImageWithGlow(Activity, Resources.GetDrawable(Resource.Drawable.pictogram_avatar)));
            chooseImageButton.Click += (object sender, EventArgs e) =>
            {
                Popup.Instance.DisposeAll();
                // Restores the default hint, since an earlier avatar may have set a placeholder
                // that validation would copy into the description.
                choreDesc.Hint = Resources.GetString(Resource.String.chores_desc_empty);
                Popup.Instance.DisposeAll();
                Global.HideKeyboard(Activity, view);
                clearSubFragments();
                imageDefaultFragment = new ImageDefaultFragment(this, Global.ImageType.ChoreImage);
                FragmentManager.BeginTransaction().Replace(Resource.Id.imagePickerLayout, imageDefaultFragment).AddToBackStack(null).Commit();
            };

            chooseGalleryImageButton = view.FindViewById<ImageButton>(Resource.Id.browseGalleryImageButton);
            chooseGalleryImageButton.SetImageDrawable(Global.GetImageWithGlow(Activity, Resources.GetDrawable(Resource.Drawable.pictogram_gallery)));
            chooseGalleryImageButton.Click += (object sender, EventArgs e) =>
            {
                Popup.Instance.DisposeAll();
                Global.HideKeyboard(Activity, view);
                clearSubFragments();
                imageGalleryFragment = new ImageGalleryFragment(this, Global.ImageType.ChoreImage);
                FragmentManager.BeginTransaction().Replace(Resource.Id.imagePickerLayout, imageGalleryFragment).AddToBackStack(null).Commit();
            };

            selectedImageButton = view.FindViewById<ImageButton>(Resource.Id.imageButton);
            // Tapping the chosen thumbnail shows the pickers again and forgets the chosen picture.
            selectedImageButton.Click += (object sender, EventArgs e) =>
                {
                    toggleImagePickerElements(true);
                };

            ImageButton choreButton = view.FindViewById<ImageButton>(Resource.Id.choreButton);
            choreButton.Click += (sender, e) =>
            {
                Popup.Instance.DisposeAll();
                Global.HideKeyboard(Activity, view);

                // startValidating also sets payment, which the next line uses.
                if (startValidating())
                {
                    Karwei chore = addNewChore(choreDesc.Text.ToString(), choreForWho.Text.ToString(), payment);

                    // ChoreAutographFragment pops this "Overlay" entry inclusively after saving.
                    Android.App.Fragment choreAutographFragment = new OverlayFragment(new ChoreAutographFragment(chore, callback));
                    FragmentManager.BeginTransaction()
                        .Replace(Resource.Id.tutorialOverlay, choreAutographFragment)
                        .AddToBackStack("Overlay")
                        .Commit();
                }
            };

            this.view = view;

            Popup.Instance.FontSize = 14f;

            return view;
        }

        /// <summary>
        /// Clears sub fragments within this fragment.
        /// </summary>
        private void clearSubFragments()
        {
            // An open picker was added with its own back-stack entry, so it is popped, not removed.
            // A field is null when that picker was never opened or has already returned.
            if (imagePhotoFragment != null && imagePhotoFragment.IsAdded)
            {
                FragmentManager.PopBackStack();
            }
            if (imageDefaultFragment != null && imageDefaultFragment.IsAdded)
            {
                FragmentManager.PopBackStack();
            }
            if (imageGalleryFragment != null && imageGalleryFragment.IsAdded)
            {
                FragmentManager.PopBackStack();
            }
            if (imageCropFragment != null && imageCropFragment.IsAdded)
            {
                FragmentManager.PopBackStack();
            }
            // The pending pops are executed on a later pass of the UI loop, followed by a
            // forced collection.
            view.Post(() =>
                {
                    FragmentManager.ExecutePendingTransactions();
                    GC.Collect();
                });

            // The fields are cleared right away, before the posted work runs, so a picker assigned
            // after this call stays set.
            imagePhotoFragment = null;
            imageDefaultFragment = null;
            imageGalleryFragment = null;
            imageCropFragment = null;
        }

        /// <summary>
        /// Override this function in the current fragment to perform logic with the path that is returned from the 
        /// fragment that called the interface.
        /// </summary>
        /// <param name="picturePath">Path to the file that has been created, loaded or edited.</param>
        /// <param name="needsCropping">Determines if the image should be cropped, after the other fragment is done.</param>
        public void OnImageReturned(string picturePath, bool needsCropping)
        {
            // The event depends on which picker field is still set, so this must run before
            // they are nulled. A return from the crop step sends no event.
            if (((LoginActivity)Activity).GA != null)
            {
                if (imagePhotoFragment != null)
                {
                    ((LoginActivity)Activity).GA.Track_App_Event("Klusje", "Foto gemaakt", "Foto gemaakt");
                }
                else if (imageDefaultFragment != null)
                {
                    ((LoginActivity)Activity).GA.Track_App_Event("Klusje", "Avatar gekozen", "Avatar gekozen");
                }
                else if (imageGalleryFragment != null)
                {
                    ((LoginActivity)Activity).GA.Track_App_Event("Klusje", "Gallerij afbeelding gekozen", "Gallerij afbeelding gekozen");
                }
            }

            // The returning picker pops its own back-stack entry, so the references are only nulled.
            imagePhotoFragment = null;
            imageDefaultFragment = null;
            imageGalleryFragment = null;
            imageCropFragment = null;

            // The crop fragment is added in a posted callback, after the returning picker's pop
            // is queued, so the pop runs first.
            if (needsCropping)
            {
                view.Post(() =>
                    {
                        imageCropFragment = new ImageCropFragment(this, picturePath, Global.ImageType.ChoreImage);
                        FragmentManager.BeginTransaction().Replace(Resource.Id.imagePickerLayout, imageCropFragment).AddToBackStack(null).Commit();
                    });
            }
            else
            {
                choresPicturePath = picturePath;

                // If the bordered file is missing, the thumbnail and pickers stay as they are, but
                // the path is still used for the chore.
                if (choresPicturePath != null && System.IO.File.Exists(choresPicturePath + "_border_normal.png"))
                {
                    view.Post(() =>
                        {
                            Android.Graphics.Drawables.Drawable drawable = Android.Graphics.Drawables.Drawable.CreateFromPath(choresPicturePath + "_border_normal.png");
                            selectedImageButton.SetImageDrawable(drawable);
                            selectedImageButton.SetScaleType(ImageView.ScaleType.FitCenter);
                            toggleImagePickerElements(false);
                        });
                }
            }
        }

        /// <summary>
        /// Override this function in the current fragment to perform logic with the path that is returned from the 
        /// fragment that called the interface.
        /// </summary>
        /// <param name="picturePath">Path to the file that has been created, loaded or edited.</param>
        /// <param name="needsCropping">Determines if the image should be cropped, after the other fragment is done.</param>
        /// <param name="placeholder">Placeholder for the edittext.</param>
        public void OnImageReturned(string picturePath, bool needsCropping, string placeholder)
        {
            OnImageReturned(picturePath, needsCropping);
            // Posted after the work queued by the call above, so the hint is set last.
            view.Post(() =>
                {
                    choreDesc.Hint = placeholder;
                });
        }

        /// <summary>
        /// Makes sure the popup is closed when the user focusses on a next textfield
        /// </summary>
        private void hidePopupWhenEditTextfield()
        {
            InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);

            // The popup closes only while a keyboard is accepting text and a popup is marked
            // visible.
            if (imm.IsAcceptingText && Popup.Instance.isVisible)
            {
                Popup.Instance.DisposeAll();
                Popup.Instance.isVisible = false;
            }
        }

        /// <summary>
        /// Validates the form: description and owner must be filled in, the payment must be above 0 and at most 100.
        /// </summary>
        /// <returns>Validation status: true or false.</returns>
        private bool startValidating()
        {
            choreCents.ClearFocus();
           
            Popup.Instance.DisposeAll();
            Popup.Instance.isVisible = false;

            // Every field starts from its normal background, so only fields that fail this run
            // show the error look.
            choreDesc.SetBackgroundDrawable(originalBackground);
            choreForWho.SetBackgroundDrawable(originalBackground);
            choreDuckats.SetBackgroundDrawable(originalBackground);
            choreCents.SetBackgroundDrawable(originalBackground);

            bool choreDescBool = false;
            bool choreForWhoBool = false;
            bool choreDuckatsBool = false;
            bool choreCentsBool = false;

            if (string.IsNullOrWhiteSpace(choreDesc.Text.ToString()))
            {
                // An empty description is accepted when the hint differs from the default one, for
                // example an avatar placeholder. The hint text then becomes the description.
                if (!choreDesc.Hint.Equals(Resources.GetString(Resource.String.chores_desc_empty)))
                {
                    choreDesc.Text = choreDesc.Hint;
                    choreDescBool = true;
                }
                else
                {
                    choreDesc.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.edittext_error));
                    choreDescBool = false;

                    // A popup is shown only if none is marked visible.
                    if (!Popup.Instance.isVisible)
                    {
                        Popup.Instance.Display(Activity, choreDesc, Popup.PopupPosition.LeftTop, Resource.String.popup_chores_description, true);
                    }
                }
            }
            else
            {
                choreDescBool = true;
            }

            if (string.IsNullOrWhiteSpace(choreForWho.Text.ToString()))
            {
                choreForWho.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.edittext_error));
                choreForWhoBool = false;
                if (!Popup.Instance.isVisible)
                {
                    Popup.Instance.Display(Activity, choreForWho, Popup.PopupPosition.LeftBottom, Resource.String.popup_chores_description_for_who, true);
                }
            }
            else
            {
                choreForWhoBool = true;
            }

            // Empty fields convert to 0.
            float duckats = convertPaymentString(choreDuckats.Text.ToString());
            float cents = convertPaymentString(choreCents.Text.ToString());
            // Whole units plus cents divided by 100: 3 and 75 give 3.75. Two empty fields give 0,
            // which fails below.
            payment = (duckats) + (cents / 100);

            // The accepted range is above 0 up to and including 100, so 100 passes and 100.01
            // fails.
            if (payment <= 0)
            {
                choreDuckats.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.edittext_error));
                choreCents.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.edittext_error));
                choreDuckatsBool = false;
                choreCentsBool = false;
                if (!Popup.Instance.isVisible)
                {
                    Popup.Instance.Display(Activity, choreCents, Popup.PopupPosition.LeftBottom, Resource.String.popup_chores_payment, true);
                }
            }
            else if (payment > 100)
            {
                choreDuckats.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.edittext_error));
                choreCents.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.edittext_error));
                choreDuckatsBool = false;
                choreCentsBool = false;
                if (!Popup.Instance.isVisible)
                {
                    Popup.Instance.Display(Activity, choreCents, Popup.PopupPosition.LeftBottom, Resource.String.popup_chores_payment_too_much, true);
                }
            }
            else
            {
                choreDuckatsBool = true;
                choreCentsBool = true;
            }

            return choreDescBool && choreForWhoBool && choreDuckatsBool && choreCentsBool;
        }

        /// <summary>
        /// Toggles between the image picker elements and the selected image thumb.
        /// </summary>
        /// <param name="showImagePickerElements">If true, image picker elements will be shown and the chosen image thumb will be hidden</param>
        private void toggleImagePickerElements(bool showImagePickerElements)
        {
            // Invisible keeps each element's space in the layout.
            ViewStates imagesState, selectedImageState;

            if (showImagePickerElements)
            {
                imagesState = ViewStates.Visible;
                selectedImageState = ViewStates.Invisible;
                editImage.Visibility = ViewStates.Invisible;
            }
            else
            {
                imagesState = ViewStates.Invisible;
                selectedImageState = ViewStates.Visible;
                editImage.Visibility = ViewStates.Visible;
            }

            imagesLayout.Visibility = imagesState;
            selectedImageButton.Visibility = selectedImageState;
            selectedImageText.Visibility = selectedImageState;

            // Forget the picture that was selected to make the chore
            if (showImagePickerElements)
            {
                // Showing the pickers again starts from no selected picture, and from the default
                // hint, so an avatar's placeholder is not kept for another picture.
                choresPicturePath = null;
                choreDesc.Hint = Resources.GetString(Resource.String.chores_desc_empty);
            }
        }

        /// <summary>
        /// Converts the given string to a float for the payment function.
        /// </summary>
        /// <param name="paymentText">
        /// The payment string that needs to bec converted to a float.
        /// </param>
        /// <returns>
        /// Returns the converted float.
        /// </returns>
        private float convertPaymentString(string paymentText)
        {
            if (string.IsNullOrEmpty(paymentText))
            {
                return 0;
            }

            return (float)Convert.ToDouble(paymentText);
        }

        /// <summary>
        /// Creates a new chore with the description, owner and payment that the user typed in and the selected picture
        /// </summary>
        /// <param name="what">Chore description</param>
        /// <param name="withWho">Chore's owner</param>
        /// <param name="payment">Chore's payment 00,00</param>
        private Karwei addNewChore(string what, string withWho, double payment)
        {
            // Always two decimals, with the current culture's separators: 5 becomes "5.00".
            string decimals = payment.ToString("#,##0.00");

            Karwei chore = BusinessLogic.Instance.CreateNewKarwei();
            chore.wat = what;
            chore.metWie = withWho;
            chore._voorHoeveel = decimals;
            // May be null when no picture was chosen. The signature overlay then shows a
            // placeholder image.
            chore.foto = choresPicturePath;

            return chore;
        }
    }
}
