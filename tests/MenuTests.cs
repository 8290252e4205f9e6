/*
 * Covers the front end from the splash to the main menu: making the first profile, loading and
 * deleting profile slots, options that must survive a restart, the exit prompt, menu music and
 * where Play leads. Most tests begin with NewProfile, which creates Ana in slot 1. A later Start
 * call restarts the player on the same data folder, so anything checked after it came back from
 * the saved profile or from PlayerPrefs.
 */
using System.IO;
using EazyTools.SoundManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SplashShowsBothLogosThenLoadsTheMenu()
    {
        Start("Splash");
        Assert.True(Shown("PublisherLogo"));
        // The publisher logo holds for about 4 s, then the developer logo takes over, and the menu
        // loads after a further 4 s.
        Do("wait 4.1");
        Assert.False(Shown("PublisherLogo"));
        Assert.True(Shown("DeveloperLogo"));
        Do("wait 4");
        Assert.Equal("MainMenu", Engine.ActiveScene);
    }

    [Fact]
    public void FirstProfileIsMadeFromTheNewProfilePanel()
    {
        Start("MainMenu");
        Assert.True(Host.Active("InputName").GetComponent<InputField>().isFocused);
        Do("click ButtonCreate");
        // Create with an empty name writes no save file.
        Assert.False(File.Exists(SavePath(1)));
        // Return in the name field creates the profile just as the button does.
        Do("type InputName Ana", "key Return");
        Assert.True(File.Exists(SavePath(1)));
        Assert.Equal("Welcome, Ana", Text("Welcome"));
        Assert.Equal(200, Profile.money);
        Assert.Equal(1, Profile.maxLevelAvailable);
        Assert.All(Profile.trophy, t => Assert.True(t.stillActive && t.level == 1));
        // The first trophy text matches its first goal of 250, which ProfileSaverTests also
        // checks.
        Assert.Equal("Clear 250 glass", Profile.trophy[0].shortDesc[0]);
    }

    [Fact]
    public void ProfileSlotsLoadAndDeleteWithoutChangingTheCurrentProfile()
    {
        NewProfile();
        Do("click ButtonProfiles", "click Slot2Button", "type InputName Bob", "click ButtonCreate");
        Assert.Equal("Welcome, Bob", Text("Welcome"));
        Do("click ButtonProfiles");
        // A filled slot offers Load, and an empty slot shows no delete button.
        Assert.Equal("Load", Text("Slot2ButtonText"));
        Assert.False(Shown("Slot3Delete"));
        Do("click Slot1Button");
        // Loading slot 1 records it as lastProfileUsed, and that is what the restart below relies
        // on to greet Ana again.
        Assert.Equal(1, PlayerPrefs.GetInt("lastProfileUsed"));
        Do("click ButtonProfiles", "click ButtonCloseProfiles");
        Assert.Equal("Welcome, Ana", Text("Welcome"));
        Assert.Equal(1, Profile.profileSlotToSave);

        Do("click ButtonProfiles", "click Slot2Delete", "click ButtonNoDelete");
        Assert.True(File.Exists(SavePath(2)));
        // ButtonNoDelete keeps slot 2's file. ButtonYesDelete removes it and marks the slot Empty
        // without touching the loaded profile.
        Do("click Slot2Delete", "click ButtonYesDelete");
        Assert.False(File.Exists(SavePath(2)));
        Assert.Equal("Empty", Text("Slot2Name"));
        Assert.Equal("Ana", Profile.Name);

        Start("MainMenu");
        Assert.Equal("Welcome, Ana", Text("Welcome"));
    }

    [Fact]
    public void OptionsAreSavedAndComeBackAfterARestart()
    {
        NewProfile();
        Do("click ButtonOptions", "set SliderMusic 0.8");
        // The music slider takes effect at once, while the SFX volume reaches PlayerPrefs only
        // when the panel closes.
        Assert.Equal(0.8f, SoundManager.globalMusicVolume);
        Do("set SliderSFX 0.3", "click ToggleMoves", "click ToggleFullscreen");
        Assert.True(Screen.fullScreen);
        Assert.Equal(1920, Screen.width);
        Do("click ToggleFullscreen");
        // Fullscreen switches the width between 1920 and 1280.
        Assert.Equal(1280, Screen.width);
        Do("click ButtonCloseOptions");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("SFX Volume"));

        Start("MainMenu");
        Do("click ButtonOptions");
        Assert.Equal(0.8f, Host.Active("SliderMusic").GetComponent<Slider>().value);
        Assert.Equal(0.3f, Host.Active("SliderSFX").GetComponent<Slider>().value);
        Assert.True(Host.Active("ToggleMoves").GetComponent<Toggle>().isOn);
        // After the restart the sliders and toggle come back as set, and the ticked ToggleMoves
        // means relaxedmode 0.
        Assert.Equal(0, Profile.relaxedmode);

        Do("click ButtonCredits");
        Assert.False(Shown("PanelOptions"));
        Assert.True(Shown("PanelCredits"));
    }

    [Fact]
    public void ExitAsksFirst()
    {
        NewProfile();
        Do("click ButtonExit", "click ButtonNoExit");
        Assert.False(Shown("PanelExit"));
        // Declining leaves the panel closed and no quit requested; accepting requests the quit.
        Assert.False(Engine.QuitRequested);
        Do("click ButtonExit", "click ButtonYesExit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MusicPlaysAtTheProfileVolumeAndPausesWithoutFocus()
    {
        NewProfile();
        Start("MainMenu");
        Assert.Equal("MenuMusic", SoundManager.music.name);
        // The new profile's music volume reads 0.5, and losing focus pauses the music until focus
        // returns.
        Assert.Equal(0.5f, SoundManager.musicVolume);
        Do("focus off");
        Assert.True(SoundManager.musicPaused);
        Do("focus on");
        Assert.False(SoundManager.musicPaused);
    }

    [Fact]
    public void PlayAsksTheGameStyleOfANewProfileAndGoesToTownOnceStarted()
    {
        NewProfile();
        Do("click ButtonPlay");
        Assert.True(Shown("PanelGameStyle"));
        Do("click ButtonMoves");
        // A profile whose game has not started is asked to pick a style; Moves sets relaxedmode 0
        // and opens the intro.
        Assert.Equal(0, Profile.relaxedmode);
        Assert.Equal("IntroTown", Engine.ActiveScene);

        Start("MainMenu");
        Do("click ButtonTest");
        // ButtonTest raises the highest level to 10, and with gameStarted set, Play goes straight
        // to Town.
        Assert.Equal(10, Profile.HighestLevel);
        Profile.gameStarted = 1;
        Do("click ButtonPlay");
        Assert.Equal("Town", Engine.ActiveScene);
    }
}
