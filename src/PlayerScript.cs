using UnityEngine;

/// <summary>
/// The shark player's control, on the shark's parent. The controllers switch it off during a bite
/// or a pause and on again through enabled.
/// </summary>
public class PlayerScript : MonoBehaviour {
}
