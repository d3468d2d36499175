/*
 * A protobuf-net contract for one step of a hit, with a smaller field set than ActStepVO. Tag 7 is
 * unused, so the numbering jumps from 6 to 8. The tags identify fields in stored data and must
 * stay fixed. effectPos turns effectPosStr into a Vector3 on its first read and caches it.
 */
using System;
using UnityEngine;
using BrateLix.LocalData;
using ProtoBuf;

namespace BrateLix.Scene.VO.Fight
{
    [ProtoContract]
    public class HitStepVO
    {

        [ProtoMember(1)]
        public int id;

        [ProtoMember(2)]
        public string hitKey = string.Empty;

        [ProtoMember(3)]
        public string hitValue = string.Empty;

        [ProtoMember(4)]
        public string effect = string.Empty;

        /** 时间 */
        [ProtoMember(5)]
        public float time;

        /** 等待 */
        [ProtoMember(6)]
        public float wait;

        [ProtoMember(8)]
        public string effectPosStr = string.Empty;

        [ProtoMember(9)]
        public float speed;

        [ProtoMember(10)]
        public float effectSpeed;

        [ProtoMember(11)]
        public int effectStop;

        [ProtoMember(12)]
        public int isworld;

        [ProtoMember(13)]
        public int type;

        [ProtoMember(14)]
        public float effectlife;

        [ProtoMember(15)]
        public int shakemod;

        [ProtoMember(16)]
        public int shakecount;

        [ProtoMember(17)]
        public float shaketime;

        [ProtoMember(18)]
        public float amplitude;

        [ProtoMember(19)]
        public float shakedelay;


        private Vector3 _effectPos = Vector3.zero;

        /// <summary>
        /// Non-null once effectPos has run; after that the string is never parsed again.
        /// </summary>
        private string[] arr;

        public Vector3 effectPos
        {
            get
            {
                if (arr == null)
                {
                    // "0,1.2,0" gives (0, 1.2, 0). An empty string or one with only two parts
                    // leaves the vector at zero.
                    arr = effectPosStr.Split(',');
                    if (arr.Length == 3)
                    {
                        _effectPos.x = float.Parse(arr[0]);
                        _effectPos.y = float.Parse(arr[1]);
                        _effectPos.z = float.Parse(arr[2]);
                    }
                }
                return _effectPos;
            }
        }
    }
}
