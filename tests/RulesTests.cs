/*
 * Checks rules that need little of a scene: saving a profile slot and loading it back, how a
 * trophy climbs its three goals, reading language strings, and reading dialog vectors under a
 * comma-decimal culture. The saver tests run through the Play harness. The others build their
 * objects or temporary files directly and silence Debug themselves, because they do not derive
 * from Play.
 */
using System.Globalization;
using System.IO;
using ALVORIA;
using UnityEngine;
using Xunit;

public class ProfileSaverTests : Play
{
    [Fact]
    public void SavedProfileLoadsBackWithItsLevelRecords()
    {
        NewProfile();
        Profile.money = 321;
        Profile.building[3] = 1;
        Profile.AddLevelInfo(4, 2500, 2);
        PlayerProfileSaver saver = Host.Active("ProfileSaver").GetComponent<PlayerProfileSaver>();
        saver.SaveProfile();
        Profile.money = 0;
        // The live values are overwritten here so that only LoadProfile can bring them back.
        Profile.resetAllLevels();

        // LoadProfile returns 1 for a slot that holds a save, and 0 for an empty slot, leaving the
        // current profile as it was.
        Assert.Equal(1, saver.LoadProfile(1));
        Assert.Equal("Ana", Profile.Name);
        Assert.Equal(321, Profile.money);
        Assert.Equal(1, Profile.building[3]);
        Assert.Equal(2500, Profile.Levels[4].Score);
        Assert.Equal(2, Profile.Levels[4].Stars);
        Assert.Equal(250, Profile.trophy[0].goal[0]);
    }

    [Fact]
    public void EmptySlotLoadsNothing()
    {
        NewProfile();
        PlayerProfileSaver saver = Host.Active("ProfileSaver").GetComponent<PlayerProfileSaver>();
        Assert.Equal(0, saver.LoadProfile(2));
        Assert.Equal("Ana", Profile.Name);
    }
}

public class TrophyTests
{
    /// <summary>
    /// A trophy at level 1 with goals 10, 20 and 30 and rewards 1, 2 and 3, so level 1 needs 10.
    /// </summary>
    static Trophy Make()
    {
        Trophy t = new Trophy();
        t.createTrophy(0, "Glass", "a", "b", "c", 10, 20, 30, 1, 2, 3);
        t.level = 1;
        t.stillActive = true;
        t.progressMax = 10;
        return t;
    }

    [Fact]
    public void InactiveTrophyIgnoresProgress()
    {
        Trophy t = Make();
        t.stillActive = false;
        t.addProgress(50);
        Assert.Equal(0, t.progress);
        Assert.Equal(0, t.totalRewards);
    }

    [Fact]
    public void ReachingTheGoalPaysAndCarriesTheRestOver()
    {
        Trophy t = Make();
        t.addProgress(8);
        Assert.Equal(1, t.level);
        t.addProgress(5);
        Assert.Equal(2, t.level);
        // 8 is short of 10, so level 1 holds. Adding 5 gives 13, which pays reward 1, moves to
        // level 2 with goal 20 and carries 13 − 10 = 3 over.
        Assert.Equal(3, t.progress);
        Assert.Equal(20, t.progressMax);
        Assert.Equal(1, t.totalRewards);
    }

    [Fact]
    public void ThirdLevelClosesWhenProgressPassesItsGoal()
    {
        Trophy t = Make();
        t.addProgress(10);
        t.addProgress(20);
        t.addProgress(25);
        Assert.True(t.stillActive);
        t.addProgress(10);
        // After 10 and 20, level 3 is at 0. Adding 25 stays under 30, and 10 more passes it, so
        // the trophy closes with 1 + 2 + 3 = 6 paid and progress held at 30; further progress pays
        // nothing.
        Assert.False(t.stillActive);
        Assert.Equal(6, t.totalRewards);
        Assert.Equal(30, t.progress);
        t.addProgress(10);
        Assert.Equal(6, t.totalRewards);
    }
}

public class LangTests
{
    [Fact]
    public void ReadsTheLanguagesStringsAndGivesEmptyForUnknownKeys()
    {
        UnityEngine.Debug.quiet = true;
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "<languages><English><string name=\"hello\">Hello</string></English><French><string name=\"hello\">Bonjour</string></French></languages>");
        // The file's French section is selected, and a key not in it reads back as empty.
        Lang.Instance.SetLanguage(file, "French");
        Assert.Equal("Bonjour", Lang.Instance.GetString("hello"));
        Assert.Equal(string.Empty, Lang.Instance.GetString("missing"));
        File.Delete(file);
    }
}

public class DialogReaderTests
{
    [Fact]
    public void DialogVectorsAreReadWithADotWhateverTheCulture()
    {
        UnityEngine.Debug.quiet = true;
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "<Dialogs><Dialog key=\"culture\" rotation=\"0,90.5,0\" camera=\"1.5,2,3\"><Line speaker=\"npc1\" key=\"hello\" /></Dialog></Dialogs>");
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so the vectors must still parse with the dot they
        // are written with. The finally block restores the culture so later tests keep their own.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Dialogitem dialog = DialogReader.Instance.ReadFromFile(file)["culture"];
            Assert.Equal(new Vector3(0, 90.5f, 0), dialog.Rotation);
            Assert.Equal(new Vector3(1.5f, 2, 3), dialog.Camera);
        }
        finally { CultureInfo.CurrentCulture = culture; File.Delete(file); }
    }
}
