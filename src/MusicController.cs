/*
 * Keeps the music and sound-effect mute settings in PlayerPrefs, where 1 means sound on and 0
 * means muted. Awake writes 1 for any missing key, so Start can apply both values to the "Music"
 * player and GoofyJukebox. The Switch methods flip the live setting first and then store it.
 * UpdateButtonsMute shows each mute icon while its setting is 0 and saves PlayerPrefs.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

    private const string KEY_MUSIC = "music-mute";
    private const string KEY_SFX = "sfx-mute";
    public GameObject nofx;
    public GameObject nomusic;

    void Awake()
    {
        if(!PlayerPrefs.HasKey(KEY_MUSIC))
            PlayerPrefs.SetInt(KEY_MUSIC, 1);
        if(!PlayerPrefs.HasKey(KEY_SFX))
            PlayerPrefs.SetInt(KEY_SFX, 1);
    }

    void Start()
    {
        JukeboxPlayer.control.SetPlayerMute("Music", PlayerPrefs.GetInt(KEY_MUSIC)==0);
        GoofyJukebox.instance.SetMute(PlayerPrefs.GetInt(KEY_SFX) == 0);

        UpdateButtonsMute();
    }

    public void PlayBotao()
    {
        GoofyJukebox.instance.Play(GoofyJukebox.instance.botao);
    }

    public void PlayBotaoCompra()
    {
        GoofyJukebox.instance.Play(GoofyJukebox.instance.compra);
    }

    public void PlayChooseMonster()
    {
            GoofyJukebox.instance.Play(GoofyJukebox.instance.escolhendomonstro);
    }

    public void SwitchFxMute()
    {
        GoofyJukebox.instance.SwitchMute();
        PlayerPrefs.SetInt(KEY_SFX, GoofyJukebox.instance.IsMute() ? 0 : 1);
        UpdateButtonsMute();
    }

    public void SwitchMusicMute()
    {
        // The new state is the opposite of the player's current mute, so the stored value follows
        // the player rather than PlayerPrefs.
        bool isMute = !JukeboxPlayer.control.GetPlayerMute("Music");
        JukeboxPlayer.control.SetPlayerMute("Music", isMute);
        PlayerPrefs.SetInt(KEY_MUSIC, isMute ? 0 : 1);
        UpdateButtonsMute();
    }

    public void PlayLevelMusic()
    {
        MusicGame.instance.PlayMusic();
    }

    protected void UpdateButtonsMute()
    {
        if (nofx != null)
            nofx.SetActive(PlayerPrefs.GetInt(KEY_SFX) == 0);
        if (nomusic != null)
            nomusic.SetActive(PlayerPrefs.GetInt(KEY_MUSIC) == 0);

        PlayerPrefs.Save();
    }
}
