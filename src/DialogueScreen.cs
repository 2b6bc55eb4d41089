/*
 * Turns a dialogue graph into rich text and reply buttons, with the current node as the shared
 * state between calls. StartDialogue picks the starting node and then calls
 * DisplayCurrentDialogue. DisplayCurrentDialogue sets the portraits, the name and the colored text
 * for Self nodes, or passes through Player nodes to their first follower. Button clicks go to
 * ResponseClicked, and outside calls to ShowNext. Both move the current node and display it again.
 * Outside code reads progress through GetIsFinished and GetIsLastText to decide when the next
 * scripted event may begin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UI = UnityEngine.UI;

/// <summary>
/// Shows one DialogueActor's graph. Self nodes print text with a portrait, and Player nodes
/// reachable from the current node become numbered reply buttons.
/// </summary>
public class DialogueScreen : MonoBehaviour
{
    /// <summary>
    /// Tint for the speaker prefix that AddText adds, applied through ParseColors.
    /// </summary>
    public Color m_cNameColor;
    /// <summary>
    /// Tint for the text between asterisks, applied by ParseActions.
    /// </summary>
    public Color m_cActionColor;
    public UI.Text m_DestTextField = null;
    /// <summary>
    /// Parent that AddResponse puts each spawned reply under; SetParent with false keeps the
    /// prefab's own local layout values.
    /// </summary>
    public RectTransform m_rtContent;
    public UI.ScrollRect m_ScrollRect = null;

    public CharacterPortait m_LeftPortrait = null;
    public CharacterPortait m_RightPortrait = null;

    /// <summary>
    /// Prefab cloned once per reply; AddResponse looks for a RectTransform, Text and Button on it
    /// and skips the setup for any that is missing.
    /// </summary>
    public GameObject m_oDialogueResponse = null;

    public UI.Text m_NameText = null;

    /// <summary>
    /// Delimiter for ParseActions; a literal asterisk can't be shown, since each one toggles the
    /// action color.
    /// </summary>
    private char[] m_cActionDelim = {'*'};

    private DialogueActor   m_DialogueActor = null;
    private DialogueGraph   m_DialogueGraph = null;
    /// <summary>
    /// Node on display; null until the first StartDialogue, which is the case GetIsLastText checks
    /// for.
    /// </summary>
    private DialogueNode    m_CurrentNode = null;

    /// <summary>
    /// Reply objects in on-screen order; a reply's list position is the index its button reports
    /// and is one less than its printed number.
    /// </summary>
    private List<GameObject>    m_loResponseList = new List<GameObject>();
    /// <summary>
    /// Set by ShowNext or SetFinished and cleared by StartDialogue; EventManager polls it through
    /// GetIsFinished.
    /// </summary>
    private bool                m_bFinished = false;

    //////////////////////////////////////////////////////////////////////////
    void Awake()
    {
        // Empties and hides the text field, and the whole screen then starts hidden until
        // StartDialogue activates it.
        ClearText();

        gameObject.SetActive(false);
    }

    //////////////////////////////////////////////////////////////////////////
    void Start()        {        }

    //////////////////////////////////////////////////////////////////////////
    void Update()        {        }
    
    //////////////////////////////////////////////////////////////////////////
    IEnumerator ScrollToBottom()
    {
        // wait until we are done applying our changes to the UI
        yield return new WaitForEndOfFrame();

        // scroll to the end of the content area
        m_ScrollRect.verticalNormalizedPosition = 0.0f;
    }

    //////////////////////////////////////////////////////////////////////////
    public void AddText( string speaker, string text )
    {
        // Puts a newline between this entry and earlier ones; the first entry after ClearText gets
        // none.
        if( m_DestTextField.text.Length > 0 )
        {
            m_DestTextField.text += "\n";
        }

        // A null speaker means no name prefix; DisplayCurrentDialogue passes null and shows the
        // name in m_NameText instead.
        if(speaker != null)
        {
            m_DestTextField.text += ParseColors( speaker + ": ", m_cNameColor );
        }

        // ClearText hides the field, so it is shown again here; a null speaker passes this test,
        // so the field appears whenever the text is non-empty.
        if ( speaker != string.Empty && text != string.Empty) 
        {
            m_DestTextField.gameObject.SetActive(true);
        }

        m_DestTextField.text += ParseText( text );
        // With the separator above, entries added one after another end up split by a blank line.
        m_DestTextField.text += "\n";
    }

    //////////////////////////////////////////////////////////////////////////
    public string ParseText( string szRawText )
    {
        // Only action markup is processed; the text goes straight to ParseActions.
        return ParseActions( szRawText );
    }

    //////////////////////////////////////////////////////////////////////////
    public string ParseActions( string szRawText )
    {
        string szProcText = string.Empty;

        // Pieces at even positions lie outside asterisk pairs and those at odd positions lie
        // inside. Example: "Hi *waves* there" splits into "Hi ", "waves" and " there", giving "Hi
        // " + colored "waves" + " there".
        string[] aIncrements = szRawText.Split( m_cActionDelim );

        bool bOpen = false;
        for( int iSplitIndex = 0; iSplitIndex < aIncrements.Length; iSplitIndex++ )
        {
            if( bOpen )
            {
                szProcText += ParseColors( aIncrements[iSplitIndex], m_cActionColor );
            }
            else
            {
                szProcText += aIncrements[iSplitIndex];
            }

            // Flips after every piece, so an unmatched trailing asterisk colors the rest of the
            // string: "a *b" colors "b".
            bOpen = !bOpen;
        }

        return szProcText;
    }

    //////////////////////////////////////////////////////////////////////////
    public string ParseColors( string szRawText, Color cColor )
    {
        string szProcText = "<color=#";
        // ToHtmlStringRGB drops alpha, so the color's transparency is ignored; the result is a
        // rich-text tag of the form <color=#RRGGBB>.
        szProcText += ColorUtility.ToHtmlStringRGB( cColor );
        szProcText += ">";
        szProcText += szRawText;
        szProcText += "</color>";

        return szProcText;
    }

    //////////////////////////////////////////////////////////////////////////
    public void ClearText()
    {
        m_DestTextField.text = string.Empty;
        m_DestTextField.gameObject.SetActive(false);
    }

    //////////////////////////////////////////////////////////////////////////
    public void ClearResponses()
    {
        for(int iResponseIndex = 0; iResponseIndex < m_loResponseList.Count; iResponseIndex++)
        { 
            // Unity's Destroy is deferred to the end of the frame, so old replies can still exist
            // briefly while new ones are being added.
            Destroy( m_loResponseList[iResponseIndex] );
        }
        m_loResponseList.Clear();
    }

    //////////////////////////////////////////////////////////////////////////
    public void AddResponse( string szText, bool bEndsDialogue, bool bClickable = true )
    {
        // Read before the add, so it equals this reply's list position. The lambda below captures
        // this local, so each button reports its own index.
        int nIndex = m_loResponseList.Count;

        GameObject oResponse = Instantiate( m_oDialogueResponse );

        RectTransform rtTransform = oResponse.GetComponent<RectTransform>();
        if( rtTransform )
        {
            rtTransform.SetParent( m_rtContent, false );
        }

        UI.Text oResponseText = oResponse.GetComponent<UI.Text>();
        if( oResponseText )
        {
            oResponseText.text = string.Empty;
            // Only non-empty replies get a number, counted from 1, so the first reply reads "1.
            // ...".
            if(szText != string.Empty)
            {
                oResponseText.text += (nIndex+1);
                oResponseText.text += ". ";
            }
            oResponseText.text += szText;
        }

        UI.Button oButton = oResponse.GetComponent<UI.Button>();
        if(oButton)
        {
            // A non-clickable reply stays listed but ignores clicks.
            oButton.interactable = bClickable;
            oButton.onClick.AddListener(()=>ResponseClicked(nIndex));
        }

        m_loResponseList.Add( oResponse );
    }

    //////////////////////////////////////////////////////////////////////////
    void ResponseClicked( int nResponseIndex )
    {
        // The clicked index counts only the Player connections of the current node, as the buttons
        // do. Landing on a node with no connections closes the screen.
        int nReplyIndex = 0;
        for(int iConnectionIndex = 0; iConnectionIndex < m_CurrentNode.GetConnectionCount(); iConnectionIndex++)
        {
            DialogueNode pNode = m_DialogueGraph.GetConnection(m_CurrentNode, iConnectionIndex);
            // The && stops early on non-Player nodes, so the counter rises only on Player nodes.
            // Example: with connections Self, Player, Player and index 1, the third connection is
            // picked. If no Player node matches, the current node stays as it was.
            if(pNode.m_eSpeaker == ESpeaker.Player && nReplyIndex++ == nResponseIndex)
            {
                m_CurrentNode = pNode;
                break;
            }
        }
        if(m_CurrentNode.GetConnectionCount() == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Old replies are removed first, because DisplayCurrentDialogue adds replies without
            // clearing any.
            ClearResponses();
            DisplayCurrentDialogue();
        }
    }

    //////////////////////////////////////////////////////////////////////////
    DialogueNode GetNextNPCDialogue(DialogueNode parent)
    {
        // Takes connection 0 every time; callers use it to step from a node to its first follower.
        return m_DialogueGraph.GetConnection(parent, 0);
    }

    //////////////////////////////////////////////////////////////////////////
    public void StartDialogue( DialogueActor actor )
    {
        // A null or unloaded actor leaves the screen's state and visibility as they were.
        if( actor == null || !actor.GetIsDialogueLoaded() )
        {
            return;
        }

        m_bFinished         = false;
        m_DialogueActor     = actor;
        m_DialogueGraph     = m_DialogueActor.GetDialogueGraph();
        // The root itself is never shown; display starts at its first connection.
        m_CurrentNode       = GetNextNPCDialogue( m_DialogueGraph.GetRoot() );

        ClearText();
        ClearResponses();

        // Activated before DisplayCurrentDialogue because StartCoroutine, used for ScrollToBottom,
        // can't start on an inactive object.
        gameObject.SetActive( true );

        DisplayCurrentDialogue();
    }

    //////////////////////////////////////////////////////////////////////////
    public void DisplayCurrentDialogue()
    {
        ClearText();

        if(m_CurrentNode.m_eSpeaker == ESpeaker.Self)
        {
            // Ghost speakers go on the left portrait and everyone else on the right; the other
            // side is given an empty name.
            if( NameManager.GetIsGhost(m_CurrentNode.m_szName) )
            {
                m_RightPortrait.SetCharacter(string.Empty);
                m_LeftPortrait.SetCharacter(m_CurrentNode.m_szName);
            }
            else
            {
                m_RightPortrait.SetCharacter(m_CurrentNode.m_szName);
                m_LeftPortrait.SetCharacter(string.Empty);
            }

            if(m_CurrentNode.m_szDialogue != string.Empty)
            {
                // The speaker's name is the sound key, and a sound plays only when the node has
                // text.
                SoundManager.PlaySound(m_CurrentNode.m_szName);
                AddText(null, m_CurrentNode.m_szDialogue);
            }

            m_NameText.text = m_CurrentNode.m_szName;

            // A Self node with neither name nor text ends a script: the screen and both portraits
            // are hidden and no replies are built.
            if(m_CurrentNode.m_szDialogue == string.Empty && m_CurrentNode.m_szName == string.Empty)
            {
                gameObject.SetActive(false);
                m_LeftPortrait.ForceHide();
                m_RightPortrait.ForceHide();

            }
            else
            {
                for(int iConnectionIndex = 0; iConnectionIndex < m_CurrentNode.GetConnectionCount(); iConnectionIndex++)
                {
                    DialogueNode pNode = m_DialogueGraph.GetConnection(m_CurrentNode, iConnectionIndex);
                    if(pNode.m_eSpeaker == ESpeaker.Player)
                    {
                        // Only Player connections become replies, in connection order, which is
                        // how ResponseClicked counts them; the second argument says whether that
                        // reply leads nowhere.
                        AddResponse(pNode.m_szDialogue, pNode.GetConnectionCount() == 0);
                    }
                }

                StartCoroutine(ScrollToBottom());
            }
        }
        else
        {
            // A Player node with connections counts as one question asked and jumps to its first
            // connection. This recurses until it reaches a Self node or a dead end.
            if(m_CurrentNode.GetConnectionCount() > 0)
            {
                ScoreManager.QuestionAsked();
                m_CurrentNode = GetNextNPCDialogue(m_CurrentNode);
                DisplayCurrentDialogue();
            }
            else
            {
                StartCoroutine(ScrollToBottom());
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////
    public void ShowNext()
    {
        if(m_CurrentNode.m_eSpeaker == ESpeaker.Self)
        {
            // A Self node with no connections sets the finished flag that EventManager waits for.
            if(m_CurrentNode.GetConnectionCount() == 0)
            {
                m_bFinished = true;
            }

            DialogueNode pNode = m_DialogueGraph.GetConnection(m_CurrentNode, 0);
            // ShowNext steps forward only when the next node is also Self, since Player choices are
            // already on screen as buttons.
            if(pNode != null && pNode.m_eSpeaker == ESpeaker.Self)
            {
                m_CurrentNode = GetNextNPCDialogue(m_CurrentNode);
                DisplayCurrentDialogue();
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////
    public void SetFinished()
    {
        m_bFinished = true;
    }

    //////////////////////////////////////////////////////////////////////////
    public bool GetIsFinished()
    {
        return m_bFinished;
    }

    //////////////////////////////////////////////////////////////////////////
    public bool GetIsLastText()
    {
        // Before any StartDialogue there is no node, and this reports false.
        if(m_CurrentNode != null)
        {
            return m_CurrentNode.GetConnectionCount() == 0;
        }

        return false;
    }

    //////////////////////////////////////////////////////////////////////////
    public void HidePortraits()
    {
        m_LeftPortrait.ForceHide();
        m_RightPortrait.ForceHide();
    }
}
