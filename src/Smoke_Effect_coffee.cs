/*
 * Makes a smoke image pulse: it grows and fades until it passes the inspector maxima, then shrinks
 * back below its starting size, then grows again.
 */
using UnityEngine;
using UnityEngine.UI;
public class Smoke_Effect_coffee : MonoBehaviour
{
    private bool up = true;
    public Image _smoke;
    public float _groth;
    public int _maxHeigt;
    public int _maxWidth;
    byte _disapear =20;
    /// <summary>
    /// The sizes captured here are the lower bound that turns growth back on.
    /// </summary>
    private void Start()
    {
        firstWidth = _smoke.rectTransform.sizeDelta.x;
        firstHeight = _smoke.rectTransform.sizeDelta.y;
    }
    private float firstHeight; 
    private float firstWidth; 
    // Update is called once per frame
    void Update()
    {
        // Direction flips only at the bounds, so between them the image keeps its current
        // direction.
        if(_smoke.rectTransform.rect.width > _maxWidth || _smoke.rectTransform.rect.height > _maxHeigt)
        {
            up = false;
        }
        else if(_smoke.rectTransform.rect.width < firstWidth || _smoke.rectTransform.rect.height < firstHeight)
        {
            up = true;
        }
        if (up)
        {
            // Each frame adds _groth to both sides; with _groth 2, a 100 by 50 image becomes 102
            // by 52.
            _smoke.rectTransform.sizeDelta = new Vector2(_smoke.rectTransform.rect.width + _groth, _smoke.rectTransform.rect.height + _groth);

            // The alpha is read as a byte of 0 to 255 and stops at 0.
            byte alpha = (byte)Mathf.Max(0, ((Color32)_smoke.color).a - _disapear);
            _smoke.color = new Color32(255, 255, 255, alpha);
        }
        else
        {
            _smoke.rectTransform.sizeDelta = new Vector2(_smoke.rectTransform.rect.width - _groth, _smoke.rectTransform.rect.height - _groth);
            
            // While shrinking, the alpha is kept, so fading happens only during growth; the colour
            // is reset to white.
            byte alpha = ((Color32)_smoke.color).a;
            _smoke.color =  new Color32(255, 255, 255, alpha);
        }
    }
}
