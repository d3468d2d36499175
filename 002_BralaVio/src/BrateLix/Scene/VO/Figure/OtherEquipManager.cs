/*
 * Creates one shared instance on demand that holds a string-keyed GoodsInfo dictionary and a
 * fashionOnshow flag.
 */
using System.Collections.Generic;
using BrateLix.Scene.VO.BackPack;

namespace BrateLix.Scene.VO.Figure
{
    public class OtherEquipManager
    {

        private static OtherEquipManager _instance;

        private Dictionary<string, GoodsInfo> _equipment;

        public bool fashionOnshow;

        public OtherEquipManager()
        {

        }

        /// <summary>
        /// Every read returns the same object. Objects built with the public constructor are
        /// separate and keep their own dictionary.
        /// </summary>
        public static OtherEquipManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OtherEquipManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The getter never returns null: it builds an empty dictionary on demand, even after the
        /// setter was given null.
        /// </summary>
        public Dictionary<string, GoodsInfo> Equipment
        {
            set
            {
                _equipment = value;
            }
            get
            {
                if (_equipment == null)
                {
                    _equipment = new Dictionary<string, GoodsInfo>();
                }
                return _equipment;
            }
        }




    }
}
