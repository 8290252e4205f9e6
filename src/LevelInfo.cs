/*
 * Serializable record of a level's score and star count.
 */
using System;

[Serializable]
public class LevelInfo
{
    public LevelInfo(int score, int stars)
    {
        Score = score;
        Stars = stars;
    }
    public int Stars
    {
        get;
        set;
    }

    public int Score
    {
        get;
        set;
    }

    /// <summary>
    /// Score 1200 with 3 stars prints "Scor: 1200 Stars: 3".
    /// </summary>
    public override string ToString()
    {
        return "Scor: " + Score + " Stars: " + Stars;
    }
}
