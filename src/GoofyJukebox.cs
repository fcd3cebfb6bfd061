/*
 * Plays one-shot sound effects through a single shared AudioSource, kept across scene loads, and
 * holds a mute flag that Play checks on every call.
 */
using UnityEngine;

/// <summary>
/// The sound effects. Each clip plays once on this object's AudioSource; nothing plays while muted.
/// </summary>
public class GoofyJukebox : MonoBehaviour {

    public static GoofyJukebox instance;

    public AudioClip botao;
    public AudioClip caindo;
    public AudioClip caixaquebrando;
    public AudioClip compra;
    public AudioClip encaixando;
    public AudioClip escolhendomonstro;
    public AudioClip estrelaliberarfase;
    public AudioClip gosma;
    public AudioClip jogandoprolado;
    public AudioClip layoutabrindo;
    public AudioClip movimentonaopode;
    public AudioClip musicavitoria;
    public AudioClip pulo;
    public AudioClip teletransporte;

    private AudioSource source;
    /// <summary>
    /// Starts false on each new object; only SetMute and SwitchMute change it.
    /// </summary>
    private bool mute;

    void Awake () {
        // Only the first copy becomes the shared instance and is kept across scene loads.
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        source = GetComponent<AudioSource>();
    }

    public void Play(AudioClip clip) {
        // Muting only stops new clips; clips already started go on to their end.
        if (!mute) {
            source.PlayOneShot(clip);
        }
    }

    public void SetMute(bool isMute) {
        mute = isMute;
    }

    public void SwitchMute() {
        mute = !mute;
    }

    public bool IsMute() {
        return mute;
    }
}
