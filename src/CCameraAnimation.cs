/*
 * Component that only holds a public bone Transform reference.
 */
using UnityEngine;

public class CCameraAnimation : MonoBehaviour
{
    public Transform boneRef;
}
