using UnityEngine;

/// <summary>
/// Music players by name ("Music"): each is an AudioSource on a child object of the same name,
/// made on first use. Clips are loaded by name from Resources/Music.
/// </summary>
public class JukeboxPlayer : MonoBehaviour {

    public static JukeboxPlayer control;

    void Awake () {
        if (control == null) {
            control = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Fades are not done: the music starts and stops at once.
    public void Play(string player, string clipName, bool loop, float fade, GameObject caller) {
        AudioSource source = GetPlayer(player);
        source.clip = Resources.Load<AudioClip>("Music/" + clipName);
        source.Play();
    }

    public void Stop(string player, float fade, GameObject caller) {
        GetPlayer(player).Stop();
    }

    public void SetPlayerMute(string player, bool mute) {
        GetPlayer(player).mute = mute;
    }

    public bool GetPlayerMute(string player) {
        return GetPlayer(player).mute;
    }

    AudioSource GetPlayer(string player) {
        Transform child = transform.Find(player);
        if (child == null) {
            child = new GameObject(player).transform;
            child.parent = transform;
            child.gameObject.AddComponent<AudioSource>();
        }
        return child.GetComponent<AudioSource>();
    }
}
