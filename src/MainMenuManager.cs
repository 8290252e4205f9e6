/*
 * Drives the main menu: on start it scans up to three save slots on disk, then either opens the
 * new-profile panel when none exist or loads the slot stored under the lastProfileUsed preference.
 * The active profile lives in the shared PlayerProfile.control.playerdata object, and the menu
 * works on it through profileLoaderManager's LoadProfile, DefaultData, SaveProfile and
 * deleteProfile calls. Slot buttons choose between loading and creating by comparing their label
 * with the localized load text that loadAllProfiles wrote. Play either asks for a game style and
 * loads the intro scene, or, when gameStarted is nonzero, loads the town scene in the background.
 */
using ALVORIA;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary; 
using System.IO;
using GameCore;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    /// <summary>
    /// Receives slot numbers counted from 1, such as currentProfileSlot and the clicked button's
    /// id.
    /// </summary>
    public PlayerProfileSaver profileLoaderManager;
    /// <summary>
    /// Count of slot files seen by loadAllProfiles; Start zeroes it before the first scan and is
    /// the only place that reads it.
    /// </summary>
    private int tmpTotalProfilesFound;
    /// <summary>
    /// Slot counted from 1 that the next new profile is written to: 1 when no profiles exist,
    /// otherwise the number of the empty slot clicked.
    /// </summary>
    private int currentProfileSlot;
    /// <summary>
    /// Slot chosen for deletion, held from the moment the confirmation panel opens until Yes is
    /// clicked.
    /// </summary>
    private int tmpProfileSelectedToDelete;
    public SoundsManager mySoundManager;

    // loading screen
    public GameObject loadingScreen;

    // panel new profile
    public GameObject panelNewProfile;
    public Text textNewProfileName;
    public GameObject newPorfileNameInputField;

    // panel game style
    public GameObject panelGameStyle;

    //panel Profiles
    public const int maxProfiles = 3;
    public GameObject panelProfiles;
    /// <summary>
    /// Indexed from 0 while slot numbers and file names count from 1; this array and
    /// profileDeleteButton each need at least maxProfiles entries.
    /// </summary>
    public menuProfileSlot[] profileSlot;
    public GameObject[] profileDeleteButton;
    public GameObject panelAreYouSure;

    //panel options
    public GameObject panelOptions;
    public Slider volumeMusic;
    public Slider volumeSFX;
    public Toggle modeRelax;
    public Toggle modeMoves;
    public Toggle fullscreenToggle;

    //panel credits
    public GameObject panelCredits;

    //panel exit
    public GameObject panelExit;

    //Current profile
    public Text textCurrentProfile;

    /// <summary>
    /// Last focus state seen by Update, so music is paused or resumed once per focus change rather
    /// than every frame; starting false makes the first focused frame resume music.
    /// </summary>
    private bool isFocused = false;

    void Start()
    {
        // Reset before the scan so the zero check below counts only files found on this start.
        tmpTotalProfilesFound = 0;
		
        // load all profiles
        loadAllProfiles();

        // No save files: the first new profile goes to slot 1.
        if (tmpTotalProfilesFound == 0)
        {
            currentProfileSlot = 1;
            showNewProfilePanel();
        }
        else
        {
            // Written when a slot is loaded from the profiles panel; if it was never set, GetInt
            // returns 0.
            int sessionProfile = PlayerPrefs.GetInt("lastProfileUsed");
            profileLoaderManager.LoadProfile(sessionProfile);

            AudioAssistant myAudioAssistant = new AudioAssistant();
            myAudioAssistant.musicVolume = PlayerProfile.control.playerdata.volumeMusic;
            myAudioAssistant.sfxVolume = PlayerProfile.control.playerdata.volumeSFX;
            
        }

        // Runs on both paths; on the no-profile path the welcome text shows whatever name the
        // shared profile already holds.
        refreshMenuUI();
        startMenuMusic();

    }

    public void showPanelSelectGameStyle()
    {
        panelGameStyle.SetActive(true);
    }

    /// <summary>
    /// Relaxed style is stored as relaxedmode 1; the loading screen is shown before the blocking
    /// scene load.
    /// </summary>
    public void clickOnRelaxed()
    {
        loadingScreen.SetActive(true);
        PlayerProfile.control.playerdata.relaxedmode = 1;
        SceneManager.LoadScene("IntroTown");
    }

    /// <summary>
    /// Moves style is stored as relaxedmode 0.
    /// </summary>
    public void clickOnMoves()
    {
        loadingScreen.SetActive(true);
        PlayerProfile.control.playerdata.relaxedmode = 0;
        SceneManager.LoadScene("IntroTown");
    }

    /// <summary>
    /// Sets up trophy entries 0 to 9 of the current profile, passing four localized texts and six
    /// numbers to createTrophy for each, then starting each at level 1 with no progress and no
    /// rewards. The trophy array must hold at least ten entries; createNewProfile calls this after
    /// DefaultData and before saving.
    /// </summary>
    private void populateTrophies()
    {
        PlayerProfile.control.playerdata.trophy[0].createTrophy(0, Lang.Instance.GetString("achievements_1"), Lang.Instance.GetString("achievements_2"), Lang.Instance.GetString("achievements_3"), Lang.Instance.GetString("achievements_4"), 250, 500, 800, 3, 6, 10);
        PlayerProfile.control.playerdata.trophy[0].level = 1;
        PlayerProfile.control.playerdata.trophy[0].stillActive = true;
        PlayerProfile.control.playerdata.trophy[0].totalRewards = 0;
        // Reads goal[0] back after createTrophy has run, so this must stay after that call.
        PlayerProfile.control.playerdata.trophy[0].progressMax = PlayerProfile.control.playerdata.trophy[0].goal[0];
        PlayerProfile.control.playerdata.trophy[0].progress = 0;

        PlayerProfile.control.playerdata.trophy[1].createTrophy(1, Lang.Instance.GetString("achievements_5"), Lang.Instance.GetString("achievements_6"), Lang.Instance.GetString("achievements_7"), Lang.Instance.GetString("achievements_8"), 6, 18, 32, 4, 8, 14);
        PlayerProfile.control.playerdata.trophy[1].level = 1;
        PlayerProfile.control.playerdata.trophy[1].stillActive = true;
        PlayerProfile.control.playerdata.trophy[1].totalRewards = 0;
        PlayerProfile.control.playerdata.trophy[1].progressMax = PlayerProfile.control.playerdata.trophy[1].goal[0];
        PlayerProfile.control.playerdata.trophy[1].progress = 0;

        PlayerProfile.control.playerdata.trophy[2].createTrophy(2, Lang.Instance.GetString("achievements_9"), Lang.Instance.GetString("achievements_10"), Lang.Instance.GetString("achievements_11"), Lang.Instance.GetString("achievements_12"), 3, 7, 14, 3, 6, 12);
        PlayerProfile.control.playerdata.trophy[2].level = 1;
        PlayerProfile.control.playerdata.trophy[2].stillActive = true;
        PlayerProfile.control.playerdata.trophy[2].totalRewards = 0;
        PlayerProfile.control.playerdata.trophy[2].progressMax = PlayerProfile.control.playerdata.trophy[2].goal[0];
        PlayerProfile.control.playerdata.trophy[2].progress = 0;

        PlayerProfile.control.playerdata.trophy[3].createTrophy(3, Lang.Instance.GetString("achievements_13"), Lang.Instance.GetString("achievements_14"), Lang.Instance.GetString("achievements_15"), Lang.Instance.GetString("achievements_16"), 5, 12, 20, 3, 6, 8);
        PlayerProfile.control.playerdata.trophy[3].level = 1;
        PlayerProfile.control.playerdata.trophy[3].stillActive = true;
        PlayerProfile.control.playerdata.trophy[3].totalRewards = 0;
        PlayerProfile.control.playerdata.trophy[3].progressMax = PlayerProfile.control.playerdata.trophy[3].goal[0];
        PlayerProfile.control.playerdata.trophy[3].progress = 0;

        PlayerProfile.control.playerdata.trophy[4].createTrophy(0, Lang.Instance.GetString("achievements_17"), Lang.Instance.GetString("achievements_18"), Lang.Instance.GetString("achievements_19"), Lang.Instance.GetString("achievements_20"), 750, 1500, 2000, 3, 6, 12);
        PlayerProfile.control.playerdata.trophy[4].level = 1;
        PlayerProfile.control.playerdata.trophy[4].stillActive = true;
        PlayerProfile.control.playerdata.trophy[4].totalRewards = 0;
        PlayerProfile.control.playerdata.trophy[4].progressMax = PlayerProfile.control.playerdata.trophy[4].goal[0];
        PlayerProfile.control.playerdata.trophy[4].progress = 0;

        PlayerProfile.control.playerdata.trophy[5].createTrophy(0, Lang.Instance.GetString("achievements_21"), Lang.Instance.GetString("achievements_22"), Lang.Instance.GetString("achievements_23"), Lang.Instance.GetString("achievements_24"), 80, 180, 280, 4, 8, 14);
        PlayerProfile.control.playerdata.trophy[5].level = 1;
        PlayerProfile.control.playerdata.trophy[5].stillActive = true;
        PlayerProfile.control.playerdata.trophy[5].totalRewards = 0;
        PlayerProfile.control.playerdata.trophy[5].progressMax = PlayerProfile.control.playerdata.trophy[5].goal[0];
        PlayerProfile.control.playerdata.trophy[5].progress = 0;

        PlayerProfile.control.playerdata.trophy[6].createTrophy(0, Lang.Instance.GetString("achievements_25"), Lang.Instance.GetString("achievements_26"), Lang.Instance.GetString("achievements_27"), Lang.Instance.GetString("achievements_28"), 10, 20, 30, 5, 8, 12);
        PlayerProfile.control.playerdata.trophy[6].level = 1;
        PlayerProfile.control.playerdata.trophy[6].stillActive = true;
        PlayerProfile.control.playerdata.trophy[6].totalRewards = 0;
        PlayerProfile.control.playerdata.trophy[6].progressMax = PlayerProfile.control.playerdata.trophy[6].goal[0];
        PlayerProfile.control.playerdata.trophy[6].progress = 0;

        PlayerProfile.control.playerdata.trophy[7].createTrophy(0, Lang.Instance.GetString("achievements_29"), Lang.Instance.GetString("achievements_30"), Lang.Instance.GetString("achievements_31"), Lang.Instance.GetString("achievements_32"), 20, 45, 75, 4, 8, 14);
        PlayerProfile.control.playerdata.trophy[7].level = 1;
        PlayerProfile.control.playerdata.trophy[7].stillActive = true;
        PlayerProfile.control.playerdata.trophy[7].totalRewards = 0;
        PlayerProfile.control.playerdata.trophy[7].progressMax = PlayerProfile.control.playerdata.trophy[7].goal[0];
        PlayerProfile.control.playerdata.trophy[7].progress = 0;

        PlayerProfile.control.playerdata.trophy[8].createTrophy(0, Lang.Instance.GetString("achievements_33"), Lang.Instance.GetString("achievements_34"), Lang.Instance.GetString("achievements_35"), Lang.Instance.GetString("achievements_36"), 5, 12, 20, 3, 6, 8);
        PlayerProfile.control.playerdata.trophy[8].level = 1;
        PlayerProfile.control.playerdata.trophy[8].stillActive = true;
        PlayerProfile.control.playerdata.trophy[8].totalRewards = 0;
        PlayerProfile.control.playerdata.trophy[8].progressMax = PlayerProfile.control.playerdata.trophy[8].goal[0];
        PlayerProfile.control.playerdata.trophy[8].progress = 0;

        PlayerProfile.control.playerdata.trophy[9].createTrophy(0, Lang.Instance.GetString("achievements_37"), Lang.Instance.GetString("achievements_38"), Lang.Instance.GetString("achievements_39"), Lang.Instance.GetString("achievements_40"), 5, 12, 20, 6, 12, 16);
        PlayerProfile.control.playerdata.trophy[9].level = 1;
        PlayerProfile.control.playerdata.trophy[9].stillActive = true;
        PlayerProfile.control.playerdata.trophy[9].totalRewards = 0;
        PlayerProfile.control.playerdata.trophy[9].progressMax = PlayerProfile.control.playerdata.trophy[9].goal[0];
        PlayerProfile.control.playerdata.trophy[9].progress = 0;
    }

    /// <summary>
    /// Selects the name field so typing goes there at once; Update also lets Return submit while
    /// this panel is active.
    /// </summary>
    private void showNewProfilePanel()
    {
        panelNewProfile.SetActive(true);
        newPorfileNameInputField.GetComponent<InputField>().Select();
    }

    private void hideNewProfilePanel()
    {
        panelNewProfile.SetActive(false);
    }

    /// <summary>
    /// Ignores an empty name. Otherwise the profile is created and saved in currentProfileSlot,
    /// both panels close, the slot labels are rescanned and that slot is loaded back as the active
    /// profile.
    /// </summary>
    public void clickButtonCreateNewProfile()
    {
        if (textNewProfileName.text != string.Empty)
        {
            createNewProfile(textNewProfileName.text);
            hideNewProfilePanel();
            hideProfilesPanel();
            refreshProfiles();
            Debug.Log("after refresh " + PlayerProfile.control.playerdata.profileSlotToSave);
            profileLoaderManager.LoadProfile(currentProfileSlot);
            Debug.Log("after load " + PlayerProfile.control.playerdata.profileSlotToSave);
        }
    }

    /// <summary>
    /// Order as written: defaults first, then this profile's name, its slot number and its
    /// trophies, then a save.
    /// </summary>
    void createNewProfile(string pProfileName)
    {
        profileLoaderManager.DefaultData();
        PlayerProfile.control.playerdata.Name = pProfileName;
        PlayerProfile.control.playerdata.profileSlotToSave = currentProfileSlot;

        populateTrophies();
        profileLoaderManager.SaveProfile();
        Debug.Log("createNewProfile: after save " + PlayerProfile.control.playerdata.profileSlotToSave);
    }
    #region OptionsMenu
    /// <summary>
    /// On switches to fullscreen at the monitor's current resolution; off returns to a fixed 1280
    /// by 720 window. The choice is not written into the profile here.
    /// </summary>
    public void optionsSwitchFullscreen()
    {
        if (fullscreenToggle.isOn)
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        else
        {
            Screen.SetResolution(1280, 720, false);
        }
    }

    /// <summary>
    /// Fills the controls from the profile before showing them, so the panel opens with the stored
    /// values.
    /// </summary>
    public void showPanelOptions()
    {
        updateOptionsSettings();
        panelOptions.SetActive(true);
    }

    /// <summary>
    /// Closing is the step that saves: slider values go into the profile, into PlayerPrefs and
    /// through SaveProfile.
    /// </summary>
    public void hidePanelOptions()
    {
        saveOptionsSettings();
        panelOptions.SetActive(false);
    }

    /// <summary>
    /// Setting value and isOn here can fire the controls' change callbacks, such as toggleChanged,
    /// if they are wired to them in the scene.
    /// </summary>
    public void updateOptionsSettings()
    {
        volumeSFX.value = PlayerProfile.control.playerdata.volumeSFX;
        volumeMusic.value = PlayerProfile.control.playerdata.volumeMusic;
        fullscreenToggle.isOn = Screen.fullScreen;

        // Only 1 counts as relaxed; any other value shows the moves toggle as on.
        if (PlayerProfile.control.playerdata.relaxedmode == 1)
        {
            modeRelax.isOn = true;
            modeMoves.isOn = false;
        }
        else
        {
            modeRelax.isOn = false;
            modeMoves.isOn = true;
        }

    }

    /// <summary>
    /// The mode comes from the relax toggle alone: 1 when it is on, 0 when it is off, whichever
    /// toggle fired.
    /// </summary>
    public void toggleChanged(int toggleId)
    {
        if (modeRelax.isOn == true)
        {
            PlayerProfile.control.playerdata.relaxedmode = 1;
        }
        else
        {
            PlayerProfile.control.playerdata.relaxedmode = 0;
        }
    }

    /// <summary>
    /// Applies the music slider to the profile and to the playing music at once; writing it to disk
    /// waits for saveOptionsSettings.
    /// </summary>
    public void changeMusicVolume()
    {
        PlayerProfile.control.playerdata.volumeMusic = volumeMusic.value;
        mySoundManager.updateMusicVolumeFromOptions();
    }

    public void saveOptionsSettings()
    {
        PlayerProfile.control.playerdata.volumeSFX = volumeSFX.value;
        PlayerProfile.control.playerdata.volumeMusic = volumeMusic.value;
        // Volumes are also kept in PlayerPrefs under these keys, apart from the per-slot profile.
        PlayerPrefs.SetFloat("Music Volume", volumeMusic.value);
        PlayerPrefs.SetFloat("SFX Volume", volumeSFX.value);
        profileLoaderManager.SaveProfile();
    }

    #endregion
    #region CreditsMenu

    public void clickOnCredits()
    {
        // Going through hidePanelOptions means opening credits from options also saves the
        // options.
        hidePanelOptions();
        showPanelCredits();
    }

    public void showPanelCredits()
    {
        panelCredits.SetActive(true);
    }

    public void hidePanelCredits()
    {
        panelCredits.SetActive(false);
    }
    #endregion
    #region ProfilesMenu

    public void showProfilesPanel()
    {
        panelProfiles.SetActive(true);
        // Rescans the slot files each time the panel opens so the labels match what is on disk.
        refreshProfiles();
    }

    public void hideProfilesPanel()
    {
        panelProfiles.SetActive(false);
        // Refreshes the welcome text, since the active profile may have changed while the panel
        // was open.
        refreshMenuUI();
    }

    public void refreshProfiles()
    {
        loadAllProfiles();
    }

    /// <summary>
    /// buttonId is the slot number counted from 1. A slot whose label reads the localized load
    /// text, which loadAllProfiles sets for slots that have a file, is loaded and recorded as
    /// lastProfileUsed; any other slot becomes the target for a new profile. Example: button 2 with
    /// profile2.dat present loads slot 2 and stores the slot number the loaded data reports.
    /// </summary>
    public void clickCreateNewProfileButton(int buttonId)
    {
        if (profileSlot[buttonId - 1].profileSlotButtonText.text == Lang.Instance.GetString("main_menu_load"))
        {
            profileLoaderManager.LoadProfile(buttonId);
            hideProfilesPanel();
            PlayerPrefs.SetInt("lastProfileUsed", PlayerProfile.control.playerdata.profileSlotToSave);
        }
        else
        {
            currentProfileSlot = buttonId;
            showNewProfilePanel();
        }
    }

    /// <summary>
    /// For each slot it opens Defines.GetSavePath() plus /profileN.dat, with N the index plus 1,
    /// deserializes it with BinaryFormatter only to show the stored name, labels the button load or
    /// new, and shows the delete button only for slots with a file. The shared profile is not
    /// changed.
    /// </summary>
    private void loadAllProfiles()
    {
        for (int i = 0; i < MainMenuManager.maxProfiles; i++)
        {
            if (File.Exists(Defines.GetSavePath() + "/profile" + (i + 1) + ".dat"))
            {
                BinaryFormatter bf = new BinaryFormatter(); 
                FileStream file = File.Open(Defines.GetSavePath() + "/profile" + (i + 1) + ".dat", FileMode.Open);     

                PlayerData slotData;
                // finally closes the file even if deserializing throws; the exception still leaves
                // this method.
                try { slotData = (PlayerData)bf.Deserialize(file); }
                finally { file.Close(); }
                profileSlot[i].profileSlotName.text = slotData.Name.ToString();
                profileSlot[i].profileSlotButtonText.text = Lang.Instance.GetString("main_menu_load");
                // Only ever increases here; Start resets it.
                tmpTotalProfilesFound += 1;
                profileDeleteButton[i].SetActive(true);
            }
            else
            {
                profileSlot[i].profileSlotName.text = Lang.Instance.GetString("main_menu_empty");
                profileSlot[i].profileSlotButtonText.text = Lang.Instance.GetString("main_menu_new");
                profileDeleteButton[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Deletes through the loader, then rescans so the slot shows as empty with its delete button
    /// hidden.
    /// </summary>
    void deleteProfile(int profileId)
    {
        profileLoaderManager.deleteProfile(profileId);
        refreshProfiles();
    }

    /// <summary>
    /// Nothing is deleted yet; profileId waits here until the user answers the prompt.
    /// </summary>
    public void showDeleteAreYouSure(int profileId)
    {
        tmpProfileSelectedToDelete = profileId;
        panelAreYouSure.SetActive(true);
    }

    public void clickOnYesDeleteProfile()
    {
        deleteProfile(tmpProfileSelectedToDelete);
        panelAreYouSure.SetActive(false);
        refreshProfiles();
    }

    public void clickOnNoDeleteProfile()
    {
        panelAreYouSure.SetActive(false);
    }

    #endregion
    #region Exit Menu

    public void showPanelExit()
    {
        panelExit.SetActive(true);
    }

    public void hidePanelExit()
    {
        panelExit.SetActive(false);
    }

    public void exitGame()
    {
        Application.Quit();
    }

    #endregion

    public void startMenuMusic()
    {
        // Plays the first entry of the sound manager's music list.
        mySoundManager.playMusic(0);
    }

    public void refreshMenuUI()
    {
        // The localized welcome prefix is followed directly by the profile name.
        textCurrentProfile.text = Lang.Instance.GetString("main_menu_welcome") + PlayerProfile.control.playerdata.Name;
    }
    
    /// <summary>
    /// Pauses music when the application loses focus and resumes it when focus returns, acting only
    /// on the frame the state changes. Return also submits the new-profile panel when it is open
    /// with a non-empty name, by the same path as the create button.
    /// </summary>
    void Update()
    {
        if (Application.isFocused)
        {
            if (isFocused == false)
            {
                isFocused = true;
                mySoundManager.unpauseMusic();
            }
        }
        else
        {
            if (isFocused == true)
            {
                isFocused = false;
                mySoundManager.pauseMusic();
            }
        }

        if ((Input.GetKeyDown(KeyCode.Return)) && (panelNewProfile.activeSelf) && (textNewProfileName.text != string.Empty))
        {
            clickButtonCreateNewProfile();
        }
    }

    /// <summary>
    /// A profile with gameStarted 0 first picks a style, whose buttons load the intro scene; any
    /// other value goes to the town scene in the background with the loading screen up.
    /// </summary>
    public void playGame()
    {
        //start game - town
        if (PlayerProfile.control.playerdata.gameStarted == 0)
        {
            showPanelSelectGameStyle();
        }
        else
        {
            loadingScreen.SetActive(true);
            StartCoroutine(LoadYourAsyncScene());
        }
    }

    /// <summary>
    /// Yields once per frame until the town scene finishes loading; Unity switches to it when the
    /// load completes.
    /// </summary>
    IEnumerator LoadYourAsyncScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Town");
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    } 
}
