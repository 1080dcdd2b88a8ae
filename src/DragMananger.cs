using UnityEngine;

/// <summary>
/// Tells what the player is dragging: an empty string when nothing is.
/// </summary>
public class DragMananger : MonoBehaviour
{
    public static string _dragObject = "";
}
