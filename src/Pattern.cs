/*
 * Groups a pattern's GameObject, type number and two untyped opponent lists.
 */
using UnityEngine;
using System.Collections;

internal class Pattern
{
    public GameObject m_patterGO;
    public int m_paternType;
    public ArrayList m_opponents = new ArrayList();
    public ArrayList m_opponentTransforms = new ArrayList();
}
