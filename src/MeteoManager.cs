using UnityEngine;

/// <summary>
/// Holds the weather animations of the farm.
/// </summary>
public class MeteoManager : MonoBehaviour
{
    public GameObject[] _animations;

    public void CallOffAnimations()
    {
        foreach (GameObject animation in _animations)
        {
            animation.SetActive(false);
        }
    }
}
