/*
 * Checks single rules behind the features by calling the show's components directly. Game.LoadShow
 * first loads the show with only one frame played. Results are read from component fields, sprite
 * names, Player.Render text and the sound lines captured in Game.m_Output. Frame counts given to
 * Player.RunFrames let slides and timed effects finish before each check. The last test touches
 * only GUID's static counter and loads no scene.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the features rest on, each through the show's own components.
/// </summary>
public class RuleTests
{
    [Fact]
    public void ScoreNeverDropsBelowZeroAndAnUnknownPairScoresZero()
    {
        Game.LoadShow();
        // A name missing from the score table on either side scores 0.
        Assert.Equal(0, ScoreManager.GetMatchScore("Nobody", NameManager.m_aHouse[0]));
        Assert.Equal(0, ScoreManager.GetMatchScore(NameManager.m_aGhost[0], "Nowhere"));

        // The change is clamped, so points stop at 0 and the score text follows.
        ScoreManager.ScoreMatch(-60);
        Assert.Equal(0, ScoreManager.m_nPoints);
        Assert.Equal("0", ScoreManager.GetScoreText().text);
    }

    [Fact]
    public void AMatchResultFollowsTheTableScore()
    {
        Game.LoadShow();
        CharacterPanels panels = EventManager.m_Instance.m_CharacterPanel;
        // Frederick Smith paired with Vicky, Clark and Mo should give the average, bad and good
        // result sprites, in that order.
        string[] aExpected = { "AverageResult", "BadResult", "GoodResult" };
        string[] aHouses = { "Vicky", "Clark", "Mo" };
        Player.RunFrames(120);

        for (int nCase = 0; nCase < aHouses.Length; ++nCase)
        {
            // The output length is recorded before each match, so the applause check sees only
            // sounds from that match; only the good result, case 2, plays applause.
            int nOutputStart = Game.m_Output.ToString().Length;
            panels.ShowMatch("Frederick Smith", aHouses[nCase]);
            Player.RunFrames(60);
            Assert.Equal(aExpected[nCase], panels.m_ResultPanel.GetComponent<Image>().sprite.name);
            Assert.Equal(nCase == 2, Game.m_Output.ToString().Substring(nOutputStart).Contains("[sound] Applause"));
        }
    }

    [Fact]
    public void DialogueScreenTintsActionsAndNumbersReplies()
    {
        Game.LoadShow();
        DialogueScreen screen = EventManager.m_Instance.m_DialogueScreen;
        // The expected markup is built from ColorUtility's hex of m_cActionColor, so the test
        // holds for whatever action color is set.
        string szAction = ColorUtility.ToHtmlStringRGB(screen.m_cActionColor);
        Assert.Equal("Hi <color=#" + szAction + ">waves</color> there", screen.ParseActions("Hi *waves* there"));
        // An asterisk with no closing partner tints everything to the end of the text.
        Assert.Equal("Hi <color=#" + szAction + ">waves there</color>", screen.ParseActions("Hi *waves there"));
        // Only the RGB hex is written and alpha is dropped: 0.2 × 255 = 51, which is hex 33.
        Assert.Equal("<color=#FF0033>x</color>", screen.ParseColors("x", new Color(1.0f, 0.0f, 0.2f, 0.5f)));

        screen.gameObject.SetActive(true);
        screen.AddResponse("Yes", false);
        // An empty response still takes a number but shows no button, so Yes is 1 and No is 3.
        screen.AddResponse(string.Empty, false);
        screen.AddResponse("No", false);
        string szScreen = Player.Render();
        Assert.Matches("] 1. Yes", szScreen);
        Assert.Matches("] 3. No", szScreen);
        Assert.DoesNotMatch(new Regex("2\\. "), szScreen);
    }

    [Fact]
    public void AVoiceLineStopsOnlyThePreviousVoice()
    {
        Game.LoadShow();
        SoundManager sounds = EventManager.m_Instance.GetComponent<SoundManager>();
        // Applause starts through PlayNoInterrupt. Vicky's voice then stops Mo's source m_House1
        // but leaves the applause playing.
        SoundManager.PlayNoInterrupt("Applause");
        SoundManager.PlaySound("Mo");
        SoundManager.PlaySound("Vicky");
        Assert.False(sounds.m_House1.isPlaying);
        Assert.True(sounds.m_House2.isPlaying);
        Assert.True(sounds.m_Applause.isPlaying);

        // Playing Vicky again while it is still playing writes no second output line.
        SoundManager.PlaySound("Vicky");
        Assert.Single(Regex.Matches(Game.m_Output.ToString(), "Vicky"));
    }

    [Fact]
    public void APortraitSlidesOnlyForANewSprite()
    {
        Game.LoadShow();
        CharacterPortait portrait = EventManager.m_Instance.m_DialogueScreen.m_LeftPortrait;
        RectTransform rect = portrait.GetComponent<RectTransform>();
        // After 60 frames the portrait has slid in to x -700.
        portrait.SetCharacter("Grave Evans");
        Player.RunFrames(60);
        Assert.Equal(-700.0f, rect.anchoredPosition.x);

        // The same name again leaves it in place one frame later, so no new slide has started.
        portrait.SetCharacter("Grave Evans");
        Player.RunFrames(1);
        Assert.Equal(-700.0f, rect.anchoredPosition.x);

        // ForceHide slides it out to -1900. The same name then brings it back to -700, because it
        // was hidden.
        portrait.ForceHide();
        Player.RunFrames(60);
        Assert.Equal(-1900.0f, rect.anchoredPosition.x);
        portrait.SetCharacter("Grave Evans");
        Player.RunFrames(60);
        Assert.Equal(-700.0f, rect.anchoredPosition.x);

        // An empty name hides the portrait.
        portrait.SetCharacter(string.Empty);
        Player.RunFrames(60);
        Assert.Equal(-1900.0f, rect.anchoredPosition.x);
    }

    [Fact]
    public void PanelsHideSlotsPastTheListShowThemAgainAndTheSidePanelIgnoresCallsWhileShown()
    {
        Game.LoadShow();
        SidePanel sidePanel = EventManager.m_Instance.m_SidePanel;
        // The second call comes while the panel is shown and is ignored, so House1 stays Mo and
        // House3 stays active.
        sidePanel.ShowChoice(new List<string> { "Mo", "Vicky", "Clark" });
        sidePanel.ShowChoice(new List<string> { "Jane" });
        Assert.Equal("Mo icon", sidePanel.m_House1.sprite.name);
        Assert.True(sidePanel.m_House3.gameObject.activeSelf);

        // With the panel hidden, ShowChoice is applied. One name hides House2, and a two-name list
        // shows House2 again.
        sidePanel.gameObject.SetActive(false);
        sidePanel.ShowChoice(new List<string> { "Jane" });
        Assert.Equal("Jane icon", sidePanel.m_House1.sprite.name);
        Assert.False(sidePanel.m_House2.gameObject.activeSelf);
        sidePanel.gameObject.SetActive(false);
        sidePanel.ShowChoice(new List<string> { "Mo", "Vicky" });
        Assert.True(sidePanel.m_House2.gameObject.activeSelf);

        ChoicePanel choicePanel = EventManager.m_Instance.m_ChoicePanel;
        // ChoicePanel hides and shows its slots by list length in the same way, and its second
        // call is applied at once.
        choicePanel.ShowChoice(new List<string> { "Mo", "Vicky" });
        Assert.True(choicePanel.m_House2.gameObject.activeSelf);
        Assert.False(choicePanel.m_House3.gameObject.activeSelf);
        choicePanel.ShowChoice(new List<string> { "Mo", "Vicky", "Clark" });
        Assert.True(choicePanel.m_House3.gameObject.activeSelf);
    }

    [Fact]
    public void AfterSetStateTheNextIdFollows()
    {
        // NewID returns one more than the state just set.
        GUID.SetState(GUID.GetState() + 100);
        Assert.Equal(GUID.GetState() + 1, GUID.NewID());
    }
}
