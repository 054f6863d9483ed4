/*
 * Shows a chore's picture and description above two signature pads, and saves both signatures with
 * the chore. OnCreateView reads the profile id from shared preferences and looks up the profile
 * name, which is used in the labels and later written to the chore. The close button pops one
 * back-stack entry and saves nothing. The accept button runs addChoreToDb, which calls
 * saveSignature to write both pad bitmaps as PNG files and then updates the same chore object in
 * place. After that it pops the back stack up to and including the entry named "Overlay".
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Preferences;

using Jeugdsparen_Common;
using Jeugdsparen_Common.Util;

using nl.velnonix.kidsgeldwijs.main.helpers;
using nl.velnonix.kidsgeldwijs.main.views;
using nl.velnonix.kidsgeldwijs.chores.interfaces;
using nl.velnonix.kidsgeldwijs.login.activities;

namespace nl.velnonix.kidsgeldwijs.chores.fragments
{
    public class ChoreAutographFragment : Fragment
    {
        /// <summary>
        /// Set only when a stored profile id exists. Otherwise it stays null, string.Format shows
        /// it as empty text, and addChoreToDb writes null into chore.naam.
        /// </summary>
        private string profileName;
        private Karwei choreObject;
        private ChoresCallBack callback;

        private SignatureView autographOne;
        private SignatureView autographTwo;

        /// <summary>
        /// The chore is kept by reference, so the changes addChoreToDb makes are on the caller's
        /// object.
        /// </summary>
        public ChoreAutographFragment(Karwei _choreObject, ChoresCallBack _callback)
        {
            choreObject = _choreObject;
            callback = _callback;
        }

        /// <summary>
        /// Both paths are set by saveSignature and read right afterwards by addChoreToDb; nothing
        /// else reads them.
        /// </summary>
        private string filePathSignatureOne { get; set; }
        private string filePathSignatureTwo { get; set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
        {
            base.OnCreateView(inflater, grp, bundle);

            View view = inflater.Inflate(Resource.Layout.fragment_AutographOverlay, grp, false);

            FontManager.SetFont((ViewGroup)view);

            ISharedPreferences sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(Activity);
            // -1 is the default returned when no profile id has been stored, and it skips the
            // profile lookup below.
            int profileId = sharedPreferences.GetInt(Global.SharedKeyProfileId, -1);

            if (profileId != -1)
            {
                Profiel kidsProfile = BusinessLogic.Instance.GetProfiel(profileId);
                profileName = kidsProfile.naam;
            }

            ImageView choreImageView = view.FindViewById<ImageView>(Resource.Id.chorePicture);

            if (choreObject.foto != null)
            {
                // foto holds a base path, and the bordered image is loaded by appending a fixed
                // suffix to it.
                Android.Graphics.Drawables.Drawable drawable = Android.Graphics.Drawables.Drawable.CreateFromPath(choreObject.foto + "_border_normal.png");
                choreImageView.SetImageDrawable(drawable);
            }
            else
            {
                choreImageView.SetImageResource(Resource.Drawable.image_placeholder_white);
            }

            choreImageView.SetScaleType(ImageView.ScaleType.FitCenter);

            // The placeholders receive, in order, the trimmed profile name, metWie, wat and
            // _voorHoeveel.
            string choreDescText = string.Format(Resources.GetString(Resource.String.chore_popup_description), profileName?.Trim(), choreObject.metWie, choreObject.wat, choreObject._voorHoeveel);
            TextView choreDescription = view.FindViewById<TextView>(Resource.Id.choreDescription);
            choreDescription.Text = choreDescText;

            string signOneDesc = string.Format(Resources.GetString(Resource.String.overlay_sign_one_description), profileName);
            TextView signOneDescriptionTextView = view.FindViewById<TextView>(Resource.Id.signatureDescriptionOneTextView);
            signOneDescriptionTextView.Text = signOneDesc;

            string signTwoDesc = string.Format(Resources.GetString(Resource.String.overlay_sign_one_description), choreObject.metWie);
            TextView signTwoDescriptionTextView = view.FindViewById<TextView>(Resource.Id.signatureDescriptionTwoTextView);
            signTwoDescriptionTextView.Text = signTwoDesc;

            autographOne = view.FindViewById<SignatureView>(Resource.Id.autograph1SignatureView);
            autographTwo = view.FindViewById<SignatureView>(Resource.Id.autograph2SignatureView);

            ImageButton clearAutographOne = view.FindViewById<ImageButton>(Resource.Id.clearAutograph1ImageButton);

            clearAutographOne.Click += (object sender, EventArgs e) =>
                {
                    autographOne.Clear();
                };

            ImageButton clearAutographTwo = view.FindViewById<ImageButton>(Resource.Id.clearAutograph2ImageButton);
            clearAutographTwo.Click += (object sender, EventArgs e) =>
                {
                    autographTwo.Clear();
                };

            ImageButton closeButton = view.FindViewById<ImageButton>(Resource.Id.autographCloseOverlayImageButton);
            closeButton.Click += (object sender, EventArgs e) =>
                {
                    // Pops only the top entry, so the chore is left unsigned and is not updated.
                    FragmentManager.PopBackStack();
                };

            ImageButton acceptButton = view.FindViewById<ImageButton>(Resource.Id.saveAutographImageButton);
            acceptButton.Click += (object sender, EventArgs e) =>
                {
                    // The chore is saved before the pop. Inclusive removes the "Overlay" entry and
                    // every entry above it.
                    addChoreToDb(choreObject);
                    FragmentManager.PopBackStack("Overlay", PopBackStackFlags.Inclusive);
                };

            return view;
        }

        private void saveSignature(Bitmap signatureOne, Bitmap signatureTwo)
        {
            string fileDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // The 14-digit stamp runs from year to second. Two saves within the same second
            // produce the same names, and File.Create overwrites the earlier files.
            string time = System.DateTime.Now.ToString("yyyyMMddHHmmss");

            string filePath1 = System.IO.Path.Combine(fileDir, time + "_signature1.png");
            string filePath2 = System.IO.Path.Combine(fileDir, time + "_signature2.png");

            // 1024 is the stream buffer size. PNG is lossless, so Android ignores the quality
            // value 90.
            System.IO.FileStream stream1 = System.IO.File.Create(filePath1, 1024);
            signatureOne.Compress(Bitmap.CompressFormat.Png, 90, stream1);
            stream1.Close();

            filePathSignatureOne = filePath1;

            System.IO.FileStream stream2 = System.IO.File.Create(filePath2, 1024);
            signatureTwo.Compress(Bitmap.CompressFormat.Png, 90, stream2);
            stream2.Close();

            filePathSignatureTwo = filePath2;
        }

        private void addChoreToDb(Karwei chore)
        {
            // Each pad returns its drawing cache, which holds what the pad last rendered.
            saveSignature(autographOne.ContentAsBitmap(), autographTwo.ContentAsBitmap());

            chore.naam = profileName;
            chore.eigenHandtekening = filePathSignatureOne;
            chore.metWieHandtekening = filePathSignatureTwo;
            chore.ondertekend = true;
            chore.bereiktOp = System.DateTime.Now;
            // The chore is stamped with the current time and with the user id from Global, not
            // with the profile id read earlier.
            chore.profielId = Global.GetUserId(Activity);

            // The update runs before analytics and the callback, so the callback sees the stored
            // state.
            BusinessLogic.Instance.UpdateKarwei(chore);

            // The host activity must be a LoginActivity, or this cast throws. The event is skipped
            // when GA is null.
            if (((LoginActivity)Activity).GA != null)
            {
                ((LoginActivity)Activity).GA.Track_App_Event("Klusje", "Klusje aangemaakt", "Klusje aangemaakt");
            }

            callback.unfinishedChoreList();
        }

        public override void OnPause()
        {
            // Both pads stop their sounds so that no looping scribble sound keeps playing while
            // the fragment is paused.
            base.OnPause();

            autographOne.StopSound();
            autographTwo.StopSound();
        }
    }
}
