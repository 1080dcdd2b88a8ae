/*
 * Orbits this object at 70 degrees per second about the z axis around gg's starting position,
 * except while paused.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    
    public GameObject  gg;
    private Vector3 pivotPoint ; 
    

    void Start()
    {
        pivotPoint = gg.transform.position; 

    }
    void Update()
    {
        if (EnvironementManager._isOnPaused)
        {  
            return;
        } 
        this.gameObject.transform.RotateAround(pivotPoint, Vector3.forward, 70 * Time.deltaTime);
    }
}
