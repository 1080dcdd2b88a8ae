/*
 * Toggles an object between the position saved in Start and a spot _upPosition units higher, with
 * DisplayHide alternating MoveUp and MoveDown through _isShown.
 */
using UnityEngine;

public class ToolBox : MonoBehaviour
{
    private Vector2 startedPosition;
    private bool _isShown;
    public int _upPosition;
    // Start is called before the first frame update
    void Start()
    {
        startedPosition =  gameObject.transform.position;
        _isShown = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void MoveUp()
    {
        // The offset is added to the current position, so calling MoveUp twice without MoveDown
        // raises the object twice.
        gameObject.transform.position = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y+_upPosition);
    }

    public void MoveDown()
    {
        gameObject.transform.position = startedPosition;
    }

    public void DisplayHide()
    {
        if (_isShown)
        {
            MoveDown();
        }
        else
        {
            MoveUp();
            
        }

        _isShown = !_isShown;
        
    }
}
