/*
 * Declares a component with no members of its own; it has only what CObjectBehaviour provides.
 */
using UnityEngine;

public class CFielderCollisionHandler : CObjectBehaviour
{
}
