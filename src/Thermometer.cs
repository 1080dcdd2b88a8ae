/*
 * Draws a temperature bar whose height follows EnvironementManager._currentTemp each frame, and
 * slides the whole widget up or back on DisplayHide.
 */
using UnityEngine;
using UnityEngine.UI;
public class Thermometer : MonoBehaviour
{
    public Image Temp;
    private float oldSize;
    private float oldY;
    private Vector2 startedPosition;
    private bool _isShown;
    void Start()
    {
        startedPosition = gameObject.transform.position;
        _isShown = false;
        oldSize = Temp.rectTransform.sizeDelta.y;
        oldY = Temp.rectTransform.position.y;
    }
    // Update is called once per frame
    void Update()
    {

        float sizeX = Temp.rectTransform.sizeDelta.x;
        // Height grows by 0.025 per degree and the bar moves up by half that; at 20 degrees the
        // height gains 0.5 and y rises 0.25.
        float modifTemp = EnvironementManager._currentTemp * 0.025f;
        float sizeY = oldSize + modifTemp;
        Temp.transform.position = new Vector2(Temp.transform.position.x, oldY + EnvironementManager._currentTemp * 0.0125f);
        Temp.rectTransform.sizeDelta = new Vector2(sizeX, sizeY);
    }

    public void MoveUp()
    {
        gameObject.transform.position
            = new Vector2(gameObject.transform.position.x,
            gameObject.transform.position.y + 5);
    }
    public void MoveDown()
    {
        // Returns to the position saved at Start instead of subtracting 5.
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
        // _isShown flips after each move, so calls alternate up and down.
        _isShown = !_isShown;
    }
}
