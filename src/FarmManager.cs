/*
 * Drives the town scene between levels by reading and writing the shared
 * PlayerProfile.control.playerdata record, opening and closing panels, and keeping the on-screen
 * counters in step with that record. Start restores scene objects from saved flags, may play a
 * story dialog for the level just finished, and then refreshes texts and building icons. Opening a
 * panel is paired with turning off the camera's scroll, drag and zoom, and closing it turns them
 * back on. Buying a building starts a coroutine that glides the camera to the site; only then do
 * money, crystals, trophy progress and the building tier change and the profile get saved.
 * Boosters are bought with crystals, and each booster count is capped at 99.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

public class FarmManager : MonoBehaviour {

    /// <summary>
    /// Shows dialogs by string id, such as "dialog_4". Most callers here hide the town UI and lock
    /// the camera before calling it.
    /// </summary>
    [SerializeField] private DialogManager dialogManager;
    /// <summary>
    /// Plays music track 0 at start plus the UI and construction sounds, and is paused or resumed
    /// by Update when window focus changes.
    /// </summary>
    [SerializeField] private SoundsManager soundsManager;
    /// <summary>
    /// Activated by checkDialogToShow while gameStarted is still 0.
    /// </summary>
    public GameObject playerCar1;
    /// <summary>
    /// Activated two seconds after checkDialogState moves dialogState from 1 to 2, through
    /// callLawerCar.
    /// </summary>
    public GameObject lawCar1;
    /// <summary>
    /// Per-building data, indexed 0 to 16 to match the playerdata.building flags. Start writes a
    /// name and description for every index, so the array must hold at least numberOfBuildings
    /// entries. The initializer size is only the default, because a size serialized in the
    /// Inspector replaces it when the scene loads.
    /// </summary>
    [SerializeField]
    public Building[] building = new Building[numberOfBuildings];
    /// <summary>
    /// Index 0 is the first build, followed by four groups of four (1-4, 5-8, 9-12, 13-16), which
    /// buildStructure checks as tiers.
    /// </summary>
    public const int numberOfBuildings = 17;

    /// <summary>
    /// Hidden by Start once tierBuildings is at least 1, and by buildStructure when building 0 is
    /// built.
    /// </summary>
    public GameObject oldHouse;
    /// <summary>
    /// Turned off in Start and turned back on in loadOutroScene just before the scene load.
    /// </summary>
    public GameObject loadingScreen;
    /// <summary>
    /// Slides in and out through showTownUI and hideTownUI rather than through SetActive.
    /// </summary>
    public GameObject UITownTop;
    public GameObject UITownBottom;
    /// <summary>
    /// Hidden by updateUI only while tierBuildings is 0, so no level can be started before building
    /// 0 exists.
    /// </summary>
    public GameObject UIButtonPlay;
    public GameObject UITrophiesCounter;
    /// <summary>
    /// Holds the summed trophy rewards that updateFarmTexts writes.
    /// </summary>
    public Text TrophiesCounter;

    /// <summary>
    /// Entries 0, 1 and 2 are turned on by updateUI once buildings 1, 2 and 3 are built.
    /// </summary>
    public GameObject[] UIButtonPowerUp;
    
    /// <summary>
    /// Booster counts that updateFarmTexts refreshes, including after each purchase.
    /// </summary>
    public Text textTornados;
    public Text textGloves;
    public Text textFireworks;

    /// <summary>
    /// Nine icons, three per booster type: 0-2 for tornado, 3-5 for glove and 6-8 for firework, as
    /// showBuyBoostersPanel lights them.
    /// </summary>
    public GameObject[] boostersIcons;
    /// <summary>
    /// Four build buttons. updateUI turns them on or off and swaps their sprites to the four
    /// buildings of the current tier.
    /// </summary>
    public GameObject[] buildingsIcons;
    public GameObject buildingsLeaves;

    /// <summary>
    /// Four check marks, one per build button. updateUI lights them for the current tier's
    /// buildings that are already built.
    /// </summary>
    public GameObject[] doneIcons;

    /// <summary>
    /// Image holders whose sprite setIconToButton replaces, indexed by build button 0 to 3.
    /// </summary>
    public GameObject[] spriteIcon;

    /// <summary>
    /// Purchase animations for tornado, glove and firework. clickOnBuyBooster turns the matching
    /// one on, and turns all three off when crystals fall short.
    /// </summary>
    public GameObject iconAnimationBooster1;
    public GameObject iconAnimationBooster2;
    public GameObject iconAnimationBooster3;
    /// <summary>
    /// Turned on after a building is finished, at the end of moveCameraForBuilding.
    /// </summary>
    public GameObject iconDiamondMove;
    /// <summary>
    /// Three price labels for packs of 1, 5 and 10. updateBoosterPanel writes them, and a failed
    /// purchase overwrites one of them with the shortfall.
    /// </summary>
    public Text[] boosterPrice;
    public GameObject[] boosterDescription;
    public Text textCrystalsInBoosterPanel;

    /// <summary>
    /// Each of these panels is opened and closed with SetActive by its show and hide pair.
    /// </summary>
    public GameObject panelPause;
    public GameObject panelOptions;
    public GameObject panelTrophies;
    public GameObject panelBuild;
    public GameObject panelLevels;
    public GameObject panelBoosters;

    public GameObject panelBuildStructure;
    /// <summary>
    /// showPanelBuildStructure lights at most one entry at a time: entry 0 for building 1, entry 1
    /// for building 2 and entry 2 for building 3.
    /// </summary>
    public GameObject[] powerupReward; //1=tornado, 2=glove, 3=firework
    public Text textBuildingName;
    public Text textBuildingDesc;
    public Text textReward;
    public Text textPrice;
    public Text textScore;
    public Text textMoney;
    public Text textCrystals;
    /// <summary>
    /// Its Image sprite is set to the selected building's icon each time the build panel opens.
    /// </summary>
    public GameObject selectedBuildingIcon;
    
    /// <summary>
    /// Index into building. showPanelBuildStructure sets it, and both clickOnBuildStructureButton
    /// and moveCameraForBuilding read it. The coroutine reads it at its end, after the camera move,
    /// not when it starts.
    /// </summary>
    public int buildingSelected;
    /// <summary>
    /// 0 for tornado, 1 for glove and 2 for firework. showBuyBoostersPanel sets it, and the price
    /// and purchase methods read it.
    /// </summary>
    private int boosterSelected;

    //Option
    public Slider volumeMusic;
    public Slider volumeSFX;
    public Toggle modeRelax;
    /// <summary>
    /// updateOptionsSettings shows this as the opposite of modeRelax. Only modeRelax is read back,
    /// by toggleChanged.
    /// </summary>
    public Toggle modeMoves;
    public Toggle fullscreenToggle;

    public GameObject gameCamera;
    public GameObject truck1;

    //TutorialSection
    public GameObject[] smallTutorial;

    //DIALOGS
    private int dialogState;
    private int dialogTest;

    /// <summary>
    /// Writes playerdata to storage. It is called after the refund in Start, when the intro
    /// finishes, after each finished building, for the level-100 dialog, when options are saved and
    /// when quitting.
    /// </summary>
    public PlayerProfileSaver profileSaver;
    /// <summary>
    /// Starts false, so the first focused frame in Update calls unpauseMusic once.
    /// </summary>
    private bool isFocused;
    
    //OneTimeInit
    void Start() {
        // Scene objects are restored from saved flags before the dialog check. Texts and icons are
        // refreshed after any refund, so they show the final totals.
        loadingScreen.SetActive(false);
        // The truck follows building 1's saved flag, so it reappears on every load once that
        // building exists.
        if (PlayerProfile.control.playerdata.building[1] == 1) truck1.SetActive(true);
        if(PlayerProfile.control.playerdata.tierBuildings>=1) oldHouse.SetActive(false);
        checkDialogToShow();
        // A resetLevel value of 1 marks a pending payout. goldMade is added to money once, the
        // flag is cleared and the profile is saved, so a reload does not pay it again. Example:
        // money 100 and goldMade 30 give money 130 and resetLevel 0.
        if (PlayerProfile.control.playerdata.resetLevel==1) {
            PlayerProfile.control.playerdata.resetLevel = 0;
            PlayerProfile.control.playerdata.money += PlayerProfile.control.playerdata.goldMade;
            profileSaver.SaveProfile();
        }
        updateFarmTexts();
        updateUI();
        enableBuildings();

        soundsManager.playMusic(0);
        // Localized strings are fetched under the keys building_name_N and building_description_N
        // for N from 0 to 16. They overwrite any text set in the Inspector.
        building[0].name	= ALVORIA.Lang.Instance.GetString("building_name_0");
        building[0].description = ALVORIA.Lang.Instance.GetString("building_description_0");

        building[1].name = ALVORIA.Lang.Instance.GetString("building_name_1");
        building[1].description = ALVORIA.Lang.Instance.GetString("building_description_1");

        building[2].name = ALVORIA.Lang.Instance.GetString("building_name_2");
        building[2].description = ALVORIA.Lang.Instance.GetString("building_description_2");

        building[3].name = ALVORIA.Lang.Instance.GetString("building_name_3");
        building[3].description = ALVORIA.Lang.Instance.GetString("building_description_3");

        building[4].name = ALVORIA.Lang.Instance.GetString("building_name_4");
        building[4].description = ALVORIA.Lang.Instance.GetString("building_description_4");

        building[5].name = ALVORIA.Lang.Instance.GetString("building_name_5");
        building[5].description = ALVORIA.Lang.Instance.GetString("building_description_5");

        building[6].name = ALVORIA.Lang.Instance.GetString("building_name_6");
        building[6].description = ALVORIA.Lang.Instance.GetString("building_description_6");

        building[7].name = ALVORIA.Lang.Instance.GetString("building_name_7");
        building[7].description = ALVORIA.Lang.Instance.GetString("building_description_7");

        building[8].name = ALVORIA.Lang.Instance.GetString("building_name_8");
        building[8].description = ALVORIA.Lang.Instance.GetString("building_description_8");

        building[9].name = ALVORIA.Lang.Instance.GetString("building_name_9");
        building[9].description = ALVORIA.Lang.Instance.GetString("building_description_9");

        building[10].name = ALVORIA.Lang.Instance.GetString("building_name_10");
        building[10].description = ALVORIA.Lang.Instance.GetString("building_description_10");

        building[11].name = ALVORIA.Lang.Instance.GetString("building_name_11");
        building[11].description = ALVORIA.Lang.Instance.GetString("building_description_11");

        building[12].name = ALVORIA.Lang.Instance.GetString("building_name_12");
        building[12].description = ALVORIA.Lang.Instance.GetString("building_description_12");

        building[13].name = ALVORIA.Lang.Instance.GetString("building_name_13");
        building[13].description = ALVORIA.Lang.Instance.GetString("building_description_13");

        building[14].name = ALVORIA.Lang.Instance.GetString("building_name_14");
        building[14].description = ALVORIA.Lang.Instance.GetString("building_description_14");

        building[15].name = ALVORIA.Lang.Instance.GetString("building_name_15");
        building[15].description = ALVORIA.Lang.Instance.GetString("building_description_15");

        building[16].name = ALVORIA.Lang.Instance.GetString("building_name_16");
        building[16].description = ALVORIA.Lang.Instance.GetString("building_description_16");
    }

    /// <summary>
    /// tut must be a valid index into smallTutorial. Showing a step does not hide the others, so
    /// callers that switch steps call hideSmallTutorial first, as buildStructure does.
    /// </summary>
    public void showSmallTutorial(int tut) {
        smallTutorial[tut].SetActive(true);
    }

    /// <summary>
    /// Hides every step. Panel openers call it so a hint does not stay on top of the panel.
    /// </summary>
    public void hideSmallTutorial() {
        for (int i = 0; i < smallTutorial.Length; i++) {
            smallTutorial[i].SetActive(false);
        }
    }

    /// <summary>
    /// buildStructure starts this for building 0. It shows tutorial step 1 one second later.
    /// </summary>
    IEnumerator activateTutorialPlay() {
        yield return new WaitForSeconds(1);
        showSmallTutorial(1);
    }

    //****PLAYER CAMERA****
    public void disablePlayerCameraMovement() {
        // Turns off edge scrolling, zoom and drag so that input aimed at a panel or dialog does
        // not move the view. enablePlayerCameraMovement restores all three.
        TDTK.CameraControl cameraControl=gameCamera.GetComponent<TDTK.CameraControl>();

        cameraControl.scrollCursorOnEdge = false;
        cameraControl.enableZoom =false;
        cameraControl.scrollCursorDrag = false;
    }
    public void enablePlayerCameraMovement() {
        TDTK.CameraControl cameraControl = gameCamera.GetComponent<TDTK.CameraControl>();

        cameraControl.scrollCursorOnEdge = true;
        cameraControl.enableZoom = true;
        cameraControl.scrollCursorDrag = true;
    }
    //********DIALOGS******

    public void TESTShowDialog(string dialID)
    {
        // Performs the same three steps as the checkDialogToShow branches, for any dialog id.
        hideTownUI();
        disablePlayerCameraMovement();
        dialogManager.ShowDialog(dialID);
    }

    /// <summary>
    /// levelJustPlayed holds one value, so at most one level branch matches. Each branch shows its
    /// dialog only while its dialogPlayed flag is 0, and then sets that flag. The flag indices are
    /// not the level numbers: level 5 uses dialogPlayed[4], and level 1 uses dialogPlayed[10].
    /// </summary>
    public void checkDialogToShow()
    {
        // While gameStarted is 0, the UI is hidden, the camera is locked and the car is shown at a
        // fixed spot. gameStarted becomes 1 only when checkDialogState runs with dialogState 2.
        // This block can run alongside a level branch.
        if (PlayerProfile.control.playerdata.gameStarted == 0) //Check intro dialog
        {
            hideTownUI();
            disablePlayerCameraMovement();
            playerCar1.SetActive(true);
            gameCamera.transform.position = new Vector3(207.2516f, 28.4f, 269.8618f);
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed ==5)
        { 
            // When the flag is already set, the method returns at once. Because only one level
            // branch can match, returning skips no other dialog.
            if (PlayerProfile.control.playerdata.dialogPlayed[4]==1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_4");
            PlayerProfile.control.playerdata.dialogPlayed[4] = 1;           
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 10)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[5] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_5");
            PlayerProfile.control.playerdata.dialogPlayed[5] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 23)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[6] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_6");
            PlayerProfile.control.playerdata.dialogPlayed[6] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 50)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[7] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_7");
            PlayerProfile.control.playerdata.dialogPlayed[7] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 80)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[8] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_8");
            PlayerProfile.control.playerdata.dialogPlayed[8] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 1)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[10] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_10");
            PlayerProfile.control.playerdata.dialogPlayed[10] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 3)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[11] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_11");
            PlayerProfile.control.playerdata.dialogPlayed[11] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 6)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[12] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_12");
            PlayerProfile.control.playerdata.dialogPlayed[12] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 8)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[13] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_13");
            PlayerProfile.control.playerdata.dialogPlayed[13] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 13)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[14] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_14");
            PlayerProfile.control.playerdata.dialogPlayed[14] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 16)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[15] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_15");
            PlayerProfile.control.playerdata.dialogPlayed[15] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 20)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[16] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_16");
            PlayerProfile.control.playerdata.dialogPlayed[16] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 25)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[17] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_17");
            PlayerProfile.control.playerdata.dialogPlayed[17] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 30)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[18] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_18");
            PlayerProfile.control.playerdata.dialogPlayed[18] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 37)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[19] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_19");
            PlayerProfile.control.playerdata.dialogPlayed[19] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 42)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[20] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_20");
            PlayerProfile.control.playerdata.dialogPlayed[20] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 46)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[21] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_21");
            PlayerProfile.control.playerdata.dialogPlayed[21] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 54)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[22] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_22");
            PlayerProfile.control.playerdata.dialogPlayed[22] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 60)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[23] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_23");
            PlayerProfile.control.playerdata.dialogPlayed[23] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 65)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[24] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_24");
            PlayerProfile.control.playerdata.dialogPlayed[24] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 70)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[25] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_25");
            PlayerProfile.control.playerdata.dialogPlayed[25] = 1;
        }

        if (PlayerProfile.control.playerdata.levelJustPlayed == 99)
        {
            if (PlayerProfile.control.playerdata.dialogPlayed[26] == 1) return; //dialog already played, do not show again
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_26");
            PlayerProfile.control.playerdata.dialogPlayed[26] = 1;
        }

        // Level 100 has no played flag. Instead, levelJustPlayed is moved to 101 and saved right
        // away, so no branch matches on the next load and dialog_27 shows once.
        if (PlayerProfile.control.playerdata.levelJustPlayed == 100)
        {
            hideTownUI();
            disablePlayerCameraMovement();
            dialogManager.ShowDialog("dialog_27");
            PlayerProfile.control.playerdata.levelJustPlayed = 101;
            profileSaver.SaveProfile();
        }

    }

    /// <summary>
    /// First step of the intro chain. Unlike startSecondDialog, it leaves the UI and camera as they
    /// are, which the gameStarted block has already set.
    /// </summary>
    public void startFirstDialog() {
        dialogManager.ShowDialog("dialog_intro3");
        dialogState = 1;
    }

    public void startSecondDialog() {
        hideTownUI();
        disablePlayerCameraMovement();
        dialogManager.ShowDialog("dialog_intro4");
        dialogState = 2;
    }

    /// <summary>
    /// time is the delay, in seconds, before the car appears.
    /// </summary>
    IEnumerator callLawerCar(float time) {
        yield return new WaitForSeconds(time);
        lawCar1.SetActive(true);
    }

    /// <summary>
    /// Advances the intro. State 1 moves to 2 and brings the car in after two seconds. State 2
    /// marks the game as started, saves, and shows tutorial step 0. Any other state does nothing.
    /// State 2 can also be reached through startSecondDialog, and it stays 2 after being handled.
    /// </summary>
    public void checkDialogState() {
        if (dialogState == 1) {
            hideTownUI();
            disablePlayerCameraMovement();
            dialogState++;
            // The string overload is used with the argument 2, which becomes the delay handed to
            // callLawerCar.
            StartCoroutine("callLawerCar", 2);
        }
        else {
            if (dialogState == 2) {
                PlayerProfile.control.playerdata.gameStarted = 1;
                profileSaver.SaveProfile();
                showSmallTutorial(0);
            }
        }
    }

    //********************************************
    
    //******PAUSE*******************

    public void showPanelPause() {
        // Clears tutorial hints before the pause panel covers the screen. hidePanelPause only
        // re-enables the camera.
        hideSmallTutorial();
        panelPause.SetActive(true);
        disablePlayerCameraMovement();
    }
    public void hidePanelPause() {
        panelPause.SetActive(false);
        enablePlayerCameraMovement();
    }

    /// <summary>
    /// Saves the profile before the main menu scene replaces this one.
    /// </summary>
    public void quitToMainMenu() {
        profileSaver.SaveProfile();
        SceneManager.LoadScene("MainMenu");
    }
    
    //************************************

    //*****LEVELS PANEL******************

    public void hideTownUI() {
        // Plays the transition-out on the top and bottom bars. showTownUI plays the transition-in
        // on the same two objects.
        BeautifulTransitions.Scripts.Transitions.TransitionHelper.TransitionOut(UITownTop);
        BeautifulTransitions.Scripts.Transitions.TransitionHelper.TransitionOut(UITownBottom);
    }

    public void showTownUI() {
        BeautifulTransitions.Scripts.Transitions.TransitionHelper.TransitionIn(UITownTop);
        BeautifulTransitions.Scripts.Transitions.TransitionHelper.TransitionIn(UITownBottom);
    }

    /// <summary>
    /// Opens level select. hidePanelLevels undoes the panel, UI and camera changes.
    /// </summary>
    public void showPanelLevels() {
        hideTownUI();
        panelLevels.SetActive(true);
        disablePlayerCameraMovement();
        hideSmallTutorial();
    }
    public void hidePanelLevels() {
        panelLevels.SetActive(false);
        showTownUI();
        enablePlayerCameraMovement();
    }

    //**********************************
    
    //******BOOSTERS PANEL****************
    
    public void showBuyBoostersPanel(int boosterId) {
        // Hides all nine icons and three descriptions, then lights the three icons and one
        // description of boosterId. An id outside 0 to 2 leaves them all hidden but still opens
        // the panel.
        hideSmallTutorial();
        boosterSelected = boosterId;
        for (int i = 0; i < 9; i++) {
            boostersIcons[i].SetActive(false);
        }
        for (int i = 0; i < 3; i++) {
            boosterDescription[i].SetActive(false);
        }
        if (boosterSelected == 0) {
            boostersIcons[0].SetActive(true);
            boostersIcons[1].SetActive(true);
            boostersIcons[2].SetActive(true);
            boosterDescription[0].SetActive(true);
        }
        if (boosterSelected == 1) {
            boostersIcons[3].SetActive(true);
            boostersIcons[4].SetActive(true);
            boostersIcons[5].SetActive(true);
            boosterDescription[1].SetActive(true);
        }
        if (boosterSelected == 2) {
            boostersIcons[6].SetActive(true);
            boostersIcons[7].SetActive(true);
            boostersIcons[8].SetActive(true);
            boosterDescription[2].SetActive(true);
        }
        // Runs after boosterSelected is set, because updateBoosterPanel reads it. It also clears
        // any "Need" text left by an earlier failed purchase.
        updateBoosterPanel();
        panelBoosters.SetActive(true);
        disablePlayerCameraMovement();
    }

    public void hideBuyBoosterPanel() {
        panelBoosters.SetActive(false);
        enablePlayerCameraMovement();
    }

    /// <summary>
    /// Prices per pack of 1, 5 and 10 are 5/22/40 for tornado, 8/36/64 for glove and 10/45/80 for
    /// firework. These strings must match the priceToPay values in clickOnBuyBooster.
    /// </summary>
    public void updateBoosterPanel() {
        if (boosterSelected == 0) {
            boosterPrice[0].text = "5";
            boosterPrice[1].text = "22";
            boosterPrice[2].text = "40";
        }
        if (boosterSelected == 1) {
            boosterPrice[0].text = "8";
            boosterPrice[1].text = "36";
            boosterPrice[2].text = "64";
        }
        if (boosterSelected == 2) {
            boosterPrice[0].text = "10";
            boosterPrice[1].text = "45";
            boosterPrice[2].text = "80";
        }
        // Shows the current crystal balance beside the prices.
        textCrystalsInBoosterPanel.text = PlayerProfile.control.playerdata.crystals.ToString();
    }

    /// <summary>
    /// Together with boosterSelected, quantity picks the price, the booster and the price label to
    /// reuse on failure. Only 1, 5 and 10 match a case. Example: glove with quantity 5 costs 36
    /// crystals and uses label 1.
    /// </summary>
    public void clickOnBuyBooster(int quantity) {
        int priceToPay = 0;
        ItemID boosterToUpgrade = ItemID.coin;
        int buttonToReset = 0;
        if (boosterSelected == 0 && quantity == 1) {
            priceToPay = 5;
            boosterToUpgrade = ItemID.tornado;
            buttonToReset = 0;
            iconAnimationBooster1.SetActive(true);
        }
        if (boosterSelected == 0 && quantity == 5) {
            priceToPay = 22;
            boosterToUpgrade = ItemID.tornado;
            buttonToReset = 1;
            iconAnimationBooster1.SetActive(true);
        }
        if (boosterSelected == 0 && quantity == 10) {
            priceToPay = 40;
            boosterToUpgrade = ItemID.tornado;
            buttonToReset = 2;
            iconAnimationBooster1.SetActive(true);
        }

        //Gloves
        if (boosterSelected == 1 && quantity == 1) {
            priceToPay = 8;
            boosterToUpgrade = ItemID.glove;
            buttonToReset = 0;
            iconAnimationBooster2.SetActive(true);
        }
        if (boosterSelected == 1 && quantity == 5) {
            priceToPay = 36;
            boosterToUpgrade = ItemID.glove;
            buttonToReset = 1;
            iconAnimationBooster2.SetActive(true);
        }
        if (boosterSelected == 1 && quantity == 10) {
            priceToPay = 64;
            boosterToUpgrade = ItemID.glove;
            buttonToReset = 2;
            iconAnimationBooster2.SetActive(true);
        }

        //Fireworks
        if (boosterSelected == 2 && quantity == 1) {
            priceToPay = 10;
            boosterToUpgrade = ItemID.firework;
            buttonToReset = 0;
            iconAnimationBooster3.SetActive(true);
        }
        if (boosterSelected == 2 && quantity == 5) {
            priceToPay = 45;
            boosterToUpgrade = ItemID.firework;
            buttonToReset = 1;
            iconAnimationBooster3.SetActive(true);
        }
        if (boosterSelected == 2 && quantity == 10) {
            priceToPay = 80;
            boosterToUpgrade = ItemID.firework;
            buttonToReset = 2;
            iconAnimationBooster3.SetActive(true);
        }
        // On success the booster count rises, crystals are spent, the purchase sound plays and the
        // panel closes. Example: 40 crystals spent on 10 tornados leave 0 crystals.
        if (PlayerProfile.control.playerdata.crystals >= priceToPay) {
            PlayerProfile.control.playerdata.IncreaseBoosterBy(boosterToUpgrade, quantity);
            PlayerProfile.control.playerdata.crystals -= priceToPay;
            soundsManager.playUI_Purchase();
            hideBuyBoosterPanel();
        }
        else {
            // Example: 3 crystals against a 5-crystal tornado make label 0 read "Need 2", and the
            // panel stays open.
            int missingCrystals = priceToPay - PlayerProfile.control.playerdata.crystals;
            boosterPrice[buttonToReset].text = "Need " + missingCrystals;
            // Nothing was bought, so no purchase icon plays.
            iconAnimationBooster1.SetActive(false);
            iconAnimationBooster2.SetActive(false);
            iconAnimationBooster3.SetActive(false);
        }

        //Reset booster count if above 99
        if (PlayerProfile.control.playerdata.GetBoosterCount(ItemID.tornado) > 99) PlayerProfile.control.playerdata.SetBoosterCount(ItemID.tornado, 99);
        // The cap runs after every click, for all three types. So a count of 95 plus 10 ends at
        // 99, and the units above 99 are not kept.
        if(PlayerProfile.control.playerdata.GetBoosterCount(ItemID.glove)>99) PlayerProfile.control.playerdata.SetBoosterCount(ItemID.glove, 99);
        if(PlayerProfile.control.playerdata.GetBoosterCount(ItemID.firework)>99) PlayerProfile.control.playerdata.SetBoosterCount(ItemID.firework, 99);
        // Refreshes the top-bar counters whether or not the purchase went through.
        updateFarmTexts();

    }

    //*************************************

    //*******BUILDING PANEL***************
    IEnumerator moveCameraForBuilding(Transform objectToMove, Vector3 a, Vector3 b, float speed, int buildingID) {
        // Locks the cursor while the camera glides, and releases it only after the build has been
        // applied.
        Cursor.lockState = CursorLockMode.Locked;
        // step is the fraction of the path covered per fixed update. Example: distance 80, speed
        // 40 and fixedDeltaTime 0.02 give step 0.01, which is about 100 fixed updates, or two
        // seconds. A zero distance gives an infinite step, which ends the loop after one pass.
        float step = (speed / (a - b).magnitude) * Time.fixedDeltaTime;
        float t = 0;
        while (t <= 1.0f) {
            t += step; // Goes from 0 to 1, incrementing by step each time
            objectToMove.position = Vector3.Lerp(a, b, t); // Move objectToMove closer to b
            yield return new WaitForFixedUpdate();         // Leave the routine and return here in the next frame
        }
        objectToMove.position = b;
        yield return new WaitForSeconds(.25f);
        // Only after the move and a quarter-second pause is the price taken from money. Then the
        // building is turned on, trophy 2 gains one step and crystals gain the building's reward.
        // This reads buildingSelected, not the buildingID parameter.
        PlayerProfile.control.playerdata.money -= building[buildingSelected].price;
        buildStructure(buildingSelected);
        PlayerProfile.control.playerdata.trophy[2].addProgress(1);
        PlayerProfile.control.playerdata.crystals += building[buildingSelected].reward;
        // Texts and icons are refreshed after buildStructure, so a tier change made there is shown
        // at once.
        updateFarmTexts();
        updateUI();
        iconDiamondMove.SetActive(true);
        soundsManager.playFX_Construction();
        Cursor.lockState = CursorLockMode.None;
        enablePlayerCameraMovement();
        // Saves once all the changes from this build have been made.
        profileSaver.SaveProfile();
    }

    /// <summary>
    /// Maps a button to a building index by tier. At tier 0 it is always building 0. At tier n from
    /// 1 to 4, buttonId plus 4*(n-1) is used. Example: tier 3 and button 2 give building 10. Tier 5
    /// leaves buildingSelected as it was.
    /// </summary>
    public void showPanelBuildStructure(int buttonId) {
        hideSmallTutorial();
        if (PlayerProfile.control.playerdata.tierBuildings == 0) buildingSelected = 0;

        if (PlayerProfile.control.playerdata.tierBuildings == 1) buildingSelected = buttonId;//number 1 2 3 4
        if (PlayerProfile.control.playerdata.tierBuildings == 2) buildingSelected = buttonId + 4;//number 5 6 7 8
        if (PlayerProfile.control.playerdata.tierBuildings == 3) buildingSelected = buttonId + 8;//number 9 10 11 12
        if (PlayerProfile.control.playerdata.tierBuildings == 4) buildingSelected = buttonId + 12;//number 13 14 15 16

        // Clicking a building that is already built does nothing.
        if (PlayerProfile.control.playerdata.building[buildingSelected] == 1) return;

        textBuildingName.text = building[buildingSelected].name;
        textBuildingDesc.text = building[buildingSelected].description;
        textReward.text = building[buildingSelected].reward.ToString();
        textPrice.text = building[buildingSelected].price.ToString();
        //first power-up
        powerupReward[0].SetActive(false);
        powerupReward[1].SetActive(false);
        powerupReward[2].SetActive(false);
        if (buildingSelected == 1) {
            powerupReward[0].SetActive(true);
        }
        //second power-up
        if (buildingSelected == 2) {
            powerupReward[1].SetActive(true);
        }
        //third power-up
        if (buildingSelected == 3) {
            powerupReward[2].SetActive(true);
        }
        selectedBuildingIcon.GetComponent<Image>().sprite = building[buildingSelected].icon;
        panelBuildStructure.SetActive(true);
        disablePlayerCameraMovement();
    }

    public void hidePanelBuildStructure() {
        panelBuildStructure.SetActive(false);
        enablePlayerCameraMovement();
    }

    /// <summary>
    /// When money is short of the price, the price label becomes the localized "building_need" text
    /// plus the shortfall. Example: price 500 and money 320 append 180. Otherwise the panel closes
    /// and the camera move starts, and nothing is charged until that coroutine ends.
    /// </summary>
    public void clickOnBuildStructureButton() {
        if (building[buildingSelected].price > PlayerProfile.control.playerdata.money) {
            textPrice.text = ALVORIA.Lang.Instance.GetString("building_need") + (building[buildingSelected].price - PlayerProfile.control.playerdata.money);
        }
        else {
            panelBuildStructure.SetActive(false);
            Vector3 point = building[buildingSelected].cameraPos;
            // Keeps the camera's current height and moves it only across to the building's camera
            // position.
            point.y = gameCamera.transform.position.y;
            StartCoroutine(moveCameraForBuilding(gameCamera.transform, gameCamera.transform.position, point, 40f, buildingSelected));
        }
    }

    /// <summary>
    /// Turns the building on, sets its saved flag, and moves tierBuildings forward when its group
    /// is complete. Buildings 1 to 3 each switch the tutorial to the next step.
    /// </summary>
    void buildStructure(int buildingID) {
        building[buildingID].Object.SetActive(true);
        PlayerProfile.control.playerdata.building[buildingID] = 1;
        // Building 0 alone unlocks tier 1 and removes the old house.
        if (buildingID == 0) {
            PlayerProfile.control.playerdata.tierBuildings = 1;
            StartCoroutine("activateTutorialPlay");
            oldHouse.SetActive(false);
        }
        if (buildingID == 1) {
            hideSmallTutorial();
            showSmallTutorial(2);
        }
        if (buildingID == 2) {
            hideSmallTutorial();
            showSmallTutorial(3);
        }
        if (buildingID == 3) {
            hideSmallTutorial();
            showSmallTutorial(4);
        }
        // For buildings 1 to 4, the tier becomes 2 only when all four flags are 1. Example:
        // finishing building 3 while 4 is unbuilt keeps tier 1.
        if (buildingID > 0 && buildingID < 5) {
            int tier2=1;
            for (int i = 1; i < 5; i++) {
                if (PlayerProfile.control.playerdata.building[i] == 0) tier2 = 0;
            }
            if (tier2 == 1) {
                PlayerProfile.control.playerdata.tierBuildings = 2;
            }
        }

        // The same pattern covers each later group: 5-8 unlock tier 3 and 9-12 unlock tier 4.
        if (buildingID > 4 && buildingID < 9) {
            int tier3=1;
            for (int i = 5; i < 9; i++) {
                if (PlayerProfile.control.playerdata.building[i] == 0) tier3 = 0;
            }
            if (tier3 == 1) {
                PlayerProfile.control.playerdata.tierBuildings = 3;
            }
        }

        if (buildingID > 8 && buildingID < 13) {
            int tier4=1;
            for (int i = 9; i < 13; i++) {
                if (PlayerProfile.control.playerdata.building[i] == 0) tier4 = 0;
            }
            if (tier4 == 1) {
                PlayerProfile.control.playerdata.tierBuildings = 4;
            }
        }

        // The last group runs up to numberOfBuildings, so with 17 it checks 13 to 16. Tier 5 hides
        // every build button in updateUI.
        if (buildingID > 12 && buildingID < numberOfBuildings) {
            int tier5=1;
            for (int i = 13; i < numberOfBuildings; i++) {
                if (PlayerProfile.control.playerdata.building[i] == 0) tier5 = 0;
            }
            if (tier5 == 1) {
                PlayerProfile.control.playerdata.tierBuildings = 5;
            }
        }
    }
    //**********************************

    //*********TROPHY PANEL***********
    public void showTrophiesPanel() {
        // Clears tutorial hints and locks the camera while trophies are shown.
        panelTrophies.SetActive(true);
        disablePlayerCameraMovement();
        hideSmallTutorial();
    }
    public void hideTrophiesPanel() {
        panelTrophies.SetActive(false);
        enablePlayerCameraMovement();
    }
    //********************************
    
    //*******OPTIONS PANEL********
    public void showPanelOptions() {
        // Loads the saved values into the controls before showing them, so the panel matches
        // playerdata. Camera movement is left unchanged here.
        updateOptionsSettings();
        panelOptions.SetActive(true);
    }

    public void hidePanelOptions() {
        panelOptions.SetActive(false);
    }

    public void updateOptionsSettings() {
        volumeSFX.value = PlayerProfile.control.playerdata.volumeSFX;
        volumeMusic.value = PlayerProfile.control.playerdata.volumeMusic;
        fullscreenToggle.isOn = Screen.fullScreen;
        if (PlayerProfile.control.playerdata.relaxedmode == 1) {
            modeRelax.isOn = true;
            modeMoves.isOn = false;
        }
        else {
            modeRelax.isOn = false;
            modeMoves.isOn = true;
        }
    }
    //TOGGLE
    public void toggleChanged(int toggleId) {
        // toggleId is not read. relaxedmode follows modeRelax alone, 1 when on and 0 otherwise,
        // and is stored only by the next profile save.
        if (modeRelax.isOn == true) {
            PlayerProfile.control.playerdata.relaxedmode = 1;
        }
        else {
            PlayerProfile.control.playerdata.relaxedmode = 0;
        }
    }

    //BUTTON SAVE
    public void saveOptionsSettings() {
        // Stores both volumes in playerdata and in PlayerPrefs under "Music Volume" and "SFX
        // Volume", then saves the profile and closes the panel.
        PlayerProfile.control.playerdata.volumeSFX = volumeSFX.value;
        PlayerProfile.control.playerdata.volumeMusic = volumeMusic.value;
        PlayerPrefs.SetFloat("Music Volume", volumeMusic.value);
        PlayerPrefs.SetFloat("SFX Volume", volumeSFX.value);
        profileSaver.SaveProfile();
        hidePanelOptions();
    }

    /// <summary>
    /// Applies the slider value at once through the sound manager, without saving.
    /// </summary>
    public void changeMusicVolume() {
        PlayerProfile.control.playerdata.volumeMusic = volumeMusic.value;
        soundsManager.updateMusicVolumeFromOptions();
    }

    /// <summary>
    /// On scene load, reactivates every building whose saved flag is 1. Unbuilt ones keep their
    /// scene state.
    /// </summary>
    void enableBuildings() {
        for (int i = 0; i < numberOfBuildings; i++) {
            if (PlayerProfile.control.playerdata.building[i] == 1) {
                building[i].Object.SetActive(true);
            }
        }
    }

    //Stop/play music on lost/regain focus for a game
    void Update() {
        // Acts only when focus changes, so pause and unpause each run once per change rather than
        // every frame.
        if (Application.isFocused) {
            if (!isFocused) {
                isFocused = true;
                soundsManager.unpauseMusic();
            }
        }
        else if (isFocused) {
            isFocused = false;
            soundsManager.pauseMusic();
        }
    }
    //**********UPDATE UI***********

    public void setIconToButton(int idButton, int idIcon) {
        // Copies the icon of building idIcon into the Image of button idButton.
        spriteIcon[idButton].GetComponent<Image>().sprite = building[idIcon].icon;
    }

    /// <summary>
    /// Rebuilds the town HUD from tierBuildings and the building flags. It shows the power-up
    /// buttons for buildings 1 to 3, and the four build buttons with the current tier's group and a
    /// done mark on each built one. Tier 0 shows only button 0, with building 0's icon, and hides
    /// the play button.
    /// </summary>
    public void updateUI() {

        // Done marks, the play button and the power-up buttons are reset first, so each call
        // starts from a known state.
        for (int i = 0; i < 4; i++) {
            doneIcons[i].SetActive(false);
        }
        UIButtonPlay.SetActive(true);
        UIButtonPowerUp[0].SetActive(false);
        UIButtonPowerUp[1].SetActive(false);
        UIButtonPowerUp[2].SetActive(false);
        if (PlayerProfile.control.playerdata.building[1] == 1) {
            UIButtonPowerUp[0].SetActive(true);
        }
        if (PlayerProfile.control.playerdata.building[2] == 1) {
            UIButtonPowerUp[1].SetActive(true);
        }
        if (PlayerProfile.control.playerdata.building[3] == 1) {
            UIButtonPowerUp[2].SetActive(true);
        }

        if (PlayerProfile.control.playerdata.tierBuildings == 0) {
            buildingsIcons[0].SetActive(true);
            buildingsIcons[1].SetActive(false);
            buildingsIcons[2].SetActive(false);
            buildingsIcons[3].SetActive(false);
            buildingsLeaves.SetActive(false);
            setIconToButton(0, 0);
            UIButtonPlay.SetActive(false);
        }
        else if (PlayerProfile.control.playerdata.tierBuildings == 5) {
            buildingsIcons[0].SetActive(false);
            buildingsIcons[1].SetActive(false);
            buildingsIcons[2].SetActive(false);
            buildingsIcons[3].SetActive(false);
            buildingsLeaves.SetActive(false);
        }
        else if (PlayerProfile.control.playerdata.tierBuildings == 1) {
            if (PlayerProfile.control.playerdata.building[1] == 1) {
                doneIcons[0].SetActive(true);
            }
            if (PlayerProfile.control.playerdata.building[2] == 1) {
                doneIcons[1].SetActive(true);
            }
            if (PlayerProfile.control.playerdata.building[3] == 1) {
                doneIcons[2].SetActive(true);
            }
            if (PlayerProfile.control.playerdata.building[4] == 1) {
                doneIcons[3].SetActive(true);
            }
            buildingsIcons[0].SetActive(true);
            buildingsIcons[1].SetActive(true);
            buildingsIcons[2].SetActive(true);
            buildingsIcons[3].SetActive(true);
            buildingsLeaves.SetActive(true);
            setIconToButton(0, 1);
            setIconToButton(1, 2);
            setIconToButton(2, 3);
            setIconToButton(3, 4);
        }
        else if (PlayerProfile.control.playerdata.tierBuildings == 2) {
            if (PlayerProfile.control.playerdata.building[5] == 1) {
                doneIcons[0].SetActive(true);
            }
            if (PlayerProfile.control.playerdata.building[6] == 1) {
                doneIcons[1].SetActive(true);
            }
            if (PlayerProfile.control.playerdata.building[7] == 1) {
                doneIcons[2].SetActive(true);
            }
            if (PlayerProfile.control.playerdata.building[8] == 1) {
                doneIcons[3].SetActive(true);
            }
            buildingsIcons[0].SetActive(true);
            buildingsIcons[1].SetActive(true);
            buildingsIcons[2].SetActive(true);
            buildingsIcons[3].SetActive(true);
            buildingsLeaves.SetActive(true);
            setIconToButton(0, 5);
            setIconToButton(1, 6);
            setIconToButton(2, 7);
            setIconToButton(3, 8);
        }
        else if (PlayerProfile.control.playerdata.tierBuildings == 3) {
            if (PlayerProfile.control.playerdata.building[9] == 1) {
                doneIcons[0].SetActive(true);
            }
            if (PlayerProfile.control.playerdata.building[10] == 1) {
                doneIcons[1].SetActive(true);
            }
            if (PlayerProfile.control.playerdata.building[11] == 1) {
                doneIcons[2].SetActive(true);
            }
            if (PlayerProfile.control.playerdata.building[12] == 1) {
                doneIcons[3].SetActive(true);
            }
            buildingsIcons[0].SetActive(true);
            buildingsIcons[1].SetActive(true);
            buildingsIcons[2].SetActive(true);
            buildingsIcons[3].SetActive(true);
            buildingsLeaves.SetActive(true);
            setIconToButton(0, 9);
            setIconToButton(1, 10);
            setIconToButton(2, 11);
            setIconToButton(3, 12);
        }
        else if (PlayerProfile.control.playerdata.tierBuildings == 4) {
            if (PlayerProfile.control.playerdata.building[13] == 1) {
                doneIcons[0].SetActive(true);
            }
            if (PlayerProfile.control.playerdata.building[14] == 1) {
                doneIcons[1].SetActive(true);
            }
            if (PlayerProfile.control.playerdata.building[15] == 1) {
                doneIcons[2].SetActive(true);
            }
            if (PlayerProfile.control.playerdata.building[16] == 1) {
                doneIcons[3].SetActive(true);
            }
            buildingsIcons[0].SetActive(true);
            buildingsIcons[1].SetActive(true);
            buildingsIcons[2].SetActive(true);
            buildingsIcons[3].SetActive(true);
            buildingsLeaves.SetActive(true);
            setIconToButton(0, 13);
            setIconToButton(1, 14);
            setIconToButton(2, 15);
            setIconToButton(3, 16);
        }
        
    }

    /// <summary>
    /// Copies money, crystals, score and the three booster counts into their labels, then the
    /// trophy total.
    /// </summary>
    public void updateFarmTexts() {
        textMoney.text = PlayerProfile.control.playerdata.money.ToString();
        textCrystals.text = PlayerProfile.control.playerdata.crystals.ToString();
        textScore.text = PlayerProfile.control.playerdata.totalScore.ToString();
        textTornados.text = PlayerProfile.control.playerdata.GetBoosterCount(ItemID.tornado).ToString();
        textGloves.text = PlayerProfile.control.playerdata.GetBoosterCount(ItemID.glove).ToString();
        textFireworks.text = PlayerProfile.control.playerdata.GetBoosterCount(ItemID.firework).ToString();
        int trophyReward = 0;
        // Sums the rewards of every trophy. The counter is shown only when the sum is above zero.
        for (int i = 0; i < PlayerData.trophySize; i++) {
            // The label is written on each pass, so after the loop it holds the full total.
            // Example: rewards 0, 2 and 1 show "3", and the counter appears.
            trophyReward += PlayerProfile.control.playerdata.trophy[i].totalRewards;
            TrophiesCounter.text = trophyReward.ToString();
        }
        if (trophyReward > 0) UITrophiesCounter.SetActive(true);
        else UITrophiesCounter.SetActive(false);
    }

    public void playUIRewardSound() {
        soundsManager.playUI_Reward();
    }
    /// <summary>
    /// Shows the loading screen, then loads the outro scene.
    /// </summary>
    public void loadOutroScene() {
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("OutroTown");
    }

    /// <summary>
    /// Adds one progress step to trophy 0.
    /// </summary>
    public void trophyOne() {
        PlayerProfile.control.playerdata.trophy[0].addProgress(1);
    }
}
