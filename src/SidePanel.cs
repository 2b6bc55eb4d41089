using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SidePanel : MonoBehaviour
{
    public Image m_House1;
    public Image m_House2;
    public Image m_House3;

    private void Awake()
    {
        // The panel starts hidden, and only ShowChoice shows it.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Calls are ignored while the panel is visible. Up to three houses are shown and extra entries
    /// are ignored. A slot hidden here shows again when a later list reaches it.
    /// </summary>
    public void ShowChoice(List<string> houseList)
    {
        if (gameObject.activeInHierarchy)
        {
            return;
        }

        if (houseList.Count > 0)
        {
            m_House1.sprite = CharacterManager.m_Instance.GetHouseIcon(houseList[0]);
            m_House1.gameObject.SetActive(true);
        }
        else
        {
            //Hide if we didn't get any characters passed
            m_House1.gameObject.SetActive(false);
        }

        if (houseList.Count > 1)
        {
            m_House2.sprite = CharacterManager.m_Instance.GetHouseIcon(houseList[1]);
            m_House2.gameObject.SetActive(true);
        }
        else
        {
            //Hide if we didn't get any characters passed
            m_House2.gameObject.SetActive(false);
        }

        if (houseList.Count > 2)
        {
            m_House3.sprite = CharacterManager.m_Instance.GetHouseIcon(houseList[2]);
            m_House3.gameObject.SetActive(true);
        }
        else
        {
            //Hide if we didn't get any characters passed
            m_House3.gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
    }

    public void Choice1()
    {
        // The panel hides first, so a ShowChoice made during the call is not skipped by the active
        // check.
        gameObject.SetActive(false);
        EventManager.m_Instance.AskHouseQuestion(0);
    }

    public void Choice2()
    {
        gameObject.SetActive(false);
        EventManager.m_Instance.AskHouseQuestion(1);
    }

    public void Choice3()
    {
        gameObject.SetActive(false);
        EventManager.m_Instance.AskHouseQuestion(2);
    }

    public void ChooseAMatch()
    {
        gameObject.SetActive(false);
        EventManager.m_Instance.ChooseMatch();
    }
}
