using UnityEngine;

/// <summary>
/// Sets how many points the labour lines have.
/// </summary>
public class DrawLine : MonoBehaviour
{
    public static int numberOfPositions = 0;
    public int _numberOfPositions;

    void Awake()
    {
        numberOfPositions = _numberOfPositions;
    }
}
