/*
 * Plays levels of the Game scene from a prepared town and checks what they write into the live
 * profile, into the saved profile and back in the town. Each test builds a started profile through
 * Town, seeding PlayerData with at least building 0 and tier 1 so that the town offers Play.
 * StartLevel then clicks into a level slot. Level events arrive as commands such as clear, score,
 * use and end, and end shows the results before the player returns to town.
 */
using EazyTools.SoundManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    /// <summary>From the town's levels panel into that level (the nth slot of its page).</summary>
    void StartLevel(int slot = 1)
    {
        // The short wait lets the scene change happen before the assert, which fails the test if
        // the slot did not open a level.
        Do("click ButtonPlay", "click LevelSlot(Clone) " + slot, "wait 0.1");
        Assert.Equal("Game", Engine.ActiveScene);
    }

    [Fact]
    public void PlayedLevelIsRecordedAndPaidInTownOnce()
    {
        Town(p => { p.building[0] = 1; p.tierBuildings = 1; });
        StartLevel();
        Assert.Equal("GameMusic", SoundManager.music.name);
        // Only the three Glass clears feed the GlassCleared count checked after end; the other
        // clears feed the other trophies' progress.
        Do("clear Red 5", "clear Blue 2", "clear Glass 3", "clear Sandwich 2", "clear Sandwich 1 1", "clear CrossBomb", "clear NodeBomb", "clear RocketChip", "clear Ice 2", "clear LavaChip", "score 1200");
        // A score of 1200 earns only the first star, which plays its StarPop animation.
        Assert.True(Host.Active("ScoreStar1").GetComponent<Image>().enabled);
        Assert.Equal("StarPop", Host.Active("ScoreStar1").GetComponent<Animation>().playing);
        Assert.False(Host.Active("ScoreStar2").GetComponent<Image>().enabled);
        Do("end");
        Assert.Equal("3", Text("GlassCleared"));
        Assert.Equal("30", Text("Gold"));
        Assert.Equal(1200, Profile.Levels[1].Score);
        Assert.Equal(1, Profile.Levels[1].Stars);
        // Finishing level 1 opens level 2 and adds the 1200 points to the running total.
        Assert.Equal(2, Profile.maxLevelAvailable);
        Assert.Equal(1200, Profile.totalScore);
        // Progress of every trophy in order; index 0 holds the three glass cleared.
        Assert.Equal(new[] { 3, 3, 0, 0, 7, 2, 2, 1, 0, 0 }, System.Array.ConvertAll(Profile.trophy, t => t.progress));

        Do("click ButtonBackToTown", "wait 0.1");
        // The 30 gold is paid on return to town: the new profile's 200 plus 30 gives 230.
        Assert.Equal(230, Profile.money);
        Assert.True(Shown("ButtonDialog"));
        Do("click ButtonDialog", "click ButtonDialog");
        // Reloading the town neither pays the 30 again nor repeats the dialog.
        Load("Town");
        Do("wait 0.1");
        Assert.Equal(230, Profile.money);
        Assert.False(Shown("ButtonDialog"));
    }

    [Fact]
    public void ASecondLevelInTheSameRunCountsOnce()
    {
        Town(p => { p.building[0] = 1; p.tierBuildings = 1; p.maxLevelAvailable = 2; p.dialogPlayed[10] = 1; });
        StartLevel(1);
        Do("clear Glass 2", "score 1000", "end", "click ButtonBackToTown", "wait 0.1");
        StartLevel(2);
        Do("clear Glass 3", "score 1500", "end");
        // Glass from both levels adds up, 2 + 3 = 5, and so do the scores, 1000 + 1500 = 2500,
        // while trophy 7 still counts one run.
        Assert.Equal(5, Profile.trophy[0].progress);
        Assert.Equal(2500, Profile.totalScore);
        Assert.Equal(1, Profile.trophy[7].progress);
        Assert.Equal(3, Profile.maxLevelAvailable);
    }

    [Fact]
    public void MovesCounterHidesInRelaxedMode()
    {
        Town(p => { p.building[0] = 1; p.tierBuildings = 1; });
        StartLevel();
        Assert.False(Shown("Moves"));
        Profile.relaxedmode = 0;
        Load("Game");
        Do("wait 0.1", "score 10");
        // With relaxedmode 0 and the scene reloaded, the counter appears, and one score command
        // counts as one move.
        Assert.Equal("Moves 1", Text("Moves"));
    }

    [Fact]
    public void BoostersBoughtInTheGameRefreshTheirButtons()
    {
        Town(p => { p.building[0] = 1; p.tierBuildings = 1; p.crystals = 30; });
        StartLevel();
        Do("click BoosterGlove");
        Assert.Equal("36", Text("Price5"));
        Do("click ButtonBuy5");
        // The 36-crystal pack against 30 held shows the shortfall, 36 − 30 = 6, and buys nothing.
        Assert.Equal("Need 6", Text("Price5"));
        Do("click ButtonBuy1");
        Assert.Equal("1", Text("GloveCount"));
        // One glove costs 8 here, 30 − 8 = 22, and the purchase closes the panel.
        Assert.Equal(22, Profile.crystals);
        Assert.False(Shown("PanelBoosters"));
    }

    [Fact]
    public void BoostersUsedInALevelCountForTheirTrophies()
    {
        Town(p => { p.building[0] = 1; p.tierBuildings = 1; });
        StartLevel();
        Profile.SetBoosterCount(ItemID.tornado, 5);
        Do("use Tornado", "use Tornado", "use Glove");
        Assert.Equal("3", Text("TornadoCount"));
        Do("end");
        // Two tornado uses count 2 on trophy 3. Trophy 8 stays at 0 after a glove use with none
        // held. Both counts are written to the device.
        Assert.Equal(2, Profile.trophy[3].progress);
        Assert.Equal(0, Profile.trophy[8].progress);
        Assert.Equal(3, UserUtils.ReadProfileFromDevice()[ItemID.tornado]);
        Assert.Equal(0, UserUtils.ReadProfileFromDevice()[ItemID.glove]);
    }

    [Fact]
    public void LevelHundredEndsWithTheLastDialogAndTheOutro()
    {
        Town(p => { p.building[0] = 1; p.tierBuildings = 1; p.maxLevelAvailable = 100; p.selectLevelPage = 10; });
        // Page 10, slot 10 is level 100, since each page holds ten levels.
        StartLevel(10);
        Do("score 1000", "end", "click ButtonBackToTown", "wait 0.1");
        Assert.Equal(100, Profile.maxLevelAvailable);
        // maxLevelAvailable stays at 100 while levelJustPlayed reads 101, and the return to town
        // plays the last dialog, which leads to OutroTown.
        Assert.Equal(101, Profile.levelJustPlayed);
        Assert.Equal("You did it! The festival can begin.", Text("DialogText"));
        Do("click ButtonDialog", "click ButtonDialog");
        Assert.Equal("OutroTown", Engine.ActiveScene);
    }
}
