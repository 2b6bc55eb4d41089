/*
 * One dialogue line with its speaker, text and ordered outgoing connections. m_Connections and
 * m_ConnectionIsLink are parallel lists: each add, insert and remove changes both at the same
 * index. The link flag for the child at position i is therefore m_ConnectionIsLink[i].
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogueNode
{
    public ulong m_uID = GUID.Invalid();

    public ulong m_uParentID = GUID.Invalid();
    public List<ulong> m_Connections = new List<ulong>();
    public List<bool> m_ConnectionIsLink = new List<bool>();

    public string m_szName = string.Empty;
    public string m_szDialogue = string.Empty;
    public string m_szTriggeredEvent = string.Empty;

    public bool m_bOnceOnly = false;

    public ESpeaker m_eSpeaker = ESpeaker.None;

    public DialogueNode()
    {
        m_uID = GUID.NewID();
    }

    public void AddConnection(ulong uChildID, bool bIsLink = false)
    {
        m_Connections.Add(uChildID);
        m_ConnectionIsLink.Add(bIsLink);
    }

    public void InsertConnection(int nInsertIndex, ulong uChildID, bool bIsLink = false)
    {
        m_Connections.Insert(nInsertIndex, uChildID);
        m_ConnectionIsLink.Insert(nInsertIndex, bIsLink);
    }

    public void RemoveConnection(ulong uChildID)
    {
        int nChildIndex = GetChildIndex(uChildID);

        // The child must be present; an absent ID gives index -1 and RemoveAt throws, which is why
        // DialogueGraph checks Contains first.
        m_Connections.RemoveAt(nChildIndex);
        m_ConnectionIsLink.RemoveAt(nChildIndex);
    }

    public int GetConnectionCount()
    {
        return m_Connections.Count;
    }

    public void SetParent(ulong uParentID)
    {
        m_uParentID = uParentID;
    }

    public ulong GetParent()
    {
        return m_uParentID;
    }

    public int GetChildIndex(ulong uChildID)
    {
        // Linear scan that returns the first match, or -1 when the ID is absent.
        for (int i = 0; i < m_Connections.Count; ++i)
        {
            if (m_Connections[i] == uChildID)
            {
                return i;
            }
        }

        return -1;
    }

    public bool GetIsLink(ulong uChildID)
    {
        int nChildIndex = GetChildIndex(uChildID);
        // Same precondition as RemoveConnection: an absent child gives index -1 and throws here.
        return m_ConnectionIsLink[nChildIndex];
    }
}
