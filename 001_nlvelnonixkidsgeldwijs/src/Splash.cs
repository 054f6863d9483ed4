#region Global using directives
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Jeugdsparen_Common.Util;

using nl.velnonix.kidsgeldwijs.login.activities;
using nl.velnonix.kidsgeldwijs.main.helpers;

using Xamarin;

using Thread = System.Threading.Thread;
#endregion

namespace nl.velnonix.kidsgeldwijs
{
    /// <summary>
    /// Represents the first activity that is launched when the app is started.
    /// </summary>
    [Activity(Label = "KidsGeldWijs", MainLauncher = true, Theme = "@android:style/Theme.NoTitleBar.Fullscreen", NoHistory = true, ScreenOrientation = ScreenOrientation.SensorLandscape)]
    public class Splash : Activity
    {
        /// <summary>
        /// Performs any application specific actions before the activity is initialized.
        /// </summary>
        /// <param name="bundle"></param>
        protected override void OnCreate(Bundle bundle)
        {
            // Initialize Xamarin Insights so we track bugs & crashes
            Xamarin.Insights.Initialize("YOUR_INSIGHTS_API_KEY", this, false);

            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Splash);

            Typeface fontRegular = Typeface.CreateFromAsset(Assets, "fonts/MyriadPro-Regular.otf");

            string version = PackageManager.GetPackageInfo(PackageName, 0).VersionName;

            TextView versionLabel = FindViewById<TextView>(Resource.Id.versionNumber);
            FontManager.SetFont(versionLabel, fontRegular, fontRegular, fontRegular);

            // The version resource holds a format placeholder that is filled with the package
            // VersionName.
            string versionText = String.Format(Resources.GetString(Resource.String.version), version);
            versionLabel.Text = versionText;

            // The wait runs off the UI thread so the splash layout can draw during the 1.5
            // seconds.
            new Thread(new System.Threading.ThreadStart(delegate
            {
                // Show the splashscreen for one and a half seconds
                Thread.Sleep(1500);

                //Get the key for the sharedPreferences
                string key = KeyKeeper.GetValue(this);

                //Generate the key if needed
                if (string.IsNullOrEmpty(key))
                {
                    // The key is read back after storing, so Encrypter gets exactly the stored
                    // value. Later launches find it and skip generation.
                    KeyKeeper.StoreValue(this);
                    key = KeyKeeper.GetValue(this);
                }

                // This runs before LoginActivity is started.
                Encrypter.Init(key);

                Intent intent = new Intent(this, typeof(LoginActivity));
                // The activity is declared NoHistory, so Back from the login screen does not
                // return to the splash.
                intent.AddFlags(ActivityFlags.NoAnimation);
                this.StartActivity(intent);
                return;
            })).Start();
         }
    }
}
