/*
 * Constant event id strings for purchases and shop views, of the kind AnalysisManager.Event
 * accepts.
 */
namespace SDK.UMeng
{
    public class AnalysisEvent
    {
        public const string Purchase = "purchase";
        public const string ShowShop = "showshop";
    }
}
