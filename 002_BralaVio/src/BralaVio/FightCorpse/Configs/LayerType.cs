/*
 * Read-only integer layer numbers for Unity; LayerDefault has no initializer and holds 0.
 */
using UnityEngine;

namespace BralaVio.FightCorpse.Configs
{
    public class LayerType
    {
        public static readonly int LayerDefault;
        public static readonly int LayerTPFX = 1;
        public static readonly int LayerIgnore = 2;
        public static readonly int LayerWater = 4;
        /// <summary>
        /// A Unity layer mask needs 1 shifted left by the number, e.g. LayerGUI 8 gives 256.
        /// </summary>
        public static readonly int LayerGUI = 8;
        public static readonly int LayerPlayer = 9;
        public static readonly int LayerTerrain = 10;
        public static readonly int LayerMapSystem = 11;
        public static readonly int Layer3Din2D = 12;
        public static readonly int LayerTopGUI = 15;
        public static readonly int LayerUIEffect = 16;

    }
}
