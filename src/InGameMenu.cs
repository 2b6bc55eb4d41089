/*
 * Escape toggles a menu panel that Awake hides at start. Cancel hides it again, and QuitGame calls
 * Application.Quit, which does nothing inside the editor.
 */
using UI = UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameMenu : MonoBehaviour
{
    public GameObject m_oMenuPanel;

    void Awake()
    {
        m_oMenuPanel.SetActive( false );
    }

    void Update()
    {
        if( Input.GetKeyDown( KeyCode.Escape ) )
        {
            m_oMenuPanel.SetActive( !m_oMenuPanel.activeInHierarchy );
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void Cancel()
    {
        m_oMenuPanel.SetActive( false );
    }
}
