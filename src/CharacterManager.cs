/*
 * Maps character and result names to sprites so other scripts can fetch a portrait, result icon or
 * house icon by string. Awake publishes the component as m_Instance and fills two dictionaries
 * from the inspector fields. The keys are NameManager's presenter, house and ghost names plus
 * three fixed result keys. GetSprite and GetHouseIcon only read those dictionaries, so lookups
 * through m_Instance need this Awake to have run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterManager : MonoBehaviour
{
    public static CharacterManager m_Instance = null;

    public Sprite m_Presenter = null;
    public Sprite m_House1 = null;
    public Sprite m_House2 = null;
    public Sprite m_House3 = null;
    public Sprite m_House4 = null;
    public Sprite m_House5 = null;
    public Sprite m_HouseIcon1 = null;
    public Sprite m_HouseIcon2 = null;
    public Sprite m_HouseIcon3 = null;
    public Sprite m_HouseIcon4 = null;
    public Sprite m_HouseIcon5 = null;
    public Sprite m_Ghost1 = null;
    public Sprite m_Ghost2 = null;
    public Sprite m_Ghost3 = null;
    public Sprite m_Ghost4 = null;
    public Sprite m_Ghost5 = null;
    public Sprite m_GoodResult = null;
    public Sprite m_AverageResult = null;
    public Sprite m_BadResult = null;

    /// <summary>
    /// Also holds the keys "GoodResult", "AverageResult" and "BadResult", which CharacterPanels
    /// passes by name to its result portrait.
    /// </summary>
    private Dictionary<string, Sprite> m_SpriteList = new Dictionary<string, Sprite>();
    private Dictionary<string, Sprite> m_HouseIconList = new Dictionary<string, Sprite>();

    void Awake()
    {
        m_Instance = this;

        // Dictionary.Add throws on a key already present, so two equal NameManager names stop
        // Awake at that entry and nothing after it is added.
        m_SpriteList.Add(NameManager.m_szPresenter, m_Presenter);
        m_SpriteList.Add(NameManager.m_aHouse[0], m_House1);
        m_SpriteList.Add(NameManager.m_aHouse[1], m_House2);
        m_SpriteList.Add(NameManager.m_aHouse[2], m_House3);
        m_SpriteList.Add(NameManager.m_aHouse[3], m_House4);
        m_SpriteList.Add(NameManager.m_aHouse[4], m_House5);

        m_SpriteList.Add(NameManager.m_aGhost[0], m_Ghost1);
        m_SpriteList.Add(NameManager.m_aGhost[1], m_Ghost2);
        m_SpriteList.Add(NameManager.m_aGhost[2], m_Ghost3);
        m_SpriteList.Add(NameManager.m_aGhost[3], m_Ghost4);
        m_SpriteList.Add(NameManager.m_aGhost[4], m_Ghost5);

        m_SpriteList.Add("GoodResult", m_GoodResult);
        m_SpriteList.Add("AverageResult", m_AverageResult);
        m_SpriteList.Add("BadResult", m_BadResult);

        m_HouseIconList.Add(NameManager.m_aHouse[0], m_HouseIcon1);
        m_HouseIconList.Add(NameManager.m_aHouse[1], m_HouseIcon2);
        m_HouseIconList.Add(NameManager.m_aHouse[2], m_HouseIcon3);
        m_HouseIconList.Add(NameManager.m_aHouse[3], m_HouseIcon4);
        m_HouseIconList.Add(NameManager.m_aHouse[4], m_HouseIcon5);
    }

    /// <summary>
    /// Unknown names return null rather than throwing; CharacterPortait then has no pending sprite
    /// and stays hidden.
    /// </summary>
    public Sprite GetSprite(string szCharacterName)
    {
        if (m_SpriteList.ContainsKey(szCharacterName))
        {
            return m_SpriteList[szCharacterName];
        }

        return null;
    }

    public Sprite GetHouseIcon(string szCharacterName)
    {
        if (m_HouseIconList.ContainsKey(szCharacterName))
        {
            return m_HouseIconList[szCharacterName];
        }

        return null;
    }
}
