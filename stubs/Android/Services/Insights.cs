// Stand-in for the crash reporter Xamarin.Insights: it prints what it would have sent and sends
// nothing.
namespace Xamarin
{
    public static class Insights
    {
        public static void Initialize(string apiKey, Android.Content.Context appContext, bool blocking)
        {
            StandIn.Device.Current?.Print("insights: initialize");
        }
    }
}
