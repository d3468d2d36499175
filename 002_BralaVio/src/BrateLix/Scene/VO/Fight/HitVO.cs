/*
 * A protobuf-net contract that pairs a hit's id and name with its HitStepVO steps keyed by int and
 * a len value.
 */
using System.Collections.Generic;
using UnityEngine;
using BrateLix.LocalData;
using ProtoBuf;

namespace BrateLix.Scene.VO.Fight
{
    [ProtoContract]
    public class HitVO
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public string name = string.Empty;
        [ProtoMember(3)]
        public Dictionary<int, HitStepVO> hitSteps;
        [ProtoMember(4)]
        public int len;
    }
}
