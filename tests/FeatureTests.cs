/*
 * Plays the example through Game one scenario at a time: the menu, the intro, the presenter's
 * lines, a question to a house, a match, the final score, the Escape menu, and the dialogue
 * manager's graph editing. Game.Press finds a rendered "[n] label" line whose label starts with
 * the given text, presses it, then plays 600 frames unless told otherwise. Assertions read
 * Player.Render text, the sound lines written to console output that Game.Start captures in
 * Game.m_Output, and component fields directly. Every scenario but the last starts with
 * Game.Start, which replaces the writer and restarts the build settings.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a feature, played through the example's scenes.
/// </summary>
public class FeatureTests
{
    [Fact]
    public void MainMenuPlayStartsTheShowAndQuitEndsTheProgram()
    {
        Game.Start();
        Game.Press("Play");
        Assert.Contains("[1] Next", Player.Render());
        // Labels are checked by substring, so any "Play" text left on the screen fails this, not
        // only a button.
        Assert.DoesNotContain("Play", Player.Render());

        // A second Start gives a fresh menu for Quit, whose effect is read from
        // Application.quitRequested.
        Game.Start();
        Game.Press("Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void IntroPlaysThenTheShowStarts()
    {
        Game.Start();
        // Only 5 * 60 frames are played after Play, not the default 600, so the intro is still
        // running: credits are shown and there is no Next button yet.
        Game.Press("Play", 5 * 60);
        Assert.Contains("Credits at", Player.Render());
        Assert.DoesNotContain("Next", Player.Render());

        // Another 3 * 60 frames, 480 in all since Play, let the intro end, so the logo and credits
        // are gone.
        Player.RunFrames(3 * 60);
        string szScreen = Player.Render();
        Assert.DoesNotContain("Logo at", szScreen);
        Assert.DoesNotContain("Credits at", szScreen);
        // StartsWith pins the very first rendered line, using the same platform newline that
        // Game.Press splits on.
        Assert.StartsWith("50" + System.Environment.NewLine, szScreen);
        Assert.Contains("I'm your host... Grave Evans!", szScreen);
        Assert.Contains("[sound] Intro", Game.m_Output.ToString());
        Assert.Contains("[sound] Music", Game.m_Output.ToString());
    }

    [Fact]
    public void NextWalksThePresenterLinesThenTheFirstGhostStarts()
    {
        Game.Start();
        Game.Press("Play");
        Game.Press("Next");
        string szScreen = Player.Render();
        // Carriage returns are stripped so the speaker line matches whether Render ends lines with
        // \r\n or \n.
        Assert.Contains("Grave Evans\n", szScreen.Replace("\r", string.Empty));
        Assert.Contains("Welcome to the show", szScreen);
        Assert.Contains("Grave Evans at (-700, 0)", szScreen);
        // After a new line the scroll view sits at the bottom, normalized position 0.
        Assert.Equal(0.0f, EventManager.m_Instance.m_DialogueScreen.m_ScrollRect.verticalNormalizedPosition);

        // Three more presses end the presenter's opening lines. The ghost then speaks from the
        // right at 700, the presenter's portrait has slid out to -1900, and the ghost's voice is
        // the latest output line.
        for (int nLine = 0; nLine < 3; ++nLine)
        {
            Game.Press("Next");
        }
        Assert.Contains("I’m Mo", Player.Render());
        Assert.Contains("Mo at (700, 0)", Player.Render());
        Assert.Contains("Grave Evans at (-1900, 0)", Player.Render());
        Assert.EndsWith("[sound] Mo" + System.Environment.NewLine, Game.m_Output.ToString());

        // Twelve further presses reach the line that introduces the question round.
        for (int nLine = 0; nLine < 12; ++nLine)
        {
            Game.Press("Next");
        }
        Assert.Contains("Each ghost has been asked the same question", Player.Render());
    }

    [Fact]
    public void AHouseAnswersAQuestionForFivePoints()
    {
        Game.Start();
        Game.Press("Play");
        // ToSidePanel presses Next until the side panel is active, however many lines the ghost
        // has.
        Game.ToSidePanel();
        Assert.Contains("Mo icon at", Player.Render());

        Game.Press("House2");
        Assert.Contains("What is it peasant?", Player.Render());
        Game.Press("Next");
        // The "] " prefix ties each number to a button label, so stray digits in the dialogue text
        // don't count.
        for (int nQuestion = 1; nQuestion <= 5; ++nQuestion)
        {
            Assert.Contains("] " + nQuestion + ". ", Player.Render());
        }

        // The question text is a prefix of the button label "2. What is…", which is how Game.Press
        // picks reply 2.
        Game.Press("2. What is your most treasured memory?");
        Assert.Equal(45, ScoreManager.m_nPoints);
        Assert.Equal("45", ScoreManager.GetScoreText().text);
        Assert.Contains("Insolent fool I am a treasure!", Player.Render());
        // Once a reply is chosen, the other reply buttons are gone.
        Assert.DoesNotContain("] 1. ", Player.Render());

        // The last Next closes the dialogue screen and hands control back to the side panel.
        Game.Press("Next");
        Assert.False(EventManager.m_Instance.m_DialogueScreen.gameObject.activeSelf);
        Assert.True(EventManager.m_Instance.m_SidePanel.gameObject.activeSelf);

        // A line ordered before the replies takes no button, and the first reply still leads on.
        DialogueActor actor = new DialogueActor();
        actor.AddText("Mo", "Ask away.");
        // The answer is attached to whatever AddQuestion returns.
        actor.AddText("Mo", "Because.", actor.AddQuestion("Why?"));
        DialogueGraph graph = actor.GetDialogueGraph();
        DialogueNode aside = new DialogueNode();
        aside.m_eSpeaker = ESpeaker.Self;
        graph.InsertConnection(graph.GetConnection(graph.GetRoot(), 0), aside, 0, false);
        EventManager.m_Instance.m_DialogueScreen.StartDialogue(actor);
        Game.Press("1. Why?");
        Assert.Contains("Because.", Player.Render());
    }

    [Fact]
    public void AMatchShowsItsResultScoresAndRemovesTheHouse()
    {
        Game.Start();
        Game.Press("Play");
        Game.ToSidePanel();
        Game.Press("Choose a match");
        Assert.Contains("You've heard from Frederick Smith's etherial voice.", Player.Render());

        // Matching with House2 shows the ghost on the left at -600, the house on the right at 600,
        // and the result banner above them at y 300.
        Game.Press("House2");
        string szScreen = Player.Render();
        Assert.Contains("Frederick Smith at (-600, 0)", szScreen);
        Assert.Contains("Vicky at (600, 0)", szScreen);
        Assert.Contains("AverageResult at (0, 300)", szScreen);
        Assert.Equal(45, ScoreManager.m_nPoints);

        // The click dismisses the result and moves on to the next ghost. The matched house, Vicky,
        // is no longer offered, while Wendy still is.
        Game.Click();
        Assert.Contains("And now for the second match", Player.Render());
        Game.ToSidePanel();
        Assert.DoesNotContain("Vicky icon", Player.Render());
        Assert.Contains("Wendy icon", Player.Render());
    }

    [Fact]
    public void AfterFiveMatchesTheFinalScoreShowsThenTheMainMenu()
    {
        Game.Start();
        Game.Press("Play");
        // MatchFirstHouse pairs each of the five ghosts with whatever house is first in the list
        // at that moment.
        for (int nGhost = 0; nGhost < 5; ++nGhost)
        {
            Game.MatchFirstHouse();
        }
        Assert.Contains("you’ve matched everyone", Player.Render());

        Game.Press("Next");
        // The final score screen renders nothing but the score line.
        Assert.Equal("35" + System.Environment.NewLine, Player.Render());

        // A click returns to the main menu, whose first button is Play.
        Game.Click();
        Assert.StartsWith("[1] Play", Player.Render());
    }

    [Fact]
    public void EscapeTogglesTheInGameMenu()
    {
        Game.Start();
        Game.Press("Play");
        Game.Escape();
        Assert.Contains("Cancel", Player.Render());

        Game.Press("Cancel");
        Assert.DoesNotContain("Cancel", Player.Render());
        // The first Escape opens the menu again and the second closes it.
        Game.Escape();
        Game.Escape();
        Assert.DoesNotContain("Cancel", Player.Render());

        // A third Escape opens the menu again, so Quit can be pressed.
        Game.Escape();
        Game.Press("Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void DialogueManagerBuildsAndEditsGraphs()
    {
        // The manager is added as a component on a new GameObject with no Game.Start, so no scene
        // is needed.
        DialogueManager manager = new GameObject("DialogueManager", typeof(DialogueManager)).GetComponent<DialogueManager>();
        ulong uID;
        DialogueGraph graph = manager.AddNewDialogue(out uID);
        DialogueNode root = manager.GetRootNode(uID);
        // A child of the root speaks as Self and a child of that speaks as Player. The root's
        // second child sits at connection index 1.
        DialogueNode line = manager.CreateChild(uID, root);
        DialogueNode reply = manager.CreateChild(uID, line);
        DialogueNode other = manager.CreateChild(uID, root);
        Assert.Equal(ESpeaker.Self, line.m_eSpeaker);
        Assert.Equal(ESpeaker.Player, reply.m_eSpeaker);
        Assert.Same(other, manager.GetConnection(uID, root, 1));

        // Passing true adds other under line as a link while its parent stays root. MoveConnection
        // then moves that link from line to reply at index 0, which drops line from two
        // connections to one.
        manager.AddConnection(uID, line, other, true);
        manager.MoveConnection(uID, line, other, reply, 0);
        Assert.True(manager.GetIsLink(uID, reply.m_uID, other.m_uID));
        Assert.Equal(root.m_uID, other.GetParent());
        Assert.Equal(1, line.GetConnectionCount());

        // Removing a link leaves the node in the graph.
        manager.RemoveConnection(uID, reply, other);
        Assert.Same(other, manager.GetDialogueNode(uID, other.m_uID));
        manager.AddConnection(uID, reply, other, true);
        // RemoveLink on a link keeps the node under root, but RemoveLink on the parent connection
        // deletes the node and sets its parent to GUID.Invalid.
        manager.RemoveLink(uID, reply, other);
        Assert.Same(other, manager.GetConnection(uID, root, 1));
        manager.RemoveLink(uID, root, other);
        Assert.Null(manager.GetDialogueNode(uID, other.m_uID));
        Assert.Equal(GUID.Invalid(), other.GetParent());

        ulong uSecondID;
        DialogueGraph second = manager.AddNewDialogue(out uSecondID);
        // Both dialogues are named Intro. A name lookup returns the first one, uID, and an unknown
        // name gives GUID.Invalid.
        manager.RenameDialogue(uID, "Intro");
        manager.RenameDialogue(uSecondID, "Intro");
        Assert.Equal(uID, manager.GetDialogueIDByName("Intro"));
        Assert.Equal(GUID.Invalid(), manager.GetDialogueIDByName("Outro"));

        // With the first dialogue removed, the shared name resolves to the second.
        manager.RemoveDialogueByID(uID);
        Assert.Null(manager.GetDialogueByID(uID));
        Assert.Equal(uSecondID, manager.GetDialogueIDByName("Intro"));

        manager.SetDialogueList(new List<DialogueGraph> { graph });
        Assert.Equal(new List<DialogueGraph> { graph }, manager.GetDialogueList());
    }
}
