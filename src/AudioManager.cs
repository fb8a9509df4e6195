/*
 * Plays sound effects and background music through two AudioSources, and stores sound and music
 * on/off switches in PlayerPrefs under "Sound" and "Music" as 1 for on and 0 for off. Each named
 * Play method passes a Resources path to PlaySound, which does nothing while sound is off. The
 * music volume is restored from a value that only PlayMusic captures, so PlayMusic has to run
 * before SetMusicOn(true) can give a nonzero volume.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource SoundPlayer;

    public AudioSource MusicPlayer;

    private float musicPlayerDefaultVolume;

    public bool IsSoundOn
    {
        get
        {
            // A missing key is written as 1, so both switches start on for a new player.
            if(!PlayerPrefs.HasKey("Sound"))
            {
                PlayerPrefs.SetInt("Sound", 1);
            }

            return PlayerPrefs.GetInt("Sound")==1;
        }
    }
    
    public bool IsMusicOn
    {
        get
        {
            if(!PlayerPrefs.HasKey("Music"))
            {
                PlayerPrefs.SetInt("Music", 1);
            }
            return PlayerPrefs.GetInt("Music")==1;
        }
    }

    public void SetSoundOn(bool isOn)
    {
        PlayerPrefs.SetInt("Sound",isOn?1:0);
        SoundPlayer.volume = isOn?1:0;
    }
    
    public void SetMusicOn(bool isOn)
    {
        PlayerPrefs.SetInt("Music",isOn?1:0);
        MusicPlayer.volume = isOn?musicPlayerDefaultVolume:0;
    }

    private void Awake()
    {
        // Set on each Awake, so the last AudioManager to wake becomes Instance.
        Instance = this;
    }

    public void PlayLvUpSound()
    {
        PlaySound("Audio/Sound/notify-at-new");
    }
    public void PlayBehit()
    {
        PlaySound("Audio/Sound/behit");
    }

    public void PlayDuckClick()
    {
        PlaySound("Audio/Sound/ducksound");
    }
    
    public void PlayUIClick()
    {
        PlaySound("Audio/Sound/ui_button_click");
    }
    
    public void PlayRandomDuck()
    {
        PlaySound("Audio/Sound/ducksound2");
    }

    public void PlayLazyClick()
    {
        PlaySound("Audio/Sound/qipao");
    }

    public void PlayBigTuk()
    {
        PlaySound("Audio/Sound/datuk_appear");
    }

    public void PlayHarmer()
    {
        PlaySound("Audio/Sound/jianzao_appear");
    }

    public void PlayCoinLackSound()
    {
        PlaySound("Audio/Sound/CoinLake");
    }

    public void PlayGetCoinSound()
    {
        PlaySound("Audio/Sound/GetCoin");
    }

    public void PlaySkillSound()
    {
        PlaySound("Audio/Sound/skill0");
    }

    public void PlayCheer()
    {
        PlaySound("Audio/Sound/huanhu");
    }

    private void PlaySound(string name)
    {
        if (!IsSoundOn)
        {
            return;
        }
        // The clip is loaded by path on every call, and PlayOneShot lets a new effect overlap one
        // that is still playing.
        var clip = Resources.Load<AudioClip>(name);
        SoundPlayer.clip = clip;
        SoundPlayer.PlayOneShot(clip);
    }

    public void PlayMusic()
    {
        // The inspector volume is read before the switch may zero it, and SetMusicOn reuses this
        // value.
        musicPlayerDefaultVolume = MusicPlayer.volume;
        MusicPlayer.Play();
        MusicPlayer.volume = IsMusicOn? musicPlayerDefaultVolume:0;
    }
}
