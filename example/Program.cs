/*
 * Runs the game from standard input: it loads and prints the first scene, then reads one command
 * per line, presses a numbered button, clicks, presses Escape or just waits, runs the frames and
 * prints the screen again, until input ends or the game quits.
 */
using System;
using UnityEngine;

/// <summary>
/// Does Unity's part: loads scene 0 of the build settings, then plays one typed command a line,
/// lets 10 seconds of game time pass and prints the screen.
/// </summary>
public static class Program
{
    /// <summary>
    /// At the player's fixed step of one sixtieth of a second, 600 frames make the 10 seconds.
    /// </summary>
    const int m_nFramesPerCommand = 600;

    public static void Main()
    {
        Player.Start(Scenes.m_aBuildSettings);
        Console.Write(Player.Render());

        string szLine;
        while (!Application.quitRequested && (szLine = Console.ReadLine()) != null)
        {
            string[] aWords = szLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string szCommand = aWords.Length > 0 ? aWords[0] : string.Empty;
            int nButton = 0;

            // "press" without exactly one integer argument falls through to the help text.
            if (szCommand == "press" && aWords.Length == 2 && int.TryParse(aWords[1], out nButton))
            {
                if (!Player.Press(nButton))
                {
                    Console.WriteLine("There is no button " + nButton + " to press.");
                    // A refused press skips the frames and the print, so no game time passes.
                    continue;
                }
            }
            else if (szCommand == "click")
            {
                Player.Click();
            }
            else if (szCommand == "esc")
            {
                Player.PressKey(KeyCode.Escape);
            }
            else if (szCommand != "wait")
            {
                // An empty line also lands here, since its command is the empty string.
                Console.WriteLine("Commands: press N, click, esc, wait.");
                continue;
            }

            Player.RunFrames(m_nFramesPerCommand);

            // Quitting during the frames ends the loop without a last print.
            if (!Application.quitRequested)
            {
                Console.WriteLine("----");
                Console.Write(Player.Render());
            }
        }
    }
}
