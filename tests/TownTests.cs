/*
 * Tests the town scene: building through the build slots, the booster shop, the trophy pages, the
 * level pages, pause and options, tutorial pages, and UI icons tied to the camera. Most tests seed
 * the profile through Town's setup. They then compare the live profile with Saved, which reads the
 * same slot back from disk to show what was actually written.
 */
using System.Linq;
using EazyTools.SoundManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TownTests : Play
{
    /// <summary>
    /// LoadProfile replaces PlayerProfile.control.playerdata, so the live object is kept aside and
    /// put back after the read. The caller gets the disk copy and play goes on with the live one.
    /// </summary>
    static PlayerData Saved()
    {
        PlayerData live = PlayerProfile.control.playerdata;
        Host.Active("ProfileSaver").GetComponent<PlayerProfileSaver>().LoadProfile(live.profileSlotToSave);
        PlayerData saved = PlayerProfile.control.playerdata;
        PlayerProfile.control.playerdata = live;
        return saved;
    }

    [Fact]
    public void BuildingZeroIsPaidWhenTheCameraArrivesAndOpensTierOne()
    {
        Town();
        // A fresh town offers neither Play nor the second build slot until building 0 is up.
        Assert.False(Shown("ButtonPlay"));
        Assert.False(Shown("BuildSlot2"));
        Do("click BuildSlot1");
        Assert.Equal("Farmhouse", Text("BuildingName"));
        Assert.Equal("50", Text("BuildingPrice"));
        Do("click ButtonBuild");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Building locks the cursor, but the 50 is taken only when the camera arrives 3 s later:
        // 200 − 50 = 150.
        Assert.Equal(200, Profile.money);
        Do("wait 3");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(150, Profile.money);
        Assert.Equal(5, Profile.crystals);
        // That build also gives 5 crystals, opens tier 1 and counts 1 on trophy 2, and the 150 is
        // already on disk.
        Assert.Equal(1, Profile.tierBuildings);
        Assert.Equal(1, Profile.trophy[2].progress);
        Assert.True(Shown("Building0"));
        Assert.False(Shown("OldHouse"));
        Assert.True(Shown("TutorialBubble1"));
        Assert.True(Shown("ButtonPlay"));
        Assert.Equal("150", Text("Money"));
        Assert.Contains("Construction at 1", SoundManager.uiSoundsPlayed);
        Assert.Equal(150, Saved().money);
    }

    [Fact]
    public void TierOneBuildsMoveTheTierOnAndShortMoneyShowsTheShortfall()
    {
        Town(p => { p.tierBuildings = 1; p.building[0] = 1; });
        Do("click BuildSlot2");
        Assert.True(Shown("UnlocksGlove"));
        // The four builds raise the tier to 2 and leave money at 80 and crystals at 20.
        foreach (int slot in new[] { 2, 1, 3, 4 }) Do("click BuildSlot" + slot, "click ButtonBuild", "wait 3");
        Assert.Equal(2, Profile.tierBuildings);
        Assert.Equal(80, Profile.money);
        Assert.Equal(20, Profile.crystals);
        Assert.True(Shown("ButtonTornado") && Shown("ButtonGlove") && Shown("ButtonFirework"));
        Assert.False(Shown("Done1"));
        Do("click BuildSlot1", "click ButtonBuild");
        // A build the profile cannot afford shows the shortfall, price minus money held, and
        // leaves the panel open.
        Assert.Equal("Need 220", Text("BuildingPrice"));
        Assert.True(Shown("PanelBuildStructure"));

        Start("MainMenu");
        Do("click ButtonPlay", "wait 0.1");
        // After a restart, buildings 0 to 4 come back and building 5 stays unbuilt.
        Assert.True(Enumerable.Range(0, 5).All(i => Shown("Building" + i)));
        Assert.False(Shown("Building5"));
    }

    [Fact]
    public void BoostersAreBoughtWithCrystalsUpTo99()
    {
        Town(p => { p.building[1] = 1; p.tierBuildings = 1; p.crystals = 50; p.volumeSFX = 0.4f; });
        Do("click ButtonTornado");
        Assert.Equal(new[] { "5", "22", "40" }, new[] { Text("Price1"), Text("Price5"), Text("Price10") });
        Do("click ButtonBuy10");
        // The 10-pack costs 40 of the 50 crystals, and the purchase sound plays at the profile's
        // SFX volume of 0.4.
        Assert.Equal(10, Profile.crystals);
        Assert.Equal("10", Text("TornadoCount"));
        Assert.False(Shown("PanelBoosters"));
        Assert.Contains("Purchase at 0.4", SoundManager.uiSoundsPlayed);
        Assert.Contains("camera free", Host.Show("MainCamera"));
        Do("click ButtonTornado", "click ButtonBuy5");
        // A 5-pack at 22 against 10 held shows 22 − 10 = 12 and spends nothing.
        Assert.Equal("Need 12", Text("Price5"));
        Assert.Equal(10, Profile.crystals);

        CurrentUser.main[ItemID.tornado] = 95;
        Do("click ButtonBuy10", "click ButtonTornado", "click ButtonBuy1");
        // With 10 crystals the 10-pack buys nothing, so only the single at 5 counts: 95 → 96.
        Assert.Equal(96, CurrentUser.main[ItemID.tornado]);
        Profile.crystals = 40;
        Do("click ButtonTornado", "click ButtonBuy10");
        Assert.Equal("99", Text("TornadoCount"));
        // Another 10-pack would make 106, but the count stops at 99, and 99 is what the device
        // keeps.
        Assert.Equal(99, UserUtils.ReadProfileFromDevice()[ItemID.tornado]);
    }

    [Fact]
    public void TrophyRewardsAreClaimedFromTheirPage()
    {
        Town(p => p.trophy[0].addProgress(250));
        // 250 progress meets the first goal, so a claim of 3 is waiting and the description moves
        // on to the next goal of 500.
        Assert.Equal("3", Text("TrophiesCounterText"));
        Do("click ButtonTrophies");
        Assert.Contains("camera locked", Host.Show("MainCamera"));
        Assert.Equal("Clear 500 glass", Text("Description"));
        Assert.Equal("+3", Text("Text Claim"));
        Assert.True(Shown("Bronze"));
        Do("click Claim");
        Assert.Equal(3, Profile.crystals);
        Assert.False(Shown("Text Claim"));
        // Claiming pays the 3 crystals and hides the claim text and the town counter.
        Assert.False(Shown("TrophiesCounter"));
        Assert.Contains("Reward at 1", SoundManager.uiSoundsPlayed);
        Do("click ButtonNextTrophies", "click ButtonNextTrophies", "click ButtonNextTrophies");
        Assert.Equal("3 / 3", Text("TrophyPage"));
        // Three next-page clicks stop at page 3 of 3, which shows two slots.
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "TrophySlot(Clone)" && o.activeInHierarchy));
        Do("click ButtonCloseTrophies");
        Assert.Contains("camera free", Host.Show("MainCamera"));
    }

    [Fact]
    public void ClosedTrophyShowsItsGoldMedal()
    {
        // Goals run 250, 500 and 800. The first two adds each finish a level, and 790 + 30 = 820
        // passes 800, so the trophy closes at 800/800 with its gold medal.
        Town(p => { p.trophy[0].addProgress(250); p.trophy[0].addProgress(500); p.trophy[0].addProgress(790); p.trophy[0].addProgress(30); });
        Assert.False(Profile.trophy[0].stillActive);
        Do("click ButtonTrophies");
        Assert.True(Shown("Gold"));
        Assert.Equal("800/800", Text("Text"));
    }

    [Fact]
    public void LevelPagesShowOpenLevelsAndStarsAndStartOnlyOpenLevels()
    {
        Town(p => { p.tierBuildings = 1; p.building[0] = 1; p.maxLevelAvailable = 12; p.AddLevelInfo(1, 2500, 2); });
        Do("click ButtonPlay");
        // Level 1's record of 2 stars lights Star2 but not Star3.
        Assert.True(Shown("Star2"));
        Assert.False(Shown("Star3"));
        Do("click ButtonNextLevels");
        Assert.Equal("2 / 10", Text("LevelPage"));
        Assert.Equal(2, Profile.selectLevelPage);
        // Each page holds ten levels, so page 2 covers 11 to 20. Only 11 and 12 are open, which
        // leaves 8 slots disabled.
        Assert.Equal(8, Engine.Objects.Count(o => o.name == "Background Disabled" && o.activeInHierarchy));
        Do("click LevelSlot(Clone) 3");
        Assert.Equal("Town", Engine.ActiveScene);
        // Slot 3 is level 13, which is closed, so the click stays in Town; slot 2 is level 12,
        // which opens.
        Do("click LevelSlot(Clone) 2");
        Assert.Equal("Game", Engine.ActiveScene);
        Assert.Equal(12, PlayerProfile.control.currentLevel);
    }

    [Fact]
    public void PausesOptionsAndQuitSaveTheProfile()
    {
        Town(p => p.building[0] = 1);
        Do("wait 0.1");
        Assert.Equal("TownMusic", SoundManager.music.name);
        Do("focus off");
        Assert.True(SoundManager.musicPaused);
        Do("focus on", "click ButtonPause");
        Assert.Contains("camera locked", Host.Show("MainCamera"));
        Do("click ButtonOptionsFromPause", "set SliderMusic 0.2", "click ToggleMoves", "click ButtonSaveOptions");
        Assert.Equal(0.2f, SoundManager.globalMusicVolume);
        Assert.Equal(0, Saved().relaxedmode);
        // Options saved from the pause menu reach the disk at once, both the moves toggle and the
        // music volume.
        Assert.Equal(0.2f, Saved().volumeMusic);
        Do("click ButtonResume");
        Assert.Contains("camera free", Host.Show("MainCamera"));
        Do("click ButtonTrophyOne");
        Assert.Equal(1, Profile.trophy[0].progress);
        // The bubble is shown through FarmManager so that its close button can be checked.
        Host.Active("FarmManager").GetComponent<FarmManager>().showSmallTutorial(0);
        Do("click ButtonCloseBubble0");
        Assert.False(Shown("TutorialBubble0"));
        Profile.money = 999;
        Do("click ButtonPause", "click ButtonQuitToMenu");
        Assert.Equal("MainMenu", Engine.ActiveScene);
        // Quitting to the menu saves the profile, so the money set just before is on disk.
        Assert.Equal(999, Saved().money);
    }

    [Fact]
    public void TutorialPagesStayWithinTheirCount()
    {
        Town();
        Do("click ButtonTutorial", "click ButtonPrevPage");
        // Previous on the first page stays at 1, and four next clicks stop at 4 / 4.
        Assert.Equal("1 / 4", Text("TutorialPagination"));
        Assert.True(Shown("TutorialPage1"));
        Do("click ButtonNextPage", "click ButtonNextPage", "click ButtonNextPage", "click ButtonNextPage");
        Assert.Equal("4 / 4", Text("TutorialPagination"));
        Assert.False(Shown("TutorialPage3"));
        Do("click ButtonCloseTutorial");
        Assert.False(Shown("PanelTutorial"));
    }

    [Fact]
    public void FloatingIconFollowsTheCameraAndEffectIconsHide()
    {
        Town(p => { p.building[1] = 1; p.tierBuildings = 1; p.crystals = 5; });
        Do("wait 0.1");
        Vector2 before = ((RectTransform)Host.Active("FloatingIcon").transform).anchoredPosition;
        Host.Active("MainCamera").transform.position = new Vector3(210, 40, 240);
        Do("wait 0.1");
        Vector2 after = ((RectTransform)Host.Active("FloatingIcon").transform).anchoredPosition;
        // Moving the camera to (210, 40, 240) shifts the icon 10 to the left and leaves its y
        // unchanged.
        Assert.Equal(before.x - 10, after.x, 3);
        Assert.Equal(before.y, after.y, 3);
        Do("click ButtonTornado", "click ButtonBuy1");
        Assert.True(Shown("IconTornado"));
        Do("wait 1.1");
        // The tornado icon shows after the purchase and is hidden again within 1.1 s.
        Assert.False(Shown("IconTornado"));
    }
}
