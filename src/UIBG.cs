using UnityEngine;

/// <summary>
/// Marks a window's background object ("UIBg"); UIFiveStar and UIFBDianZan switch it on once the map
/// scene is up. It has no members of its own.
/// </summary>
public class UIBG : MonoBehaviour
{
}
