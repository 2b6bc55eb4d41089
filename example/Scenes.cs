/*
 * Builds each scene by creating its objects, setting their fields and binding button listeners to
 * methods of the very instances built here. Each builder's position in the array is its build
 * index. The show scene puts the managers on one root object and fills the character and sound
 * casts by reflection, from field names derived from NameManager's lists. It then lays out the
 * canvas panels and hands four of them to the event manager. Make, MakeButton and MakePortrait
 * create objects that carry a RectTransform, and SetField assigns public fields by name.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The build settings: each scene built in code as its scene file would hold it, every field set as
/// the inspector would. Sprites are blank placeholders named after their keys.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Index 0 is the main menu, 1 the show and 2 the final score, so a scene load with index n
    /// runs the nth builder here.
    /// </summary>
    public static readonly Action[] m_aBuildSettings = { BuildMainMenu, BuildShow, BuildFinalScore };

    //////////////////////////////////////////////////////////////////////////
    static void BuildMainMenu()
    {
        MainMenu mainMenu = Make<MainMenu>("MainMenu", null);
        // The listeners are method groups bound to this menu instance, so a press calls PlayGame
        // or QuitGame on it.
        MakeButton("Play", mainMenu.gameObject, mainMenu.PlayGame);
        MakeButton("Quit", mainMenu.gameObject, mainMenu.QuitGame);
    }

    //////////////////////////////////////////////////////////////////////////
    static void BuildShow()
    {
        GameObject oManagers = new GameObject("GameManager", typeof(DialogueManager), typeof(CharacterManager), typeof(SoundManager), typeof(ScoreManager), typeof(EventManager));
        GameObject oCanvas = new GameObject("Canvas", typeof(RectTransform));

        CharacterManager characterManager = oManagers.GetComponent<CharacterManager>();
        // Each character field gets a blank sprite named after its cast key, so the sprite for the
        // presenter is named NameManager.m_szPresenter.
        SetCast(characterManager, szKey => Placeholder(szKey));
        for (int nHouse = 0; nHouse < NameManager.m_aHouse.Length; ++nHouse)
        {
            // Field numbers start at 1, so house index 0 fills m_HouseIcon1 with a sprite named
            // after that house plus " icon".
            SetField(characterManager, "m_HouseIcon" + (nHouse + 1), Placeholder(NameManager.m_aHouse[nHouse] + " icon"));
        }

        SoundManager soundManager = oManagers.GetComponent<SoundManager>();
        // Each sound is an AudioSource on its own child of the managers object, named after its
        // key; the same lambda serves the cast and the four fixed sounds.
        Func<string, AudioSource> makeSound = szKey => Make<AudioSource>(szKey, oManagers);
        SetCast(soundManager, makeSound);
        foreach (string szKey in new string[] { "Intro", "Applause", "LaughTrack", "Music" })
        {
            // For example, the key Intro sets m_Intro to a source named Intro.
            SetField(soundManager, "m_" + szKey, makeSound(szKey));
        }

        Intro intro = Make<Intro>("Intro", oCanvas);
        // The fade has a colour but no sprite, so the printed screen never shows it.
        intro.m_Fade = Make<Image>("Fade", intro.gameObject);
        intro.m_Fade.color = Color.black;
        intro.m_Logo = Make<Image>("Logo", intro.gameObject);
        intro.m_Logo.sprite = Placeholder("Logo");
        // m_Credits holds the GameObject rather than the Image, so its sprite is set through
        // GetComponent.
        intro.m_Credits = Make<Image>("Credits", intro.gameObject).gameObject;
        intro.m_Credits.GetComponent<Image>().sprite = Placeholder("Credits");

        ScoreManager scoreManager = oManagers.GetComponent<ScoreManager>();
        scoreManager.m_ScoreBackground = Make<Image>("ScoreBackground", oCanvas).gameObject;
        scoreManager.m_ScoreText = Make<Text>("ScoreText", scoreManager.m_ScoreBackground);
        scoreManager.m_ScoreText.text = "50";

        DialogueScreen dialogueScreen = Make<DialogueScreen>("DialogueScreen", oCanvas);
        dialogueScreen.m_cNameColor = new Color(1.0f, 0.8f, 0.0f);
        dialogueScreen.m_cActionColor = new Color(0.6f, 0.6f, 1.0f);
        // Shown and hidden positions differ by the offset: the left portrait shows at (-700, 0)
        // and hides at (-1900, 0), 1200 further out.
        dialogueScreen.m_LeftPortrait = MakePortrait("LeftPortrait", oCanvas, new Vector2(-700.0f, 0.0f), new Vector2(-1200.0f, 0.0f));
        dialogueScreen.m_RightPortrait = MakePortrait("RightPortrait", oCanvas, new Vector2(700.0f, 0.0f), new Vector2(1200.0f, 0.0f));
        dialogueScreen.m_NameText = Make<Text>("NameText", dialogueScreen.gameObject);
        dialogueScreen.m_ScrollRect = Make<ScrollRect>("ScrollView", dialogueScreen.gameObject);
        // The content object carries ScrollRectFix; its RectTransform becomes m_rtContent and
        // parents the destination text.
        dialogueScreen.m_rtContent = Make<ScrollRectFix>("Content", dialogueScreen.m_ScrollRect.gameObject).GetComponent<RectTransform>();
        dialogueScreen.m_DestTextField = Make<Text>("DestTextField", dialogueScreen.m_rtContent.gameObject);
        MakeButton("Next", dialogueScreen.gameObject, dialogueScreen.ShowNext);

        // The reply prefab is an asset: it sits under an inactive holder, so it is never updated or
        // shown, while its copies are active.
        GameObject oPrefabs = new GameObject("Prefabs");
        oPrefabs.SetActive(false);
        dialogueScreen.m_oDialogueResponse = Make<Text>("DialogueResponse", oPrefabs).gameObject;
        // The Button makes each copy a pressable reply labelled by its own text. Copies start with
        // no listeners, so each must be given one.
        dialogueScreen.m_oDialogueResponse.AddComponent<Button>();

        CharacterPanels characterPanels = Make<CharacterPanels>("CharacterPanels", oCanvas);
        characterPanels.m_PanelLeft = MakePortrait("PanelLeft", characterPanels.gameObject, new Vector2(-600.0f, 0.0f), new Vector2(-1200.0f, 0.0f));
        characterPanels.m_PanelRight = MakePortrait("PanelRight", characterPanels.gameObject, new Vector2(600.0f, 0.0f), new Vector2(1200.0f, 0.0f));
        // The result panel comes in from above: it shows at (0, 300) and hides at (0, 1300).
        characterPanels.m_ResultPanel = MakePortrait("ResultPanel", characterPanels.gameObject, new Vector2(0.0f, 300.0f), new Vector2(0.0f, 1000.0f));

        ChoicePanel choicePanel = Make<ChoicePanel>("ChoicePanel", oCanvas);
        // The field keeps the button's Image, not the Button, while clicks go to Choice1, Choice2
        // and Choice3 in order.
        choicePanel.m_House1 = MakeButton("House1", choicePanel.gameObject, choicePanel.Choice1).GetComponent<Image>();
        choicePanel.m_House2 = MakeButton("House2", choicePanel.gameObject, choicePanel.Choice2).GetComponent<Image>();
        choicePanel.m_House3 = MakeButton("House3", choicePanel.gameObject, choicePanel.Choice3).GetComponent<Image>();

        SidePanel sidePanel = Make<SidePanel>("SidePanel", oCanvas);
        sidePanel.m_House1 = MakeButton("House1", sidePanel.gameObject, sidePanel.Choice1).GetComponent<Image>();
        sidePanel.m_House2 = MakeButton("House2", sidePanel.gameObject, sidePanel.Choice2).GetComponent<Image>();
        sidePanel.m_House3 = MakeButton("House3", sidePanel.gameObject, sidePanel.Choice3).GetComponent<Image>();
        MakeButton("Choose a match", sidePanel.gameObject, sidePanel.ChooseAMatch);

        EventManager eventManager = oManagers.GetComponent<EventManager>();
        // EventManager reaches the panels only through these four fields.
        eventManager.m_DialogueScreen = dialogueScreen;
        eventManager.m_ChoicePanel = choicePanel;
        eventManager.m_CharacterPanel = characterPanels;
        eventManager.m_SidePanel = sidePanel;

        InGameMenu inGameMenu = Make<InGameMenu>("InGameMenu", oCanvas);
        // Quit and Cancel are children of the menu panel, so deactivating the panel hides both.
        inGameMenu.m_oMenuPanel = Make<RectTransform>("MenuPanel", inGameMenu.gameObject).gameObject;
        MakeButton("Quit", inGameMenu.m_oMenuPanel, inGameMenu.QuitGame);
        MakeButton("Cancel", inGameMenu.m_oMenuPanel, inGameMenu.Cancel);
    }

    //////////////////////////////////////////////////////////////////////////
    static void BuildFinalScore()
    {
        ScoreDisplay scoreDisplay = Make<ScoreDisplay>("ScoreDisplay", null);
        scoreDisplay.m_ScoreText = Make<Text>("ScoreText", scoreDisplay.gameObject);
    }

    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// A UI object holding a T, under the parent when one is given.
    /// </summary>
    static T Make<T>(string szName, GameObject parent) where T : Component
    {
        // Every object gets a RectTransform, so the screen print can always read an
        // anchoredPosition.
        GameObject oObject = new GameObject(szName, typeof(RectTransform), typeof(T));

        // The implicit bool test treats a null parent, or a destroyed one, as no parent, which
        // leaves the object at the root.
        if (parent)
        {
            // Passing false keeps the local values, such as anchoredPosition, as they were set.
            oObject.transform.SetParent(parent.transform, false);
        }

        return oObject.GetComponent<T>();
    }

    static Button MakeButton(string szName, GameObject parent, UnityAction onClick)
    {
        // A button has an Image but no Text, so the screen labels it with the object's name.
        Button button = Make<Image>(szName, parent).gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// A square portrait a quarter of the screen wide, shown at v2Shown and hidden off-screen at
    /// v2Shown plus v2Offset.
    /// </summary>
    static CharacterPortait MakePortrait(string szName, GameObject parent, Vector2 v2Shown, Vector2 v2Offset)
    {
        CharacterPortait portrait = Make<CharacterPortait>(szName, parent);
        // The Image starts without a sprite, so the portrait prints only once some code assigns
        // one.
        portrait.gameObject.AddComponent<Image>();
        portrait.GetComponent<RectTransform>().anchoredPosition = v2Shown;
        portrait.m_v2Offset = v2Offset;
        portrait.m_fWidthRatio = 0.25f;
        return portrait;
    }

    static Sprite Placeholder(string szKey)
    {
        // The sprite carries only its name, which is what the screen prints.
        Sprite sprite = new Sprite();
        sprite.name = szKey;
        return sprite;
    }

    /// <summary>
    /// Sets the presenter, house, ghost and result fields that CharacterManager and SoundManager
    /// share, each to what make gives for its key.
    /// </summary>
    static void SetCast(Component target, Func<string, object> make)
    {
        // make runs once per field, so each field gets its own object, for example a separate
        // AudioSource for each cast member.
        SetField(target, "m_Presenter", make(NameManager.m_szPresenter));

        // m_aGhost is read with the house index, so it needs at least as many entries as m_aHouse.
        for (int nIndex = 0; nIndex < NameManager.m_aHouse.Length; ++nIndex)
        {
            SetField(target, "m_House" + (nIndex + 1), make(NameManager.m_aHouse[nIndex]));
            SetField(target, "m_Ghost" + (nIndex + 1), make(NameManager.m_aGhost[nIndex]));
        }

        foreach (string szResult in new string[] { "GoodResult", "AverageResult", "BadResult" })
        {
            SetField(target, "m_" + szResult, make(szResult));
        }
    }

    static void SetField(Component target, string szField, object value)
    {
        // GetField with no flags finds only public fields. A name that matches none gives null,
        // and SetValue on it then throws NullReferenceException, which stops the scene build.
        target.GetType().GetField(szField).SetValue(target, value);
    }
}
