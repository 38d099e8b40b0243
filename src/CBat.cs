/*
 * Bat component holding its skinned mesh, root bone and tip transform references.
 */
using UnityEngine;


public class CBat : CObjectBehaviour
{
    public SkinnedMeshRenderer m_SkinnedMeshRenderer;
    public GameObject m_RootBone = null;
    public Transform m_BatBoneTip;
}
