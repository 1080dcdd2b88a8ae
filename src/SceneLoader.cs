using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    /// <summary>
    /// Loads the scene at that index of the build settings.
    /// </summary>
    public void LoadScene(int index)
    {
        SceneManager.LoadScene(index);
    }
}
