/*
 * Wraps the EazyTools SoundManager so that volumes come from the shared player profile: each play
 * call first copies the profile's music or effects volume into the library's global volume. Music
 * is chosen by index into LevelSounds and plays looping, with 5-second fade values; effect and
 * interface clips all go through the UI sound channel. Pause and resume act on all music at once.
 */
using UnityEngine;

// EazyTools Sound Manager
using EazyTools.SoundManager;


public class SoundsManager : MonoBehaviour
{
    //UI Sounds
    public AudioClip UIClick;
    public AudioClip UIPurchase;
    public AudioClip UIReward;

    //FX sounds
    public AudioClip FXConstruction;
    public AudioClip FXPhoneRing;
    public AudioClip FXPhonePickup;

    //General Music - Game Sounds
    public AudioClip[] LevelSounds;

    /// <summary>
    /// Only updates the global music volume, so the level changes without restarting the clip.
    /// </summary>
    public void updateMusicVolumeFromOptions()
    {
        SoundManager.globalMusicVolume = PlayerProfile.control.playerdata.volumeMusic;
    }

    public void playMusic(int musicId)
    {
        SoundManager.globalMusicVolume = PlayerProfile.control.playerdata.volumeMusic;
        // musicId must be a valid LevelSounds index; the profile volume is passed both as the
        // global level and as this clip's own volume.
        SoundManager.PlayMusic(LevelSounds[musicId], PlayerProfile.control.playerdata.volumeMusic, true, false, 5.0f, 5.0f);
    }

    public void pauseMusic()
    {
        SoundManager.PauseAllMusic();
    }

    public void unpauseMusic()
    {
        SoundManager.ResumeAllMusic();
    }

    public void playUI_Click()
    {
        // The effects volume is written into the UI channel's global level, which all six effect
        // methods share.
        SoundManager.globalUISoundsVolume = PlayerProfile.control.playerdata.volumeSFX;
        SoundManager.PlayUISound(UIClick);
    }

    public void playUI_Purchase()
    {
        SoundManager.globalUISoundsVolume = PlayerProfile.control.playerdata.volumeSFX;
        SoundManager.PlayUISound(UIPurchase);
    }

    public void playUI_Reward()
    {
        SoundManager.globalUISoundsVolume = PlayerProfile.control.playerdata.volumeSFX;
        SoundManager.PlayUISound(UIReward);
    }

    public void playFX_Construction()
    {
        SoundManager.globalUISoundsVolume = PlayerProfile.control.playerdata.volumeSFX;
        SoundManager.PlayUISound(FXConstruction);
    }

    public void playFX_PhoneRing()
    {
        SoundManager.globalUISoundsVolume = PlayerProfile.control.playerdata.volumeSFX;
        SoundManager.PlayUISound(FXPhoneRing);
    }

    public void playFX_PhonePickup()
    {
        SoundManager.globalUISoundsVolume = PlayerProfile.control.playerdata.volumeSFX;
        SoundManager.PlayUISound(FXPhonePickup);
    }
}
