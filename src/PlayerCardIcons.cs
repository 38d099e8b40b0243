using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player card icons bundled with the PC build.
/// </summary>
public class PlayerCardIcons : MonoBehaviour
{
	public List<Texture2D> m_lstPlayerIcons;
}
