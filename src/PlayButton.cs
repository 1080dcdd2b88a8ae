using UnityEngine;
using UnityEngine.UI;

public class PlayButton : MonoBehaviour
{
    public Sprite _play;
    public Sprite _pause;
    Image _img;
    // Start is called before the first frame update
    void Start()
    {
        _img = this.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the icon follows a pause set from any script: play while paused,
        // pause while running.
        if(EnvironementManager._isOnPaused)
        {
            _img.sprite = _play;
        }
        else
        {
            _img.sprite = _pause;
        }
    }
}
