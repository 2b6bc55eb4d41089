/*
 * Tracks the player's points in a static field. The static methods reach the single instance
 * stored in Awake, so they need Awake to have run. Points start at 50, each question costs 5, and
 * a match adds a matrix value. The total is clamped at zero and the label is refreshed on every
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public GameObject   m_ScoreBackground;
    public Text         m_ScoreText;

    private static ScoreManager m_Instance;
    public static int m_nPoints = 50;
    /// <summary>
    /// Rows are ghost indices and columns are house indices, both in NameManager order. Each row
    /// and each column holds exactly one 20.
    /// </summary>
    private int[,] m_aaScoreMatrix = new int[,] {
        { 20, -5, -10, -5, -5},
        { -5, -10, -5, -5, 20},
        { -10, -5, -5, 20, -5},
        { -5, -5, 20, -10, -5},
        { -5, 20, -5, -5, -10}
    };

    private void Awake()
    {
        m_Instance = this;
        // Reset here because the static value survives scene reloads.
        m_nPoints = 50;

        SetVisible(false);
    }

    public void AddPointsInternal(int nPoints)
    {
        m_nPoints += nPoints;

        // Example: 3 points plus -5 gives -2, which is clamped to 0.
        if (m_nPoints < 0)
        {
            m_nPoints = 0;
        }
        m_ScoreText.text = m_nPoints.ToString();
    }

    public static void QuestionAsked()
    {
        m_Instance.AddPointsInternal(-5);
    }

    public static void ScoreMatch(int nPoints)
    {
        m_Instance.AddPointsInternal(nPoints);
    }

    public int GetMatchScoreInternal(string szGhost, string szHouse)
    {
        for (int nCounter = 0; nCounter < NameManager.m_aHouse.Length; ++nCounter)
        {
            if (NameManager.m_aHouse[nCounter] == szHouse)
            {
                for (int nGhostCounter = 0; nGhostCounter < NameManager.m_aGhost.Length; ++nGhostCounter)
                {
                    if (NameManager.m_aGhost[nGhostCounter] == szGhost)
                    {
                        // Example: ghost index 1 with house index 4 gives 20.
                        return m_aaScoreMatrix[nGhostCounter, nCounter];
                    }
                }
            }
        }
        // Any unknown house or ghost name scores 0.
        return 0;
    }

    public static int GetMatchScore(string szGhost, string szHouse)
    {
        return m_Instance.GetMatchScoreInternal(szGhost, szHouse);
    }

    public static Text GetScoreText()
    {
        return m_Instance.m_ScoreText;
    }

    public static void SetVisible(bool bVisible)
    {
        m_Instance.m_ScoreText.gameObject.SetActive(bVisible);
        m_Instance.m_ScoreBackground.SetActive(bVisible);
    }
}
