/*
 * Drives an image toward a waypoint in a loop. Each pass picks a random sprite and waits 0 to 9
 * whole seconds, since integer Range excludes its maximum. It then moves at _speed scaled by
 * EnvironementManager._speedMultiplicity while not paused, and finally jumps back to its start and
 * begins a new pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using UnityEngine;
public class Vehicule : MonoBehaviour
{
    public float _speed;
    private bool isFinished;  
    public GameObject waypoint;
    public List<Sprite> sprites; 
    private Image VehiculeImage;

    private void Awake()
    {
        VehiculeImage = this.GetComponent<Image>();
    }

    void Start()
    {
        StartAnnimation();
    }
    public void StartAnnimation()
    {
        StartCoroutine(Annimate());
    }
    IEnumerator Annimate()
    {
        int sec = UnityEngine.Random.Range(0, 10);
        Vector3 starPosition = this.gameObject.transform.position;
        // sprite random ;
        int indexRandom = UnityEngine.Random.Range(0, sprites.Count);
        VehiculeImage.sprite = sprites.ElementAt(indexRandom);

        yield return new WaitForSeconds(sec);
        isFinished = false;
        while (!isFinished)
        {
            // Exact equality is reached because MoveTowards lands exactly on the target once it is
            // within one step.
            if (this.gameObject.transform.position == waypoint.transform.position)
            {
                isFinished = true;
            }
            else if (!EnvironementManager._isOnPaused)
            {
                this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position,
                waypoint.transform.position, Time.deltaTime * _speed * EnvironementManager._speedMultiplicity);
            }
            // Waiting zero seconds still yields until a later frame.
            yield return new WaitForSeconds(0);
        }
        //l'animation et fini         
        // on fait bouger le vehicul pour repartir de l'autre coté. 
        this.gameObject.transform.position = starPosition;
        // Each pass starts a new coroutine as it ends, so the loop runs until the object is
        // disabled or destroyed.
        StartCoroutine(Annimate());
    }
}
