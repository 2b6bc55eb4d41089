/*
 * Puts a matched pair into the left and right portraits, picks one of three result sprites and
 * sounds from the pair's score, and passes that same score to ScoreManager.ScoreMatch.
 */
using UnityEngine;

public class CharacterPanels : MonoBehaviour
{
    public CharacterPortait m_PanelLeft;
    public CharacterPortait m_PanelRight;
    public CharacterPortait m_ResultPanel;

    public void ShowMatch(string szLeftName, string szRightName)
    {
        m_PanelLeft.SetCharacter(szLeftName);
        m_PanelRight.SetCharacter(szRightName);

        int nResultScore = ScoreManager.GetMatchScore(szLeftName, szRightName);

        // Bands: above 0 is good, below -6 is bad, and -6 through 0 is average; e.g. 1 is good, 0
        // and -6 are average, -7 is bad.
        if (nResultScore > 0)
        {
            m_ResultPanel.SetCharacter("GoodResult");
            SoundManager.PlaySound("GoodResult");
            SoundManager.PlayNoInterrupt("Applause");
        }
        else if (nResultScore < -6)
        {
            m_ResultPanel.SetCharacter("BadResult");
            SoundManager.PlaySound("BadResult");
        }
        else
        {
            m_ResultPanel.SetCharacter("AverageResult");
            SoundManager.PlaySound("AverageResult");
        }

        ScoreManager.ScoreMatch(nResultScore);
    }

    public void HideMatch()
    {
        m_PanelLeft.ForceHide();
        m_PanelRight.ForceHide();
        m_ResultPanel.ForceHide();
    }

    /// <summary>
    /// Changes only the right portrait; the left and result panels keep what they show.
    /// </summary>
    public void ShowRight(string szName)
    {
        m_PanelRight.SetCharacter(szName);
    }
}
