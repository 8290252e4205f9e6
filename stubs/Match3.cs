// Stand-in for the match-3 kit behind the Game scene: the types the scripts name (Project's
// events, the piece kinds, CurrentUser and UserUtils, stars, sessions, booster buttons,
// GameCore.AudioAssistant, which plays the Game scene's music) and a plain board the player drives: clearing pieces fires
// Project.onSlotContentDestroyed, scoring earns stars and counts moves, using a booster takes one
// off the device and counts it for the level, ending fires Project.onLevelEnd and shows the
// level-end popup. Not the kit's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public enum ItemID { coin, tornado, glove, firework }
public enum ItemColor { Red, Yellow, Blue, Green, Purple, Orange }
public enum StarType { First, Second, Third }

public class HitContext { }
public class Colored { public ItemColor color; }
public class Layered { public int layer; }

public interface ISlotContent
{
    Colored colored { get; }
    Layered layered { get; }
}

public class SlotContent : ISlotContent
{
    public Colored colored { get; } = new Colored();
    public Layered layered { get; } = new Layered();
}

public class SimpleChip : SlotContent { }
public class Sandwich : SlotContent { }
public class Glass : SlotContent { }
public class CrossBomb : SlotContent { }
public class SimpleBomb : SlotContent { }
public class ColoredNodeBomb : SlotContent { }
public class NodeBomb : SlotContent { }
public class RocketChip : SlotContent { }
public class LavaChip : SlotContent { }
public class Ice : SlotContent { }

public static class Project
{
    public static UnityEvent onLevelEnd = new UnityEvent();
    public static UnityEvent<ISlotContent> onSlotContentDestroyed = new UnityEvent<ISlotContent>();
}

/// <summary>The booster counts and level scores kept on the device.</summary>
public class CurrentUser
{
    public static CurrentUser main;
    internal Dictionary<ItemID, int> items = new Dictionary<ItemID, int>();
    internal Dictionary<int, int> scores = new Dictionary<int, int>();

    public int this[ItemID item]
    {
        get { int v; return items.TryGetValue(item, out v) ? v : 0; }
        set { items[item] = value; }
    }

    public int GetScore(int level) { int v; return scores.TryGetValue(level, out v) ? v : 0; }
    public void SetScore(int level, int score) { scores[level] = score; }
}

/// <summary>Keeps CurrentUser in user.txt under persistentDataPath.</summary>
public static class UserUtils
{
    private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "user.txt"); } }

    public static CurrentUser ReadProfileFromDevice()
    {
        CurrentUser user = new CurrentUser();
        if (!File.Exists(FilePath)) return user;
        foreach (string[] p in File.ReadAllLines(FilePath).Select(l => l.Split(' ')).Where(p => p.Length == 3))
        {
            if (p[0] == "item") user[(ItemID)Enum.Parse(typeof(ItemID), p[1])] = int.Parse(p[2], CultureInfo.InvariantCulture);
            else if (p[0] == "score") user.SetScore(int.Parse(p[1], CultureInfo.InvariantCulture), int.Parse(p[2], CultureInfo.InvariantCulture));
        }
        return user;
    }

    public static void WriteProfileOnDevice(CurrentUser user)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(FilePath, user.items.Select(p => "item " + p.Key + " " + p.Value).Concat(user.scores.Select(p => "score " + p.Key + " " + p.Value)));
    }
}

public static class ScoreStarFromMemory
{
    /// <summary>The score each star needs.</summary>
    public static int[] starScores = { 1000, 2000, 3000 };

    public static int HowManyStars(int level)
    {
        int score = CurrentUser.main == null ? 0 : CurrentUser.main.GetScore(level);
        return starScores.Count(s => score >= s);
    }
}

public class SessionInfo
{
    public static SessionInfo current = new SessionInfo();
    internal int moves;
    public int GetMovesCount() { return moves; }
}

public class ScoreBar
{
    public static Action<StarType> onStarGet;
}

public class ScoreBarStar : MonoBehaviour
{
    public StarType starType;
    public Image image;
    public Animation anim;
}

public class BoosterButton : MonoBehaviour
{
    public ItemID itemID;
    public Text count;

    private void Start() { Refresh(); }

    public void Refresh() { count.text = (CurrentUser.main ?? new CurrentUser())[itemID].ToString(); }
}

namespace GameCore
{
    /// <summary>The kit's sound: in the Game scene it plays the level music at the global music
    /// volume, paused while the window is out of focus.</summary>
    public class AudioAssistant : MonoBehaviour
    {
        public float musicVolume;
        public float sfxVolume;
        public AudioClip music;

        private void Start()
        {
            EazyTools.SoundManager.SoundManager.PlayMusic(music, EazyTools.SoundManager.SoundManager.globalMusicVolume, true, false, 1f, 1f);
        }

        private void Update()
        {
            EazyTools.SoundManager.SoundManager.musicPaused = !Application.isFocused;
        }
    }
}

/// <summary>The plain board the player drives in the Game scene.</summary>
public class Match3Board : MonoBehaviour
{
    public int level = 1;
    public GameObject levelEndPopup;
    public Text movesText;
    private int score;

    private void Start()
    {
        SessionInfo.current = new SessionInfo();
        if (CurrentUser.main == null) CurrentUser.main = UserUtils.ReadProfileFromDevice();
        CurrentUser.main.SetScore(level, 0);
    }

    /// <summary>A colour clears fruit of that colour; else a piece kind by name.</summary>
    public void Clear(string kind, int count = 1, int layer = 0)
    {
        for (int i = 0; i < count; i++)
        {
            SlotContent piece;
            ItemColor color;
            if (Enum.TryParse(kind, true, out color)) { piece = new SimpleChip(); piece.colored.color = color; }
            else
            {
                Type type = typeof(SlotContent).Assembly.GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(SlotContent)) && string.Equals(t.Name, kind, StringComparison.OrdinalIgnoreCase));
                if (type == null) throw new ArgumentException("No piece kind " + kind);
                piece = (SlotContent)Activator.CreateInstance(type);
            }
            piece.layered.layer = layer;
            Project.onSlotContentDestroyed.Invoke(piece);
        }
    }

    /// <summary>A move that scores points; each star the score reaches is announced once.</summary>
    public void Score(int points)
    {
        int before = ScoreStarFromMemory.HowManyStars(level);
        score += points;
        CurrentUser.main.SetScore(level, score);
        SessionInfo.current.moves++;
        if (movesText != null) movesText.text = "Moves " + SessionInfo.current.moves;
        for (int star = before; star < ScoreStarFromMemory.HowManyStars(level); star++)
            ScoreBar.onStarGet?.Invoke((StarType)star);
    }

    /// <summary>Uses a Tornado, Glove or Firework when the device holds one: it is taken off the
    /// device, the booster buttons are redrawn and the level counts the use.</summary>
    public void Use(string booster)
    {
        ItemID item = (ItemID)Enum.Parse(typeof(ItemID), booster, true);
        if (CurrentUser.main[item] < 1) return;
        CurrentUser.main[item]--;
        UserUtils.WriteProfileOnDevice(CurrentUser.main);
        foreach (BoosterButton button in FindObjectsOfType(typeof(BoosterButton))) button.Refresh();
        LevelBreaksInfo.Add(char.ToUpperInvariant(booster[0]) + booster.Substring(1).ToLowerInvariant());
    }

    public void End()
    {
        Project.onLevelEnd.Invoke();
        levelEndPopup.SetActive(true);
    }
}
