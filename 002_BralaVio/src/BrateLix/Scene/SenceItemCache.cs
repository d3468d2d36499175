/*
 * Holds SenceObject entries in a dictionary keyed by ObjectGuid. TryGetItem and RemoveItem both
 * return false for a guid that is not there, and TryGetItem then leaves item at its default.
 */
using System.Collections.Generic;

namespace BrateLix.Scene
{
    /// <summary>
    /// 场景物体缓存
    /// </summary>
    public class SenceItemCache
    {
        private Dictionary<ObjectGuid, SenceObject> _items = new Dictionary<ObjectGuid, SenceObject>();

        public bool TryGetItem(ObjectGuid guid, out SenceObject item)
        {
            return _items.TryGetValue(guid, out item);
        }

        public bool RemoveItem(ObjectGuid guid)
        {
            return _items.Remove(guid);
        }
    }
}
