using Android.Content;
using Android.Preferences;
using Jeugdsparen_Common.Util;

namespace nl.velnonix.kidsgeldwijs.main.helpers
{
    /// <summary>
    /// KeyKeeper class to save and load the applications encryption/decryption key
    /// </summary>
    class KeyKeeper
    {
        public KeyKeeper()
        {
        }

        /// <summary>
        /// Generates the encryption/decryption key and stores it in the applications shared preferences.
        /// </summary>
        /// <param name="context">The application context.</param>
        public static void StoreValue(Context context)
        {
            //Generate the application key
            string keyOne = Encrypter.GenerateKey(100);

            //Get the shared preferences
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(context);
            // StoreValue replaces any key already stored under this entry.
            ISharedPreferencesEditor editor = preferences.Edit();

            //Save the key in the preferences
            editor.PutString(publicKey, keyOne);
            // Commit writes synchronously, so a GetValue right after this sees the new key.
            editor.Commit();
        }

        /// <summary>
        /// Gets the application encryption/decryption key from the applications shared preferences.
        /// </summary>
        /// <param name="context">The application context.</param>
        /// <returns>The encryption/decryption key of the application, or null if none is stored.</returns>
        public static string GetValue(Context context)
        {      
            //Get the shared preferences
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(context);

            //Return the key
            return preferences.GetString(publicKey, null);
        }

        /// <summary>
        /// This is the name of the preference entry that holds the key, not the key itself.
        /// Changing it makes existing installs generate a new key.
        /// </summary>
        private static string publicKey = "2013";
    }
}
