// Stand-in for the app's Google Analytics tracker: each hit is printed ("analytics: ...") and
// nothing is sent.
namespace nl.velnonix.kidsgeldwijs.main.R
{
    public class GAService
    {
        private static GAService _instance;
        private string _app;

        private GAService()
        {
        }

        public static GAService GetGASInstance()
        {
            return _instance ??= new GAService();
        }

        public void Initialize(Android.Content.Context context)
        {
        }

        public void Track_App(string appName, string appVersion)
        {
            _app = appName + " " + appVersion;
            Print("app " + _app);
        }

        public void Track_App_Page(string page)
        {
            Print("page " + page);
        }

        public void Track_App_Event(string category, string action, string label)
        {
            Print("event " + category + " / " + action + " / " + label);
        }

        private static void Print(string hit)
        {
            StandIn.Device.Current?.Print("analytics: " + hit);
        }
    }
}
