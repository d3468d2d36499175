/*
 * A name paired with a Vector3 position, with no behaviour.
 */
using UnityEngine;

namespace BrateLix.Scene.VO.Skill
{
    public class BuffEffectVO
    {
        public string name;
        public Vector3 buffPos;
    }
}
