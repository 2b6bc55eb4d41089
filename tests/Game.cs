using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's build settings as a player does: screen buttons, clicks, Escape and frames.
/// </summary>
static class Game
{
    public static StringWriter m_Output;

    public static void Start()
    {
        m_Output = new StringWriter();
        Console.SetOut(m_Output);
        Player.Start(Scenes.m_aBuildSettings);
    }

    /// <summary>
    /// Loads the show and wakes it, with no frame played in it yet.
    /// </summary>
    public static void LoadShow()
    {
        Start();
        Press("Play", 1);
    }

    /// <summary>
    /// Presses the shown button whose label starts with szLabel, then plays the frames.
    /// </summary>
    public static void Press(string szLabel, int nFrames = 600)
    {
        foreach (string szLine in Player.Render().Split(Environment.NewLine))
        {
            int nEnd = szLine.IndexOf("] ");
            if (szLine.StartsWith("[") && nEnd > 0 && szLine.Substring(nEnd + 2).StartsWith(szLabel))
            {
                Assert.True(Player.Press(int.Parse(szLine.Substring(1, nEnd - 1))));
                Player.RunFrames(nFrames);
                return;
            }
        }

        Assert.Fail("No button " + szLabel + " on the screen:\n" + Player.Render());
    }

    public static void Click()
    {
        Player.Click();
        Player.RunFrames(600);
    }

    public static void Escape()
    {
        Player.PressKey(KeyCode.Escape);
        Player.RunFrames(600);
    }

    /// <summary>
    /// Next until the current ghost's lines end and the side panel offers the houses.
    /// </summary>
    public static void ToSidePanel()
    {
        while (!EventManager.m_Instance.m_SidePanel.gameObject.activeSelf)
        {
            Press("Next");
        }
    }

    /// <summary>
    /// Matches the current ghost with the first house left and clicks the result away.
    /// </summary>
    public static void MatchFirstHouse()
    {
        ToSidePanel();
        Press("Choose a match");
        Press("House1");
        Click();
    }
}
