/*
 * Hands out IDs from one static counter that increments before returning, so the first ID is 1 and
 * 0 stays free as Invalid; GetState and SetState save and restore the counter.
 */
using UnityEngine;

public class GUID
{
    //////////////////////////////////////////////////////////////////////////
	static public ulong NewID()
    {
        m_uNextID++;
        return m_uNextID;
    }

    //////////////////////////////////////////////////////////////////////////
    static public ulong Invalid() { return 0; }
    static public ulong GetState() { return m_uNextID; }
    static public void SetState( ulong uState ) { m_uNextID = uState; }

    //////////////////////////////////////////////////////////////////////////
    private static ulong m_uNextID = 0;
}
