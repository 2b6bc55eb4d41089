/*
 * Offers up to three house choices as buttons and reports the picked slot to EventManager. The
 * panel starts inactive. ShowChoice fills the slots with sprites from CharacterManager and
 * activates the panel. Each Choice method hides it again before passing its slot index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChoicePanel : MonoBehaviour
{
    public Image m_House1;
    public Image m_House2;
    public Image m_House3;

    void Awake()
    {
        // Inactive from the start, so the panel only appears once ShowChoice runs.
        gameObject.SetActive(false);
    }

    public void ShowChoice(List<string> houseList)
    {
        // Slots past the list's count are deactivated and the others shown again. Only the first
        // three entries are used.
        if (houseList.Count > 0)
        { 
            m_House1.sprite = CharacterManager.m_Instance.GetSprite(houseList[0]);
            m_House1.gameObject.SetActive(true);
        }
        else
        {
            m_House1.gameObject.SetActive(false);
        }

        if (houseList.Count > 1)
        { 
            m_House2.sprite = CharacterManager.m_Instance.GetSprite(houseList[1]);
            m_House2.gameObject.SetActive(true);
        }
        else
        {
            m_House2.gameObject.SetActive(false);
        }

        if (houseList.Count > 2)
        { 
            m_House3.sprite = CharacterManager.m_Instance.GetSprite(houseList[2]);
            m_House3.gameObject.SetActive(true);
        }
        else
        {
            m_House3.gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
    }

    public void Choice1()
    {
        // The index is the slot's position in the list given to ShowChoice, 0 for the first house.
        gameObject.SetActive(false);
        EventManager.m_Instance.ProcessChoice(0);
    }

    public void Choice2()
    {
        gameObject.SetActive(false);
        EventManager.m_Instance.ProcessChoice(1);
    }

    public void Choice3()
    {
        gameObject.SetActive(false);
        EventManager.m_Instance.ProcessChoice(2);
    }
}
