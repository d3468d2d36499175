/*
 * Back-reference component that Character.Awake adds, linking a GameObject to its Character.
 */
using UnityEngine;
using BrateLix.Scene.Characters;

namespace BrateLix.Scene.Characters
{
    public class CharacterTran : MonoBehaviour
    {
        public Character character;
    }
}
