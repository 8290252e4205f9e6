// The scenes the scripts load, built as the editor would: just the objects the scripts look up or
// bind, their fields, tags, button events and animation events; plain values where a scene holds
// data, and blank placeholders for art and sound.
using System.Collections.Generic;
using BeautifulTransitions.Scripts.Transitions;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code when the engine loads that scene. Register maps every scene
/// name to a builder method. Each builder first calls Common for the profile, saver, localization
/// and sound objects, then creates what its scripts need and wires fields and persistent button,
/// toggle, slider and animation events by method name. Small helpers create and parent objects,
/// while Dialogs, Options, Shop and CutScene assemble the parts that scenes share. Objects shown
/// later start inactive, and in Town the templates sit under an inactive Prefabs object.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scene names used elsewhere, such as "MainMenu" for the splash and "Town" for the level-end
    /// button, must match these strings exactly.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("IntroTown", IntroTown);
        Engine.RegisterScene("Town", Town);
        Engine.RegisterScene("Game", Game);
        Engine.RegisterScene("OutroTown", OutroTown);
        Engine.RegisterScene("Demo", Demo);
    }

    // ---------- building blocks ----------

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        // The object is parented before SetActive, so an inactive object hides itself and every
        // child from Host.Active and Show, which both check activeInHierarchy.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "", string translationKey = null)
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        // The localization component is added only when a translation key is given.
        if (translationKey != null) label.gameObject.AddComponent<UILocalization>().TranslationKey = translationKey;
        return label;
    }

    static GameObject Button(string name, GameObject parent, Object target, string method, object argument = null, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        // The listener is stored by method name with at most one argument, as the inspector stores
        // it, so the target must have a method of that name.
        go.AddComponent<Button>().onClick.AddPersistentListener(target, method, argument);
        return go;
    }

    static Slider Slider(string name, GameObject parent, Object target = null, string method = null)
    {
        Slider slider = Obj(name, parent).AddComponent<Slider>();
        // Without a target the slider gets no listener, as with the SFX slider in Options.
        if (target != null) slider.onValueChanged.AddPersistentListener(target, method);
        return slider;
    }

    static Toggle Toggle(string name, GameObject parent, ToggleGroup group, Object target, string method, object argument = null)
    {
        Toggle toggle = Obj(name, parent).AddComponent<Toggle>();
        toggle.group = group;
        toggle.onValueChanged.AddPersistentListener(target, method, argument);
        return toggle;
    }

    /// <summary>
    /// Art and sound are blank objects that carry only a name, and the name is what tells them
    /// apart.
    /// </summary>
    static T Asset<T>(string name) where T : Object, new() { return new T { name = name }; }

    /// <summary>An animation that calls the method on the object's scripts that many seconds
    /// after the object shows.</summary>
    static void AnimationEvent(GameObject go, float time, string method)
    {
        // Each call adds its own Animator holding one event, timed in seconds and naming a method
        // that scripts on the same object must have.
        go.AddComponent<Animator>().events.Add(new UnityEngine.AnimationEvent { time = time, functionName = method });
    }

    /// <summary>PlayerProfile, its saver, the localization and the sounds, in every scene.</summary>
    static PlayerProfileSaver Common(string music, out SoundsManager sounds)
    {
        // These objects come first in every scene; later steps of MainMenu find
        // LocalizationManager by name, so it must already exist.
        Obj("PlayerProfile").AddComponent<PlayerProfile>();
        PlayerProfileSaver saver = Obj("ProfileSaver").AddComponent<PlayerProfileSaver>();
        Obj("LocalizationManager").AddComponent<LocalizationManager>();
        sounds = Obj("SoundsManager").AddComponent<SoundsManager>();
        // Each scene gets one level-sound clip named after the music argument, such as "TownMusic"
        // in Town.
        sounds.LevelSounds = new[] { Asset<AudioClip>(music) };
        sounds.UIClick = Asset<AudioClip>("Click");
        sounds.UIPurchase = Asset<AudioClip>("Purchase");
        sounds.UIReward = Asset<AudioClip>("Reward");
        sounds.FXConstruction = Asset<AudioClip>("Construction");
        sounds.FXPhoneRing = Asset<AudioClip>("PhoneRing");
        sounds.FXPhonePickup = Asset<AudioClip>("PhonePickup");
        return saver;
    }

    /// <summary>The dialog button with its text, and NPC1 to NPC5 with their portraits.</summary>
    static DialogManager Dialogs()
    {
        DialogManager dialogs = Obj("DialogManager").AddComponent<DialogManager>();
        // The dialog button starts hidden at the root, and each click calls ShowNextDialogOrClose.
        // Its DialogText label is a child, so it hides along with the button.
        dialogs.ButtonDialog = Button("ButtonDialog", null, dialogs, "ShowNextDialogOrClose", null, false);
        Label("DialogText", dialogs.ButtonDialog);
        string[] names = { "Player", "Lawyer", "Mayor", "Baker", "Farmer" };
        // NPCs are numbered from 1 while names is indexed from 0, so i = 3 gives key npc3, name
        // Mayor and a hidden child named Portrait3 Mayor.
        for (int i = 1; i <= 5; i++)
        {
            DialogNPC npc = Obj("NPC" + i).AddComponent<DialogNPC>();
            npc.Key = "npc" + i;
            npc.Name = names[i - 1];
            // WholeGO is the NPC's own object.
            npc.WholeGO = npc.gameObject;
            npc.Portrait = Obj("Portrait" + i + " " + names[i - 1], npc.gameObject, false);
        }
        return dialogs;
    }

    /// <summary>The options panel's controls, shared by the menu and the town.</summary>
    static GameObject Options(Object manager, out Slider music, out Slider sfx, out Toggle relaxed, out Toggle moves)
    {
        // The panel starts hidden at the root; Town moves it under its canvas afterwards.
        GameObject panel = Obj("PanelOptions", null, false);
        music = Slider("SliderMusic", panel, manager, "changeMusicVolume");
        // The SFX slider gets no listener here.
        sfx = Slider("SliderSFX", panel);
        // Both mode toggles share one ToggleGroup on the panel, so Host.Click only ever switches
        // one of them on. Each sends its own argument, 0 or 1, to toggleChanged.
        ToggleGroup group = panel.AddComponent<ToggleGroup>();
        relaxed = Toggle("ToggleRelaxed", panel, group, manager, "toggleChanged", 0);
        moves = Toggle("ToggleMoves", panel, group, manager, "toggleChanged", 1);
        return panel;
    }

    // ---------- Splash ----------

    static void Splash()
    {
        Common("SplashMusic", out _);
        SplashManager splash = Obj("SplashManager").AddComponent<SplashManager>();
        splash.sceneToSwitch = "MainMenu";
        splash.publisherLogo = Obj("PublisherLogo", null, false);
        splash.developerLogo = Obj("DeveloperLogo", null, false);
        // Both logos start hidden. When the publisher logo's transition out completes, the
        // developer logo is shown, and when that logo's transition out completes, loadMainMenu is
        // called.
        splash.publisherLogo.AddComponent<TransitionEvents>().onTransitionOutComplete.AddPersistentListener(splash.developerLogo, "SetActive", true);
        splash.developerLogo.AddComponent<TransitionEvents>().onTransitionOutComplete.AddPersistentListener(splash, "loadMainMenu");
    }

    // ---------- MainMenu ----------

    static void MainMenu()
    {
        SoundsManager sounds;
        PlayerProfileSaver saver = Common("MenuMusic", out sounds);
        MainMenuManager menu = Obj("MainMenuManager").AddComponent<MainMenuManager>();
        // The menu gets the saver and the sounds that Common just built for this scene.
        menu.profileLoaderManager = saver;
        menu.mySoundManager = sounds;
        menu.textCurrentProfile = Label("Welcome", null);
        Button("ButtonPlay", null, menu, "playGame");
        Button("ButtonProfiles", null, menu, "showProfilesPanel");
        Button("ButtonOptions", null, menu, "showPanelOptions");
        Button("ButtonExit", null, menu, "showPanelExit");
        // ButtonTest calls UpLevel on an AdjustmentScript on its own Adjustment object, not on the
        // menu.
        Button("ButtonTest", null, Obj("Adjustment").AddComponent<AdjustmentScript>(), "UpLevel");

        menu.panelNewProfile = Obj("PanelNewProfile", null, false);
        Label("TitleNewProfile", menu.panelNewProfile, "", "main_menu_new");
        menu.newPorfileNameInputField = Obj("InputName", menu.panelNewProfile);
        InputField field = menu.newPorfileNameInputField.AddComponent<InputField>();
        // One Text is both the field's text component and textNewProfileName, so typed text lands
        // in the label the menu holds.
        field.textComponent = menu.textNewProfileName = Label("InputText", menu.newPorfileNameInputField);
        Button("ButtonCreate", menu.panelNewProfile, menu, "clickButtonCreateNewProfile");

        menu.panelGameStyle = Obj("PanelGameStyle", null, false);
        Button("ButtonRelaxed", menu.panelGameStyle, menu, "clickOnRelaxed");
        Button("ButtonMoves", menu.panelGameStyle, menu, "clickOnMoves");

        menu.panelProfiles = Obj("PanelProfiles", null, false);
        // Both arrays are sized by MainMenuManager.maxProfiles, so slot i and delete button i line
        // up.
        menu.profileSlot = new menuProfileSlot[MainMenuManager.maxProfiles];
        menu.profileDeleteButton = new GameObject[MainMenuManager.maxProfiles];
        for (int i = 0; i < MainMenuManager.maxProfiles; i++)
        {
            menuProfileSlot slot = menu.profileSlot[i] = new menuProfileSlot();
            slot.profileSlot = Obj("Slot" + (i + 1), menu.panelProfiles);
            slot.profileSlotName = Label("Slot" + (i + 1) + "Name", slot.profileSlot);
            // Slot buttons pass a 1-based index: the first slot's create and delete buttons send
            // 1, and the third slot's send 3.
            slot.profileSlotButton = Button("Slot" + (i + 1) + "Button", slot.profileSlot, menu, "clickCreateNewProfileButton", i + 1);
            slot.profileSlotButtonText = Label("Slot" + (i + 1) + "ButtonText", slot.profileSlotButton);
            menu.profileDeleteButton[i] = Button("Slot" + (i + 1) + "Delete", slot.profileSlot, menu, "showDeleteAreYouSure", i + 1);
        }
        Button("ButtonCloseProfiles", menu.panelProfiles, menu, "hideProfilesPanel");
        menu.panelAreYouSure = Obj("PanelAreYouSure", null, false);
        Button("ButtonYesDelete", menu.panelAreYouSure, menu, "clickOnYesDeleteProfile");
        Button("ButtonNoDelete", menu.panelAreYouSure, menu, "clickOnNoDeleteProfile");

        // The out arguments write the sliders and toggles straight into the menu's fields.
        menu.panelOptions = Options(menu, out menu.volumeMusic, out menu.volumeSFX, out menu.modeRelax, out menu.modeMoves);
        menu.fullscreenToggle = Obj("ToggleFullscreen", menu.panelOptions).AddComponent<Toggle>();
        // An OptionsManager on the toggle's own object handles fullscreen and gets the toggle as
        // its fullscreenToggle.
        OptionsManager options = menu.fullscreenToggle.gameObject.AddComponent<OptionsManager>();
        options.fullscreenToggle = menu.fullscreenToggle;
        menu.fullscreenToggle.onValueChanged.AddPersistentListener(options, "optionsSwitchFullscreen");
        // GameObject.Find succeeds only because Common created LocalizationManager earlier in this
        // same build; the button passes "English" to changeLanguage.
        Button("ButtonEnglish", menu.panelOptions, GameObject.Find("LocalizationManager").GetComponent<LocalizationManager>(), "changeLanguage", "English");
        Button("ButtonCredits", menu.panelOptions, menu, "clickOnCredits");
        Button("ButtonCloseOptions", menu.panelOptions, menu, "hidePanelOptions");

        menu.panelCredits = Obj("PanelCredits", null, false);
        Button("ButtonCloseCredits", menu.panelCredits, menu, "hidePanelCredits");
        menu.panelExit = Obj("PanelExit", null, false);
        Button("ButtonYesExit", menu.panelExit, menu, "exitGame");
        Button("ButtonNoExit", menu.panelExit, menu, "hidePanelExit");
        menu.loadingScreen = Obj("LoadingScreen", null, false);
    }

    // ---------- IntroTown ----------

    /// <summary>The intro's or outro's manager, with the scene's sounds and dialogs wired to it.</summary>
    static T CutScene<T>(string music, out DialogManager dialogs) where T : MonoBehaviour, new()
    {
        SoundsManager sounds;
        Common(music, out sounds);
        // The manager's object is named after its type, such as IntroSceneManager.
        T manager = Obj(typeof(T).Name).AddComponent<T>();
        dialogs = Dialogs();
        // dialogManager and soundManager are set by reflection, so they may be private serialized
        // fields; a wrong name fails while the scene is being built.
        Set(manager, "dialogManager", dialogs);
        Set(manager, "soundManager", sounds);
        return manager;
    }

    static void IntroTown()
    {
        DialogManager dialogs;
        IntroSceneManager intro = CutScene<IntroSceneManager>("IntroMusic", out dialogs);
        // The dialog manager and the intro manager point at each other.
        dialogs.myIntroSceneManager = intro;
        intro.carOld = Obj("CarOld");
        intro.carNew = Obj("CarNew", null, false);
        intro.fadeIn = Obj("FadeIn", null, false);
        GameObject animation = Obj("IntroAnimation");
        animation.AddComponent<IntroAnimationEvent1>().mySceneManager = intro;
        // Two seconds after IntroAnimation shows, its event calls _startDialog on
        // IntroAnimationEvent1, which holds the intro manager.
        AnimationEvent(animation, 2f, "_startDialog");
    }

    // ---------- OutroTown ----------

    static void OutroTown()
    {
        DialogManager dialogs;
        OutroSceneManager outro = CutScene<OutroSceneManager>("OutroMusic", out dialogs);
        dialogs.myOutroManager = outro;
        // The outro starts with FadeIn shown and with FadeOut and ButtonTheEnd hidden; the end
        // button calls backToMainMenu.
        outro.fadeIn = Obj("FadeIn");
        outro.fadeOut = Obj("FadeOut", null, false);
        outro.buttonTheEnd = Button("ButtonTheEnd", null, outro, "backToMainMenu", null, false);
        // Three townspeople, each with an idle clip and a PeopleCelebrate script.
        for (int i = 1; i <= 3; i++)
        {
            GameObject person = Obj("Townsperson" + i, null);
            person.AddComponent<Animation>().clip = Asset<AnimationClip>("idle");
            person.AddComponent<PeopleCelebrate>();
        }
    }

    /// <summary>Sets a serialized private field, as the inspector does.</summary>
    static void Set(object target, string field, object value)
    {
        // Searches public and non-public instance fields of the object's runtime type. GetField
        // returns null for an unknown name, so SetValue is then called on null and throws a
        // NullReferenceException.
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
    }

    // ---------- Town ----------

    static readonly int[] buildingPrices = { 50, 30, 30, 30, 30, 300, 300, 300, 300, 600, 600, 600, 600, 1000, 1000, 1000, 1000 };
    /// <summary>
    /// Prices and rewards are indexed by building id and need at least
    /// FarmManager.numberOfBuildings entries. Building 0 costs 50 and rewards 5; building 13 costs
    /// 1000 and rewards 20.
    /// </summary>
    static readonly int[] buildingRewards = { 5, 5, 5, 5, 5, 10, 10, 10, 10, 15, 15, 15, 15, 20, 20, 20, 20 };

    static void Town()
    {
        SoundsManager sounds;
        PlayerProfileSaver saver = Common("TownMusic", out sounds);
        FarmManager farm = Obj("FarmManager").AddComponent<FarmManager>();
        farm.profileSaver = saver;
        // soundsManager and dialogManager are set by reflection, and the dialog manager gets
        // myFarmManager so each can reach the other.
        Set(farm, "soundsManager", sounds);
        DialogManager dialogs = Dialogs();
        dialogs.myFarmManager = farm;
        Set(farm, "dialogManager", dialogs);

        // The camera is tagged MainCamera and starts at (200, 40, 240); its CameraControl shows in
        // Show as camera free or camera locked.
        farm.gameCamera = Obj("MainCamera");
        farm.gameCamera.tag = "MainCamera";
        farm.gameCamera.transform.position = new Vector3(200, 40, 240);
        farm.gameCamera.AddComponent<Camera>();
        farm.gameCamera.AddComponent<TDTK.CameraControl>();

        // The town: its buildings, the old house, the cars and the truck.
        farm.building = new Building[FarmManager.numberOfBuildings];
        // Each hidden building sits 8 units further in x and 4 in z than the last, with its camera
        // spot 40 up and 30 back in z. Building 2 is at (196, 0, 308), with its camera at (196,
        // 40, 278).
        for (int i = 0; i < FarmManager.numberOfBuildings; i++)
        {
            Building b = farm.building[i] = new Building();
            b.id = i;
            b.icon = Asset<Sprite>("BuildingIcon" + i);
            b.Object = Obj("Building" + i, null, false);
            b.Object.transform.position = new Vector3(180 + 8 * i, 0, 300 + 4 * i);
            b.cameraPos = new Vector3(180 + 8 * i, 40, 270 + 4 * i);
            b.price = buildingPrices[i];
            b.reward = buildingRewards[i];
        }
        farm.oldHouse = Obj("OldHouse");
        farm.truck1 = Obj("Truck", null, false);
        farm.playerCar1 = Obj("PlayerCar", null, false);
        // Both cars start hidden with an IntroAnimationEvent2 bound to the farm. Three seconds
        // after each shows, PlayerCar calls _startDialog and LawyerCar calls _startSecondDialog.
        farm.playerCar1.AddComponent<IntroAnimationEvent2>().myFarmManager = farm;
        AnimationEvent(farm.playerCar1, 3f, "_startDialog");
        farm.lawCar1 = Obj("LawyerCar", null, false);
        farm.lawCar1.AddComponent<IntroAnimationEvent2>().myFarmManager = farm;
        AnimationEvent(farm.lawCar1, 3f, "_startSecondDialog");

        // The town UI.
        GameObject canvas = new GameObject("Canvas", true);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1280, 720);
        // The top and bottom bars are children of the canvas, whose RectTransform is sized 1280 by
        // 720.
        farm.UITownTop = Obj("UITownTop", canvas);
        farm.textMoney = Label("Money", farm.UITownTop);
        farm.textCrystals = Label("Crystals", farm.UITownTop);
        farm.textScore = Label("Score", farm.UITownTop);
        Button("ButtonPause", farm.UITownTop, farm, "showPanelPause");
        Button("ButtonTrophies", farm.UITownTop, farm, "showTrophiesPanel");
        farm.UITrophiesCounter = Obj("TrophiesCounter", farm.UITownTop);
        farm.TrophiesCounter = Label("TrophiesCounterText", farm.UITrophiesCounter);

        farm.UITownBottom = Obj("UITownBottom", canvas);
        farm.UIButtonPlay = Button("ButtonPlay", farm.UITownBottom, farm, "showPanelLevels");
        // Four build slots send 1-based arguments, so BuildSlot3 calls showPanelBuildStructure
        // with 3. Each slot holds an Image icon and a hidden Done marker.
        farm.buildingsIcons = new GameObject[4];
        farm.spriteIcon = new GameObject[4];
        farm.doneIcons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            farm.buildingsIcons[i] = Button("BuildSlot" + (i + 1), farm.UITownBottom, farm, "showPanelBuildStructure", i + 1);
            farm.spriteIcon[i] = Obj("SlotIcon" + (i + 1), farm.buildingsIcons[i]);
            farm.spriteIcon[i].AddComponent<Image>();
            farm.doneIcons[i] = Obj("Done" + (i + 1), farm.buildingsIcons[i], false);
        }
        farm.buildingsLeaves = Obj("Leaves", farm.UITownBottom);
        // The order Tornado, Glove, Firework fixes the 0-based argument sent to
        // showBuyBoostersPanel. It also decides which count label becomes textTornados, textGloves
        // and textFireworks.
        string[] boosters = { "Tornado", "Glove", "Firework" };
        farm.UIButtonPowerUp = new GameObject[3];
        Text[] boosterCounts = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            farm.UIButtonPowerUp[i] = Button("Button" + boosters[i], farm.UITownBottom, farm, "showBuyBoostersPanel", i);
            boosterCounts[i] = Label(boosters[i] + "Count", farm.UIButtonPowerUp[i]);
        }
        farm.textTornados = boosterCounts[0];
        farm.textGloves = boosterCounts[1];
        farm.textFireworks = boosterCounts[2];
        // The test buttons call TESTShowDialog with "dialog_4" and call trophyOne.
        Button("ButtonTestDialog", farm.UITownBottom, farm, "TESTShowDialog", "dialog_4");
        Button("ButtonTrophyOne", farm.UITownBottom, farm, "trophyOne");

        // The floating icon over building 1's place.
        GameObject floating = new GameObject("FloatingIcon", true);
        floating.transform.SetParent(canvas.transform);
        IconFloating icon = floating.AddComponent<IconFloating>();
        icon.canvasRectT = (RectTransform)canvas.transform;
        icon.iconRect = (RectTransform)floating.transform;
        // The floating icon lives under the canvas and is bound to building index 1, the second
        // building.
        icon.building3D = farm.building[1].Object.transform;

        // Effect icons hide themselves when their animation ends.
        GameObject Effect(string name)
        {
            // Each effect icon starts hidden; one second after it shows, its animation event calls
            // disableMe on its DisableMeAfterAnimation.
            GameObject effect = Obj(name, canvas, false);
            effect.AddComponent<DisableMeAfterAnimation>();
            AnimationEvent(effect, 1f, "disableMe");
            return effect;
        }
        farm.iconDiamondMove = Effect("IconDiamond");
        farm.iconAnimationBooster1 = Effect("IconTornado");
        farm.iconAnimationBooster2 = Effect("IconGlove");
        farm.iconAnimationBooster3 = Effect("IconFirework");

        // The build panel.
        farm.panelBuildStructure = Obj("PanelBuildStructure", canvas, false);
        // panelBuild and panelBuildStructure are the same object.
        farm.panelBuild = farm.panelBuildStructure;
        farm.textBuildingName = Label("BuildingName", farm.panelBuildStructure);
        farm.textBuildingDesc = Label("BuildingDescription", farm.panelBuildStructure);
        farm.textReward = Label("BuildingReward", farm.panelBuildStructure);
        farm.textPrice = Label("BuildingPrice", farm.panelBuildStructure);
        farm.selectedBuildingIcon = Obj("SelectedIcon", farm.panelBuildStructure);
        farm.selectedBuildingIcon.AddComponent<Image>();
        farm.powerupReward = new GameObject[3];
        // One hidden unlock marker per booster, in the same order.
        for (int i = 0; i < 3; i++) farm.powerupReward[i] = Obj("Unlocks" + boosters[i], farm.panelBuildStructure, false);
        Button("ButtonBuild", farm.panelBuildStructure, farm, "clickOnBuildStructureButton");
        Button("ButtonCloseBuild", farm.panelBuildStructure, farm, "hidePanelBuildStructure");

        // The boosters shop.
        farm.panelBoosters = Obj("PanelBoosters", canvas, false);
        // Shop writes the new icons, descriptions, prices and crystals label straight into the
        // farm's fields.
        Shop(farm.panelBoosters, farm, out farm.boostersIcons, out farm.boosterDescription, out farm.boosterPrice, out farm.textCrystalsInBoosterPanel);

        // Pause and options.
        farm.panelPause = Obj("PanelPause", canvas, false);
        Button("ButtonResume", farm.panelPause, farm, "hidePanelPause");
        Button("ButtonOptionsFromPause", farm.panelPause, farm, "showPanelOptions");
        Button("ButtonQuitToMenu", farm.panelPause, farm, "quitToMainMenu");
        farm.panelOptions = Options(farm, out farm.volumeMusic, out farm.volumeSFX, out farm.modeRelax, out farm.modeMoves);
        // Options builds its panel at the root, so it is moved under the canvas here and stays
        // inactive.
        farm.panelOptions.transform.SetParent(canvas.transform);
        farm.fullscreenToggle = Obj("ToggleFullscreen", farm.panelOptions).AddComponent<Toggle>();
        // In Town, a SwitchToFullscreen drives the fullscreen toggle instead of the menu's
        // OptionsManager, through the same method name.
        SwitchToFullscreen fullscreen = farm.fullscreenToggle.gameObject.AddComponent<SwitchToFullscreen>();
        fullscreen.fullscreenToggle = farm.fullscreenToggle;
        farm.fullscreenToggle.onValueChanged.AddPersistentListener(fullscreen, "optionsSwitchFullscreen");
        Button("ButtonSaveOptions", farm.panelOptions, farm, "saveOptionsSettings");
        Button("ButtonCloseOptions", farm.panelOptions, farm, "hidePanelOptions");

        // Prefabs is inactive, so the trophy and level slot templates under it never count as
        // active, and Host.Active and Show skip them.
        GameObject prefabs = Obj("Prefabs", null, false);

        // The trophies panel and its slot.
        farm.panelTrophies = Obj("PanelTrophies", canvas, false);
        PanelTrophies trophies = farm.panelTrophies.AddComponent<PanelTrophies>();
        trophies.myFarmManager = farm;
        trophies.parentObject = Obj("TrophyWall", farm.panelTrophies);
        trophies.textPagination = Label("TrophyPage", farm.panelTrophies);
        Button("ButtonPrevTrophies", farm.panelTrophies, trophies, "prevPage");
        Button("ButtonNextTrophies", farm.panelTrophies, trophies, "nextPage");
        Button("ButtonCloseTrophies", farm.panelTrophies, farm, "hideTrophiesPanel");
        GameObject trophySlot = trophies.trophySlot = Obj("TrophySlot", prefabs);
        Label("Name", trophySlot);
        Label("Description", trophySlot);
        GameObject slider = Obj("Slider", trophySlot);
        slider.AddComponent<Slider>();
        Label("Text", slider);
        // The claim text is created and then hidden at once.
        Label("Text Claim", trophySlot, "", null).gameObject.SetActive(false);
        Obj("Image Diamond", trophySlot, false);
        GameObject claim = Obj("Claim", trophySlot, false);
        // Claim's button calls collectReward on a ButtonClaimReward on the same object.
        claim.AddComponent<Button>().onClick.AddPersistentListener(claim.AddComponent<ButtonClaimReward>(), "collectReward");
        GameObject medals = Obj("Image Trophies", trophySlot);
        // Bronze, Silver and Gold start hidden under Image Trophies.
        foreach (string medal in new[] { "Bronze", "Silver", "Gold" }) Obj(medal, medals, false);

        // The levels panel, its slot and the level starter.
        farm.loadingScreen = Obj("LoadingScreen", null, false);
        GameObject starter = Obj("LevelStarter");
        starter.tag = "LevelStarter";
        // LevelStarter is tagged LevelStarter and holds the same loading screen object as the
        // farm.
        starter.AddComponent<LevelStarter>().loadingScreen = farm.loadingScreen;
        farm.panelLevels = Obj("PanelLevels", canvas, false);
        PanelSelectLevel levels = farm.panelLevels.AddComponent<PanelSelectLevel>();
        levels.parentObject = Obj("LevelGrid", farm.panelLevels);
        levels.pageIndex = Label("LevelPage", farm.panelLevels);
        Button("ButtonPrevLevels", farm.panelLevels, levels, "prevPage");
        Button("ButtonNextLevels", farm.panelLevels, levels, "nextPage");
        Button("ButtonCloseLevels", farm.panelLevels, farm, "hidePanelLevels");
        GameObject levelSlot = levels.levelSlot = Obj("LevelSlot", prefabs);
        // Each level slot's button calls clickme on its own ButtonLevel.
        levelSlot.AddComponent<Button>().onClick.AddPersistentListener(levelSlot.AddComponent<ButtonLevel>(), "clickme");
        Label("Text Level", levelSlot);
        Obj("Background", levelSlot);
        Obj("Background Disabled", levelSlot, false);
        for (int i = 1; i <= 3; i++) Obj("Star" + i, levelSlot, false);

        // The tutorial pages and the small tutorial bubbles.
        TutorialManager tutorial = Obj("TutorialManager").AddComponent<TutorialManager>();
        Button("ButtonTutorial", farm.UITownBottom, tutorial, "showTutorialPanel");
        tutorial.thisPanel = Obj("PanelTutorial", canvas, false);
        // maxPages must match the four pages created below.
        tutorial.maxPages = 4;
        tutorial.page = new GameObject[4];
        for (int i = 0; i < 4; i++) tutorial.page[i] = Obj("TutorialPage" + (i + 1), tutorial.thisPanel, false);
        tutorial.pagination = Label("TutorialPagination", tutorial.thisPanel);
        Button("ButtonPrevPage", tutorial.thisPanel, tutorial, "prevPage");
        Button("ButtonNextPage", tutorial.thisPanel, tutorial, "nextPage");
        Button("ButtonCloseTutorial", tutorial.thisPanel, tutorial, "hideTutorialpanel");
        farm.smallTutorial = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            farm.smallTutorial[i] = Obj("TutorialBubble" + i, canvas, false);
            // Five bubbles, numbered 0 to 4, each with a close button that calls hideSmallTutorial
            // with no argument.
            Button("ButtonCloseBubble" + i, farm.smallTutorial[i], farm, "hideSmallTutorial");
        }
    }

    /// <summary>A boosters shop: nine icons, three descriptions, the three pack buttons with their
    /// prices, the crystals and a close button.</summary>
    static void Shop(GameObject panel, Object manager, out GameObject[] icons, out GameObject[] descriptions, out Text[] prices, out Text crystals)
    {
        icons = new GameObject[9];
        // Nine hidden icons and three hidden descriptions, numbered from 0.
        for (int i = 0; i < 9; i++) icons[i] = Obj("BoosterIcon" + i, panel, false);
        descriptions = new GameObject[3];
        for (int i = 0; i < 3; i++) descriptions[i] = Obj("BoosterDescription" + i, panel, false);
        prices = new Text[3];
        int[] packs = { 1, 5, 10 };
        // The pack sizes 1, 5 and 10 name the buttons and are their arguments, with each price
        // label a child of its button. For i = 1 this gives ButtonBuy5, which calls
        // clickOnBuyBooster with 5, and a label named Price5.
        for (int i = 0; i < 3; i++) prices[i] = Label("Price" + packs[i], Button("ButtonBuy" + packs[i], panel, manager, "clickOnBuyBooster", packs[i]));
        crystals = Label("CrystalsInShop", panel);
        // Town and Game each pass their own manager, which needs clickOnBuyBooster and
        // hideBuyBoosterPanel.
        Button("ButtonCloseShop", panel, manager, "hideBuyBoosterPanel");
    }

    // ---------- Game ----------

    static void Game()
    {
        Common("GameMusic", out _);
        // Game also has an AudioAssistant, whose clip has the same name as the level sound.
        Obj("AudioAssistant").AddComponent<GameCore.AudioAssistant>().music = Asset<AudioClip>("GameMusic");
        Match3Board board = Obj("Board").AddComponent<Match3Board>();
        // The board plays the profile's current level, or level 1 when PlayerProfile.control is
        // not set.
        board.level = PlayerProfile.control != null ? PlayerProfile.control.currentLevel : 1;
        board.movesText = Label("Moves", null);
        // HideMoves is given the moves label's object.
        Obj("HideMoves").AddComponent<HideMoves>().numberOfMoves = board.movesText.gameObject;

        Obj("StarShower").AddComponent<StarShower>();
        for (int i = 1; i <= 3; i++)
        {
            ScoreBarStar star = Obj("ScoreStar" + i).AddComponent<ScoreBarStar>();
            // The stars get StarType values 0, 1 and 2 from i - 1, a disabled Image (so Show
            // prints "(image hidden)") and a StarPop clip.
            star.starType = (StarType)(i - 1);
            star.gameObject.AddComponent<Image>().enabled = false;
            star.anim = star.gameObject.AddComponent<Animation>();
            star.anim.clip = Asset<AnimationClip>("StarPop");
        }

        GameShopmanager shop = Obj("GameShop").AddComponent<GameShopmanager>();
        shop.panelBoosters = Obj("PanelBoosters", null, false);
        // The in-game shop uses the same Shop layout, wired to GameShopmanager.
        Shop(shop.panelBoosters, shop, out shop.boostersIcons, out shop.boosterDescription, out shop.boosterPrice, out shop.textCrystalsInBoosterPanel);
        string[] boosters = { "Tornado", "Glove", "Firework" };
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Button("Booster" + boosters[i], null, shop, "showBuyBoostersPanel", i);
            button.tag = "BoosterButton";
            BoosterButton booster = button.AddComponent<BoosterButton>();
            // Booster buttons are tagged BoosterButton. The shop argument is 0-based but itemID is
            // i + 1, so Glove sends 1 and has ItemID 2.
            booster.itemID = (ItemID)(i + 1);
            booster.count = Label(boosters[i] + "Count", button);
        }

        // The level-end popup starts hidden with glass and gold labels; its button goes to the
        // Town scene through SceneChanger.
        board.levelEndPopup = Obj("PopupLevelEnd", null, false);
        ShowGold gold = board.levelEndPopup.AddComponent<ShowGold>();
        gold.glassText = Label("GlassCleared", board.levelEndPopup);
        gold.goldText = Label("Gold", board.levelEndPopup);
        SceneChanger changer = board.levelEndPopup.AddComponent<SceneChanger>();
        changer.sceneName = "Town";
        Button("ButtonBackToTown", board.levelEndPopup, changer, "gotoScene");
    }

    // ---------- Demo ----------

    static void Demo()
    {
        Common("DemoMusic", out _);
        // Demo's camera object carries only the MainCamera tag.
        Obj("MainCamera").tag = "MainCamera";

        // A walker that stops at each waypoint to show its text.
        GameObject walker = Obj("Walker");
        splineMove walk = walker.AddComponent<splineMove>();
        CameraInputDemo info = walker.AddComponent<CameraInputDemo>();
        // The walker's path has three waypoints, from (0, 0, 0) through (4, 0, 0) to (4, 0, 4), at
        // speed 2.
        walk.pathContainer = Path("WalkerPath", new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 0, 4));
        walk.speed = 2;
        walk.events = new List<UnityEvent> { new UnityEvent(), new UnityEvent(), new UnityEvent() };
        // There is one event per waypoint, and the loop starts at 1, so the first waypoint's event
        // stays empty. Index 1 calls Pause with 0 and shows "Waypoint 2 reached"; index 2 shows
        // "Waypoint 3 reached".
        for (int i = 1; i < 3; i++)
        {
            walk.events[i].AddPersistentListener(walk, "Pause", 0f);
            walk.events[i].AddPersistentListener(info, "ShowInformation", "Waypoint " + (i + 1) + " reached");
        }

        // A character walked along its path with the arrow keys.
        GameObject character = Obj("Character");
        splineMove move = character.AddComponent<splineMove>();
        // The character's straight two-point path runs from (10, 0, 0) to (10, 0, 10) at speed 4,
        // and Show lists the floats of its Animator.
        move.pathContainer = Path("CharacterPath", new Vector3(10, 0, 0), new Vector3(10, 0, 10));
        move.speed = 4;
        character.AddComponent<Animator>();
        character.AddComponent<PathInputDemo>();

        // A model turning endlessly.
        RotationHelper model = Obj("Model").AddComponent<RotationHelper>();
        model.rotation = 90;
        model.duration = 1;

        // A trigger that pushes what is near, a walker and two crates.
        GameObject trigger = Obj("Trigger");
        trigger.transform.position = new Vector3(20, 0, 0);
        trigger.AddComponent<Collider>().isTrigger = true;
        trigger.AddComponent<EventCollisionTrigger>().myEvent = new UnityEvent();
        // The trigger at x 20 has an event that calls ApplyForce with 10 on its own
        // EventCollisionTrigger.
        trigger.GetComponent<EventCollisionTrigger>().myEvent.AddPersistentListener(trigger.GetComponent<EventCollisionTrigger>(), "ApplyForce", 10);
        GameObject buggy = Obj("Buggy");
        buggy.transform.position = new Vector3(23, 0, 0);
        buggy.AddComponent<Collider>().isTrigger = true;
        // The buggy at x 23 is a trigger with a NavMeshAgent and a navMove heading along +x at
        // 0.1.
        buggy.AddComponent<NavMeshAgent>();
        navMove walkerOnNavMesh = buggy.AddComponent<navMove>();
        walkerOnNavMesh.direction = new Vector3(1, 0, 0);
        walkerOnNavMesh.speed = 0.1f;
        // Two solid crates with rigidbodies: Crate at x 22 is 2 units from the trigger, and
        // FarCrate at x 30 is 10 units away; Show prints their velocity.
        foreach (var (name, x) in new[] { ("Crate", 22f), ("FarCrate", 30f) })
        {
            GameObject crate = Obj(name);
            crate.transform.position = new Vector3(x, 0, 0);
            crate.AddComponent<Collider>();
            crate.AddComponent<Rigidbody>();
        }
    }

    static PathManager Path(string name, params Vector3[] points)
    {
        PathManager path = Obj(name).AddComponent<PathManager>();
        path.waypoints = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            // Waypoints become children named after the path and numbered from 1, so WalkerPath's
            // first point is WalkerPathPoint1 at (0, 0, 0).
            path.waypoints[i] = Obj(name + "Point" + (i + 1), path.gameObject).transform;
            path.waypoints[i].position = points[i];
        }
        return path;
    }
}
