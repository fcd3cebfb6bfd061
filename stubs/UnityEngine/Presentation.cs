// Stand-in for the Unity engine (UnityEngine): sprites, sound and animation; they keep state and log what is played.
using System.Collections;

namespace UnityEngine
{
    // A blank picture: only its name.
    public class Sprite : Object { }

    // A silent sound: only its name.
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        bool _mute;
        public bool mute
        {
            get { return _mute; }
            set { _mute = value; Debug.Log("[music] mute " + (value ? "true" : "false")); }
        }

        public void Play()
        {
            Debug.Log("[music] play " + clip.name);
        }

        public void Stop()
        {
            Debug.Log("[music] stop");
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (!_mute)
                Debug.Log("[sound] " + clip.name);
        }
    }

    // The state of the stand-in's Animator: always "idle", at its start.
    public struct AnimatorStateInfo
    {
        public float normalizedTime { get { return 0; } }
        public int fullPathHash { get { return Animator.StringToHash("Base Layer.idle"); } }

        public bool IsName(string name) { return name == "idle" || name == "Base Layer.idle"; }
    }

    // Triggers and states are logged; the stand-in stays in its "idle" state.
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { Debug.Log("[anim] " + gameObject.name + ": " + name); }
        public void Play(string stateName) { Debug.Log("[anim] " + gameObject.name + ": " + stateName); }
        public void SetBool(string name, bool value) { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        // FNV-1a: the same number for the same name in every run.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name)
                h = (h ^ c) * 16777619;
            return (int)h;
        }
    }

    public class AnimationState
    {
        public string name;
    }

    // Its clips (none in the stand-in) finish at once, so it is never playing.
    public class Animation : Behaviour, IEnumerable
    {
        public bool isPlaying { get { return false; } }

        public bool Play()
        {
            Debug.Log("[anim] " + gameObject.name + ": play");
            return true;
        }

        public bool Play(string animation)
        {
            Debug.Log("[anim] " + gameObject.name + ": " + animation);
            return true;
        }

        public IEnumerator GetEnumerator() { return new AnimationState[0].GetEnumerator(); }
    }

    public class Canvas : Behaviour { }
}
