/*
 * Checks the text and story side of the game: localized labels, that every string key and dialog
 * key the code asks for exists in the shipped data files, the dialog panel's line-by-line flow
 * with one portrait per line, and the scripted intro, first town visit and outro. DataFile reads
 * XML straight from the Farm Life_Data folder beside the test binaries. ShowsLineWithPortrait is
 * the shared check for a line on screen. Sounds are recorded in SoundManager.uiSoundsPlayed as
 * name and volume, so "at 1" means played at volume 1.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EazyTools.SoundManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests : Play
{
    static XDocument DataFile(string path) { return XDocument.Load(Path.Combine(System.AppContext.BaseDirectory, "Farm Life_Data", path)); }

    static void ShowsLineWithPortrait(string portrait)
    {
        Assert.NotEqual(string.Empty, Text("DialogText"));
        // Exactly one portrait may be active, and only the first word of its object name is
        // compared, so "Portrait3 x" counts as Portrait3.
        Assert.Equal(new[] { portrait }, Engine.Objects.Where(o => o.name.StartsWith("Portrait") && o.activeInHierarchy).Select(o => o.name.Split(' ')[0]).ToArray());
    }

    [Fact]
    public void LabelsShowTheirStringsAndChangeLanguageRetextsThem()
    {
        Start("MainMenu");
        Do("wait 0.1");
        Assert.Equal("New", Text("TitleNewProfile"));
        // The label is made stale on purpose, so the assert after ButtonEnglish shows that
        // choosing a language sets its text again.
        Host.Active("TitleNewProfile").GetComponent<Text>().text = "stale";
        Do("click ButtonOptions", "click ButtonEnglish");
        Assert.Equal("New", Text("TitleNewProfile"));
    }

    [Fact]
    public void EveryKeyAndDialogTheCodeAsksForIsInTheDataFiles()
    {
        string[] strings = DataFile(Path.Combine(Defines.dataLocalizationFolder, "lang.english.xml")).Descendants("string").Select(s => s.Attribute("name").Value).ToArray();
        XDocument dialogs = DataFile(Defines.dataDialogsXML);
        var asked = Enumerable.Range(0, FarmManager.numberOfBuildings).SelectMany(i => new[] { "building_name_" + i, "building_description_" + i })
            .Concat(Enumerable.Range(1, 40).Select(i => "achievements_" + i))
            .Concat(new[] { "building_need", "main_menu_welcome", "main_menu_load", "main_menu_new", "main_menu_empty" })
            .Concat(dialogs.Descendants("Line").Select(l => l.Attribute("key").Value));
        // Except is a set difference, so a key asked for twice needs only one entry, and any key
        // absent from the English file fails.
        Assert.Empty(asked.Except(strings));

        string[] intro = { "dialog_intro1", "dialog_intro2", "dialog_intro3", "dialog_intro4" };
        // Range(10, 19) yields 10 through 28, so the dialogs expected are the four intro dialogs
        // and dialog_4 to dialog_8 and dialog_10 to dialog_28.
        var shown = intro.Concat(new[] { 4, 5, 6, 7, 8 }.Concat(Enumerable.Range(10, 19)).Select(n => "dialog_" + n));
        // ToDictionary throws on a repeated dialog key, so duplicate dialogs also fail this test.
        var keys = dialogs.Descendants("Dialog").ToDictionary(d => d.Attribute("key").Value);
        Assert.Empty(shown.Except(keys.Keys));
        // Each intro dialog must have lines from more than one speaker.
        Assert.All(intro, k => Assert.True(keys[k].Elements().Select(e => e.Attribute("speaker").Value).Distinct().Count() > 1));
    }

    [Fact]
    public void DialogShowsLineByLineAndClosingTellsTheManager()
    {
        Town();
        Do("click ButtonTestDialog");
        Assert.False(Shown("UITownTop"));
        ShowsLineWithPortrait("Portrait3");
        Do("click ButtonDialog");
        ShowsLineWithPortrait("Portrait1");
        Do("click ButtonDialog");
        // The second click closes the dialog, clears every portrait and gives back the town's top
        // UI.
        Assert.False(Shown("ButtonDialog"));
        Assert.DoesNotContain(Engine.Objects, o => o.name.StartsWith("Portrait") && o.activeInHierarchy);
        Assert.True(Shown("UITownTop"));
    }

    [Fact]
    public void IntroRingsTalksAndDrivesToTown()
    {
        NewProfile();
        Do("click ButtonPlay", "click ButtonRelaxed");
        Assert.Equal("IntroTown", Engine.ActiveScene);
        Do("wait 2.1");
        Assert.Equal("IntroMusic", SoundManager.music.name);
        // The ring comes within the first 2.1 s, the pickup by 8.1 s, and the first line by 9.1 s.
        Assert.Contains("PhoneRing at 1", SoundManager.uiSoundsPlayed);
        Do("wait 6");
        Assert.Contains("PhonePickup at 1", SoundManager.uiSoundsPlayed);
        Do("wait 1");
        ShowsLineWithPortrait("Portrait1");
        Do("click ButtonDialog");
        ShowsLineWithPortrait("Portrait2");
        Do("click ButtonDialog", "click ButtonDialog", "click ButtonDialog");
        // The first dialog ends after four lines. After a 2.1 s gap a second dialog of two lines
        // follows, and then the new car replaces the old one.
        Assert.False(Shown("ButtonDialog"));
        Do("wait 2.1");
        Assert.True(Shown("ButtonDialog"));
        Do("click ButtonDialog", "click ButtonDialog");
        Assert.True(Shown("CarNew"));
        Assert.False(Shown("CarOld"));
        Do("wait 3");
        Assert.True(Shown("FadeIn"));
        Do("wait 3");
        // The fade starts 3 s later, and Town is loaded 3 s after that.
        Assert.Equal("Town", Engine.ActiveScene);
    }

    [Fact]
    public void FirstVisitRunsBothIntroDialogsThenFreesTheTown()
    {
        NewProfile();
        Load("Town");
        // With gameStarted not yet set, the town starts scripted: top UI hidden, camera locked and
        // the player's car shown.
        Assert.False(Shown("UITownTop"));
        Assert.Contains("camera locked", Host.Show("MainCamera"));
        Assert.True(Shown("PlayerCar"));
        Do("wait 3.1", "click ButtonDialog", "click ButtonDialog");
        Assert.False(Shown("LawyerCar"));
        Do("wait 2.1");
        // The lawyer's car appears only in the 2.1 s after the first dialog closes, ahead of the
        // second dialog of three lines.
        Assert.True(Shown("LawyerCar"));
        Do("wait 3", "click ButtonDialog", "click ButtonDialog", "click ButtonDialog");
        Assert.Equal(1, Profile.gameStarted);
        Assert.True(Shown("TutorialBubble0"));
        Assert.True(Shown("UITownTop"));
        Assert.Contains("camera free", Host.Show("MainCamera"));
        Start("MainMenu");
        // gameStarted is still 1 after a restart, so finishing the intro saved it.
        Assert.Equal(1, Profile.gameStarted);
    }

    [Fact]
    public void OutroPlaysItsDialogThenTheEndLeadsToTheMenu()
    {
        Start("OutroTown");
        Assert.True(Shown("FadeIn"));
        Do("wait 1");
        Assert.False(Shown("FadeIn"));
        ShowsLineWithPortrait("Portrait3");
        Do("click ButtonDialog", "click ButtonDialog", "click ButtonDialog");
        Assert.True(Shown("FadeOut"));
        Do("wait 4");
        // Four seconds after the fade-out the townsperson is playing one of the celebration
        // animations.
        Assert.Contains(Host.Active("Townsperson1").GetComponent<Animation>().playing, new[] { "applause", "applause2", "celebration", "celebration2", "celebration3" });
        Do("click ButtonTheEnd");
        Assert.Equal("MainMenu", Engine.ActiveScene);
    }
}
