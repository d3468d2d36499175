/*
 * A protobuf-net contract for one step of an act, read from data with fields numbered 1 to 27. The
 * numbers identify each field in stored data, so renumbering or reusing one changes how existing
 * data is read. Two comma-separated position strings are turned into Vector3 values by getters
 * that parse lazily and cache the result.
 */
using System;
using UnityEngine;
using BrateLix.LocalData;
using ProtoBuf;

namespace BrateLix.Scene.VO.Fight
{
    [ProtoContract]
    public class ActStepVO
    {

        [ProtoMember(1)]
        public int id;

        [ProtoMember(2)]
        public string actKey = string.Empty;

        [ProtoMember(3)]
        public string actValue = string.Empty;

        [ProtoMember(4)]
        public string effect = string.Empty;

        /** 时间 */
        [ProtoMember(5)]
        public float time;

        /** 等待 */
        [ProtoMember(6)]
        public float wait;

        [ProtoMember(7)]
        public int soundId = 0;

        /// <summary>
        /// Defaults to empty, so effectPos can split it even when the data leaves the field out. An
        /// empty string splits into one part and gives a zero vector.
        /// </summary>
        [ProtoMember(8)]
        public string effectPosStr = string.Empty;

        [ProtoMember(9)]
        public float speed;

        [ProtoMember(10)]
        public float effectSpeed;

        [ProtoMember(11)]
        public int effectStop;

        [ProtoMember(12)]
        public int ishit;

        [ProtoMember(13)]
        public int isworld;

        [ProtoMember(14)]
        public int type;

        [ProtoMember(15)]
        public string itemName = string.Empty;

        [ProtoMember(16)]
        public string root = string.Empty;

        [ProtoMember(17)]
        public string itemPosStr = string.Empty;

        [ProtoMember(18)]
        public float hitwait;

        [ProtoMember(19)]
        public float effectlife;

        [ProtoMember(20)]
        public int islook;

        [ProtoMember(21)]
        public int shakemod;

        [ProtoMember(22)]
        public int shakecount;

        [ProtoMember(23)]
        public float shaketime;

        [ProtoMember(24)]
        public float amplitude;

        [ProtoMember(25)]
        public float shakedelay;

        [ProtoMember(26)]
        public string vipeffect = string.Empty;

        [ProtoMember(27)]
        public string vipItem = string.Empty;

        private Vector3 _effectPos = Vector3.zero;

        private Vector3 _itemPos = Vector3.zero;

        /// <summary>
        /// Set on the first read of effectPos and never reset, so later changes to effectPosStr are
        /// not picked up.
        /// </summary>
        private string[] ePoses;

        public Vector3 effectPos
        {
            get
            {
                if (ePoses == null)
                {
                    // "1.5,0,-2" parses to (1.5, 0, -2), and any count other than three parts
                    // leaves Vector3.zero. A non-numeric part makes float.Parse throw after ePoses
                    // is already set, so later reads skip parsing and return the partly filled
                    // vector.
                    ePoses = effectPosStr.Split(',');
                    if (ePoses.Length == 3)
                    {
                        _effectPos.x = float.Parse(ePoses[0]);
                        _effectPos.y = float.Parse(ePoses[1]);
                        _effectPos.z = float.Parse(ePoses[2]);
                    }
                }
                return _effectPos;
            }
        }

        /// <summary>
        /// itemPos uses the same lazy scheme on itemPosStr, with its own cache marker.
        /// </summary>
        private string[] iPoses;

        public Vector3 itemPos
        {
            get
            {
                if (iPoses == null)
                {
                    iPoses = itemPosStr.Split(',');
                    if (iPoses.Length == 3)
                    {
                        _itemPos.x = float.Parse(iPoses[0]);
                        _itemPos.y = float.Parse(iPoses[1]);
                        _itemPos.z = float.Parse(iPoses[2]);
                    }
                }
                return _itemPos;
            }
        }

    }
}
