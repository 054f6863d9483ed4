/*
 * Holds one string constant, ApiKey, readable from this assembly without an instance.
 */
namespace nl.velnonix.kidsgeldwijs
{
    class XamarinInsights
    {
        public const string ApiKey = "YOUR_XAMARIN_INSIGHTS_API_KEY";
    }
}
