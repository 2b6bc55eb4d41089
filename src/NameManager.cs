/*
 * Static name tables for the presenter, the houses and the ghosts. ScoreManager uses each name's
 * array index as a score-matrix row or column, so the order matters.
 */
using UnityEngine;

public class NameManager
{
    public static string m_szPresenter = "Grave Evans";

    public static string[] m_aHouse = new string[] { "Mo", "Vicky", "Clark", "Wendy", "Jane" };
    public static string[] m_aGhost = new string[] { "Frederick Smith", "Kim Morgan", "Fran Boleyn", "Charles Melville", "James Bush"};

    /// <summary>
    /// Exact string match, and the presenter counts as a ghost.
    /// </summary>
    public static bool GetIsGhost(string szName)
    {
        if (szName == m_szPresenter)
        {
            return true;
        }

        for (int nCounter = 0; nCounter < m_aGhost.Length; ++nCounter)
        {
            if (m_aGhost[nCounter] == szName)
            {
                return true;
            }
        }
        return false;
    }
}
