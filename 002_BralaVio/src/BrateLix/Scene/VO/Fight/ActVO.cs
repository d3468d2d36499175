/*
 * A protobuf-net contract for an act: an id, a name, steps keyed by int, and loopStart, loopEnd
 * and len values stored as given.
 */
using System.Collections.Generic;
using UnityEngine;
using BrateLix.LocalData;
using ProtoBuf;

namespace BrateLix.Scene.VO.Fight
{
    /// <summary>
    /// 出拳VO
    /// </summary>
    [ProtoContract]
    public class ActVO
    {

        [ProtoMember(1)]
        public int id;

        [ProtoMember(2)]
        public string name = string.Empty;

        /// <summary>
        /// There is no initializer, so this stays null when the data carries no steps.
        /// </summary>
        [ProtoMember(3)]
        public Dictionary<int, ActStepVO> actSteps;

        [ProtoMember(4)]
        public int loopStart = 0;

        [ProtoMember(5)]
        public int loopEnd = 0;

        [ProtoMember(6)]
        public int len;

    }
}
