using UnityEngine;
using UnityEngine.EventSystems;

public class Destroy : MonoBehaviour, IPointerClickHandler
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Any click on this object destroys it. This needs an EventSystem and a raycaster.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        Destroy(gameObject);
    }
}
