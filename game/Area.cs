using UnityEngine;

/// <summary>
/// Marks the area that RunScript hands to its enemy.
/// </summary>
public class Area : MonoBehaviour {
}
