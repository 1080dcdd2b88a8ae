using UnityEngine.UI;
using UnityEngine;
/// <summary>
/// Slides the two pallet images toward their waypoints at 5 units per second.
/// </summary>
public class OpenPalet : MonoBehaviour
{
    public Image _palet1;
    public Image _palet2;
    public GameObject waypoint1;
    public GameObject waypoint2;
    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        if(EnvironementManager._isOnPaused)
        {
            return;
        }
        // MoveTowards never overshoots, so the pallets stay on the waypoints once they arrive.
        _palet1.transform.position = Vector3.MoveTowards(_palet1.transform.position, waypoint1.transform.position, Time.deltaTime * 5f);
        _palet2.transform.position = Vector3.MoveTowards(_palet2.transform.position, waypoint2.transform.position, Time.deltaTime * 5f);
    }
}
