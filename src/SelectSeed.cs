/*
 * Stores the seed choice and loads a scene picked by the selected region; it also swaps two panels
 * to show the rice choices.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectSeed : MonoBehaviour
{
    public GameObject gm;
    public GameObject gm2;
    public SceneLoader sceneManager;
    public void setSeed(int choice)
    {
        EnvironementManager._seedChoice = choice;
        Debug.Log(choice);
        // Region ids 1, 2 and 3 load scenes 3, 4 and 5; any other id falls back to the image
        // index.
        switch (EnvironementManager._selectedRegion._id)
        {
            case 1:
                sceneManager.LoadScene(3);
                break;
            case 2:
                sceneManager.LoadScene(4);
                break;
            case 3:
                sceneManager.LoadScene(5);
                break;
            default:
                // Image indexes 0, 1 and 2 map to the same scenes 3, 4 and 5; any other index
                // loads no scene.
                switch (EnvironementManager._selectedRegion._imgIndex)
                {
                    case 0:
                        sceneManager.LoadScene(3);
                        break;
                    case 1:
                        sceneManager.LoadScene(4);
                        break;
                    case 2:
                        sceneManager.LoadScene(5);
                        break;
                }
                break;
        }
    }
    public void DisplayRiceChoice()
    {
        gm2.SetActive(false);
        gm.SetActive(true);
    }
}
