/*
 * Serializable holder for one grass audio clip and several sand clips.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [System.Serializable]
    public class MoveClips
    {
        public AudioClip GrasAudio;
        public AudioClip[] SandClip;
    }
}
