using Android.Content;
using Android.Runtime;
using Jeugdsparen_Common;

namespace nl.velnonix.kidsgeldwijs.login.adapters
{
    /// <summary>
    /// Loads every profile, newest first, off the UI thread.
    /// </summary>
    public class ProfilesLoader : AsyncTaskLoader
    {
        public ProfilesLoader(Context context) : base(context)
        {
        }

        public override Java.Lang.Object LoadInBackground()
        {
            return new JavaList<Profiel>(BusinessLogic.Instance.GetProfielen());
        }
    }
}
