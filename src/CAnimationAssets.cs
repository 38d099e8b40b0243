/*
 * Unity component holding an inspector-editable list of animation clip references.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAnimationAssets : MonoBehaviour
{
       public List<AnimationClip> m_Clips;
}
