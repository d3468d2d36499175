/*
 * Eagerly created singleton in the Umeng namespace whose only member is its Instance accessor.
 */
namespace SDK.UMeng
{
    public class ShareManager
    {
        private static readonly ShareManager _instance = new ShareManager();
        public static ShareManager Instance
        {
            get { return _instance; }
        }
    }
}
