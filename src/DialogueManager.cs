/*
 * Keeps every dialogue graph in an insertion-ordered map keyed by dialogue ID and publishes itself
 * through m_Instance in Awake. Most methods look up a graph by ID and forward to it. For an
 * unknown ID they do nothing or return null, an empty string or false. MoveConnection combines a
 * removal and an insertion so a node changes parent and keeps its link flag. GetDialogueList and
 * SetDialogueList read out or replace the whole collection in order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

public class DialogueManager : MonoBehaviour
{
    public static DialogueManager m_Instance = null;

    /// <summary>
    /// OrderedDictionary lets graphs be read both by ID and by position, as GetDialogueIDByName
    /// does.
    /// </summary>
    private OrderedDictionary m_DialogueDictionary;

    void Awake()
    {
        m_Instance = this;

        m_DialogueDictionary = new OrderedDictionary();
    }

    public DialogueGraph AddNewDialogue(out ulong ID)
    {
        DialogueGraph newDialogue = new DialogueGraph(out ID);
        // Keys are boxed ulong values; a lookup must also pass a ulong, since a boxed int holding
        // the same number is not equal to it.
        m_DialogueDictionary.Add(ID, newDialogue);

        return newDialogue;
    }

    public void RenameDialogue(ulong uDialogueID, string szNewName)
    {
        DialogueGraph dialogue = GetDialogueByID(uDialogueID);

        if (dialogue != null)
        {
            dialogue.SetName(szNewName);
        }
    }

    public void RemoveDialogueByID(ulong uDialogueID)
    {
        if (m_DialogueDictionary.Contains(uDialogueID))
        {
            m_DialogueDictionary.Remove(uDialogueID);
        }
    }

    public DialogueGraph GetDialogueByID(ulong uDialogueID)
    {
        if (m_DialogueDictionary.Contains(uDialogueID))
        {
            // A ulong key picks the key indexer. The int indexer takes a position, as
            // GetDialogueIDByName uses it.
            return (DialogueGraph)m_DialogueDictionary[uDialogueID];
        }
        
        return null;
    }

    public string GetDialogueNameByID(ulong uDialogueID)
    {
        DialogueGraph dialogue = GetDialogueByID(uDialogueID);

        if (dialogue != null)
        {
            return dialogue.GetName();
        }
        else
        {
            return string.Empty;
        }
    }

    public ulong GetDialogueIDByName(string szName)
    {
        for (int i = 0; i < m_DialogueDictionary.Count; ++i)
        {
            DialogueGraph dialogue = (DialogueGraph)(m_DialogueDictionary[i]);
            // Names are not checked for uniqueness, so the first graph in insertion order with
            // that name wins; no match gives GUID.Invalid().
            if (dialogue.GetName() == szName)
            {
                return dialogue.GetDialogueID();
            }
        }

        return GUID.Invalid();
    }

    public DialogueNode GetRootNode(ulong uDialogueID)
    {
        DialogueGraph dialogue = GetDialogueByID(uDialogueID);

        if (dialogue != null)
        {
            return dialogue.GetRoot();
        }

        return null;
    }

    public DialogueNode GetConnection(ulong uDialogueID, DialogueNode parent, int nChildIndex)
    {
        DialogueGraph dialogue = GetDialogueByID(uDialogueID);

        if (dialogue != null)
        {
            return dialogue.GetConnection(parent, nChildIndex);
        }

        return null;
    }

    public DialogueNode CreateChild(ulong uDialogueID, DialogueNode parent)
    {
        DialogueGraph dialogue = GetDialogueByID(uDialogueID);

        if (dialogue != null)
        {
            return dialogue.CreateChild(parent);
        }

        return null;
    }

    public void AddConnection(ulong uDialogueID, DialogueNode parent, DialogueNode child, bool bIsLink = false)
    {
        DialogueGraph dialogue = GetDialogueByID(uDialogueID);

        if (dialogue != null)
        {
            dialogue.AddConnection(parent, child, bIsLink);
        }
    }

    public void MoveConnection(ulong uDialogueID, DialogueNode oldParent, DialogueNode nodeToMove, DialogueNode newParent, int nInsertIndex)
    {
        DialogueGraph dialogue = GetDialogueByID(uDialogueID);

        if (dialogue != null)
        {
            // The flag is read first because RemoveConnection deletes its entry from oldParent.
            bool bIsLink = oldParent.GetIsLink(nodeToMove.m_uID);
            // Removal comes first: for an owned node it takes the node out of m_Nodes, so
            // InsertConnection can add it again without a duplicate key and set the new parent.
            // nInsertIndex counts in newParent's list after the removal; e.g. moving the first of
            // three children under the same parent to index 2 puts it last.
            RemoveConnection(uDialogueID, oldParent, nodeToMove);

            dialogue.InsertConnection(newParent, nodeToMove, nInsertIndex, bIsLink);
        }
    }

    public void RemoveLink(ulong uDialogueID, DialogueNode parent, DialogueNode child)
    {
        DialogueGraph dialogue = GetDialogueByID(uDialogueID);

        if (dialogue != null)
        {
            dialogue.RemoveLink(parent, child);
        }
    }

    public void RemoveConnection(ulong uDialogueID, DialogueNode parent, DialogueNode child)
    {
        DialogueGraph dialogue = GetDialogueByID(uDialogueID);

        if (dialogue != null)
        {
            dialogue.RemoveConnection(parent, child);
        }
    }

    public void RemoveConnection(ulong uDialogueID, DialogueNode parent, ulong uID)
    {
        DialogueGraph dialogue = GetDialogueByID(uDialogueID);

        if (dialogue != null)
        {
            dialogue.RemoveConnection(parent, uID);
        }
    }

    public DialogueNode GetDialogueNode(ulong uDialogueID, ulong uID)
    {
        DialogueGraph dialogue = GetDialogueByID(uDialogueID);

        if (dialogue != null)
        {
            return dialogue.GetNodeByID(uID);
        }

        return null;
    }

    public List<DialogueGraph> GetDialogueList()
    {
        List<DialogueGraph> dialogueList = new List<DialogueGraph>();

        foreach (DictionaryEntry entry in m_DialogueDictionary)
        {
            dialogueList.Add((DialogueGraph)(entry.Value));
        }

        return dialogueList;
    }

    public void SetDialogueList(List<DialogueGraph> newList)
    {
        m_DialogueDictionary = new OrderedDictionary();

        foreach (DialogueGraph dialogue in newList)
        {
            // Duplicate dialogue IDs in newList make Add throw, leaving the new dictionary holding
            // only the entries before the duplicate.
            m_DialogueDictionary.Add(dialogue.GetDialogueID(), dialogue);
        }
    }

    public bool GetIsLink(ulong uDialogueID, ulong uParentID, ulong uChildID)
    {
        DialogueGraph dialogue = GetDialogueByID(uDialogueID);

        if (dialogue != null)
        {
            // uParentID must exist in the graph and hold uChildID; otherwise the call throws.
            DialogueNode parentNode = dialogue.GetNodeByID(uParentID);
            return parentNode.GetIsLink(uChildID);
        }

        return false;
    }
}
