/*
 * A plain data holder that ties an id and type to a Unity Texture.
 */
using UnityEngine;

namespace BrateLix.Scene.VO
{
    public class IconVo
    {
        public int id;
        public int type;
        public Texture bitmapData;
    }
}
