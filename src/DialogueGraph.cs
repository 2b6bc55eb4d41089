/*
 * Stores one dialogue tree as nodes keyed by ID, with a root ID and an ordered child list on each
 * node. A connection either owns its child, which then sits in m_Nodes with its parent ID set, or
 * is a link that only points at a node owned elsewhere. Add, insert and remove keep m_Nodes and
 * parent IDs in step with that flag. A new graph gets a generated ID, a default name and a root
 * node, while the list constructor rebuilds a graph from given nodes and a root ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogueGraph
{
    /// <summary>
    /// Flat form of a graph for saving: its IDs, its name and the node data as one string.
    /// </summary>
    [System.Serializable]
    public class Serializable
    {
        public ulong m_uDialogueID = 0;
        public string m_szDialogueName;

        public ulong m_uRootID;
        public string m_szSerialisedData;
    }

    private ulong m_uRootID = 0;

    private ulong m_uDialogueID = GUID.Invalid();
    private string m_szDialogueName = string.Empty;

    private Dictionary<ulong, DialogueNode> m_Nodes = new Dictionary<ulong, DialogueNode>();

    public DialogueGraph(out ulong ID)
    {
        m_uDialogueID = GUID.NewID();
        ID = m_uDialogueID;
        m_szDialogueName = "Dialogue" + ID.ToString();

        InitialiseRoot();
    }

    /// <summary>
    /// No root is created here; uRootID must match one of the nodes or GetRoot returns null.
    /// Duplicate node IDs make Add throw.
    /// </summary>
    public DialogueGraph(ulong uDialogueID, string szName, ulong uRootID, List<DialogueNode> nodeList)
    {
        m_uDialogueID = uDialogueID;
        m_szDialogueName = szName;
        m_uRootID = uRootID;

        foreach (DialogueNode node in nodeList)
        {
            m_Nodes.Add(node.m_uID, node);
        }
    }

    public void InitialiseRoot()
    {
        DialogueNode rootNode = new DialogueNode();
        rootNode.m_eSpeaker = ESpeaker.None;
        rootNode.m_szDialogue = " ";

        m_Nodes.Add(rootNode.m_uID, rootNode);
        m_uRootID = rootNode.m_uID;
    }

    public DialogueNode GetRoot()
    {
        if (m_Nodes.ContainsKey(m_uRootID))
        {
            return m_Nodes[m_uRootID];
        }

        return null;
    }

    public ulong GetRootID()
    {
        return m_uRootID;
    }

    public DialogueNode CreateChild(DialogueNode parent)
    {
        DialogueNode child = new DialogueNode();

        // Under the None root or a Self line the child becomes Self or Player; under a Player node
        // no branch matches and the child keeps DialogueNode's default None.
        if (parent.m_eSpeaker == ESpeaker.None)
        {
            child.m_eSpeaker = ESpeaker.Self;
        }
        else if (parent.m_eSpeaker == ESpeaker.Self)
        {
            child.m_eSpeaker = ESpeaker.Player;
        }

        AddConnection(parent, child);

        return child;
    }

    public void AddConnection(DialogueNode parent, DialogueNode child, bool bIsLink = false)
    {
        // Only owned children enter m_Nodes; adding the same owned child twice throws on the
        // duplicate key.
        if (!bIsLink)
        {
            m_Nodes.Add(child.m_uID, child);
            child.SetParent(parent.m_uID);
        }

        parent.AddConnection(child.m_uID, bIsLink);
    }

    public void InsertConnection(DialogueNode parent, DialogueNode child, int nInsertIndex, bool bIsLink)
    {
        if (!bIsLink)
        {
            m_Nodes.Add(child.m_uID, child);

            child.SetParent(parent.m_uID);
        }

        parent.InsertConnection(nInsertIndex, child.m_uID, bIsLink);
    }

    public void RemoveConnection(DialogueNode parent, ulong uChildID)
    {
        // uChildID must be in this graph; otherwise GetNodeByID yields null and the next call
        // dereferences it.
        DialogueNode child = GetNodeByID(uChildID);

        RemoveConnection(parent, child);
    }

    public void RemoveConnection(DialogueNode parent, DialogueNode child)
    {
        if (parent.m_Connections.Contains(child.m_uID))
        {
            bool bIsLink = parent.GetIsLink(child.m_uID);

            parent.RemoveConnection(child.m_uID);

            // Only the child itself leaves m_Nodes; its own connections are not visited.
            if (!bIsLink)
            {
                m_Nodes.Remove(child.m_uID);

                child.m_uParentID = GUID.Invalid();
            }
        }
    }

    /// <summary>
    /// Drops the child from m_Nodes and clears its parent whether or not the connection is a link,
    /// when this parent owns it. A target that another parent owns stays in the graph.
    /// </summary>
    public void RemoveLink(DialogueNode parent, DialogueNode child)
    {
        if (parent.m_Connections.Contains(child.m_uID))
        {
            parent.RemoveConnection(child.m_uID);
            if (child.m_uParentID == parent.m_uID)
            {
                m_Nodes.Remove(child.m_uID);
                child.m_uParentID = GUID.Invalid();
            }
        }
    }

    public DialogueNode GetConnection(DialogueNode parent, int nChildIndex)
    {
        // Only the upper bound is checked; a negative index reaches the list indexer, which
        // throws.
        if (nChildIndex < parent.m_Connections.Count)
        {
            ulong uChildID = parent.m_Connections[nChildIndex];
            return GetNodeByID(uChildID);
        }

        return null;
    }

    public DialogueNode GetNodeByID(ulong uID)
    {
        if (m_Nodes.ContainsKey(uID))
        {
            return m_Nodes[uID];
        }

        return null;
    }

    public bool GetHasNodes()
    {
        return GetNodeCount() > 0;
    }

    public int GetNodeCount()
    {
        return m_Nodes.Count;
    }

    public void SetName(string szName)
    {
        m_szDialogueName = szName;
    }

    public string GetName()
    {
        return m_szDialogueName;
    }

    public ulong GetDialogueID()
    {
        return m_uDialogueID;
    }

    public List<DialogueNode> GetNodeList()
    {
        // Builds a new list on each call, so callers can change it without touching m_Nodes; the
        // nodes themselves are shared.
        return new List<DialogueNode>(m_Nodes.Values);
    }
}
