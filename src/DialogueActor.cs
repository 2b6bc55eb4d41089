/*
 * Builds a chain of dialogue in a new graph registered with DialogueManager. Each AddText appends
 * a speaker line after the last node added. AddQuestion hangs a player question off that node.
 */
using UnityEngine;

public class DialogueActor
{
    public string m_szName = string.Empty;
    public string m_szDialogue = string.Empty;

    private DialogueGraph m_DialogueGraph = null;
    private ulong m_DialogueID = GUID.Invalid();
    private bool m_bDialogueLoaded = false;

    private DialogueNode m_RootNode = null;
    private DialogueNode m_PrevNode = null;

    public DialogueActor()
    {
        // DialogueManager.m_Instance must already be set by its Awake. A new graph already holds
        // its root node, so m_bDialogueLoaded ends up true here.
        m_DialogueGraph = DialogueManager.m_Instance.AddNewDialogue(out m_DialogueID);

        m_RootNode = m_DialogueGraph.GetRoot();
        m_PrevNode = m_RootNode;

        if (m_DialogueGraph.GetHasNodes())
        {
            m_bDialogueLoaded = true;
        }
    }

    public bool GetIsDialogueLoaded()
    {
        return m_bDialogueLoaded;
    }

    public DialogueGraph GetDialogueGraph()
    {
        return m_DialogueGraph;
    }

    public void AddText(string szName, string szText, DialogueNode parent = null)
    {
        if (parent != null)
        {
            m_PrevNode = parent;    
        }

        DialogueNode child = DialogueManager.m_Instance.CreateChild(m_DialogueID, m_PrevNode);
        child.m_szName = szName;
        child.m_szDialogue = szText;
        child.m_eSpeaker = ESpeaker.Self;

        m_PrevNode = child;
    }

    public DialogueNode AddQuestion(string szText)
    {
        // m_PrevNode is not advanced: the returned question is passed as parent to AddText, and
        // several questions can branch from the same line.
        DialogueNode child = DialogueManager.m_Instance.CreateChild(m_DialogueID, m_PrevNode);
        child.m_szDialogue = szText;
        child.m_eSpeaker = ESpeaker.Player;

        return child;
    }
}
