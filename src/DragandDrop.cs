/*
 * Lets a UI image be dragged with the pointer, wobbling it while a highlight is shown, then snaps
 * it onto _itemPlace when it is released. The drag start and end publish state through the static
 * _isDrag flag and DragMananger._dragObject, and the wobble coroutine runs only while _isDrag
 * stays true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragandDrop : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    private RectTransform rectTransform;
    /// <summary>
    /// Static, so every instance shares it: ending any drag stops every running wobble.
    /// </summary>
    public static bool _isDrag = false;
    public Image _highlight;
    public GameObject _itemPlace;
    private Image m_Image;

    [SerializeField] private Canvas canvas;
    private CanvasGroup canvasGroup;

    private Vector3 startPostion;

    void Awake()

    {
        rectTransform = GetComponent<RectTransform>();
        m_Image = GetComponent<Image>();
        startPostion = m_Image.transform.position;
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void OnBeginDrag (PointerEventData eventData)
    {
           
        _isDrag = true;
        DragMananger._dragObject = "Axe";
        canvasGroup.blocksRaycasts = false;
        _highlight.gameObject.SetActive(true);
        StartCoroutine(RotateObject(90.0f, Vector3.right, 2.0f));
        
    }

    public void OnDrag(PointerEventData eventData)
    {
      
        // The world point is narrowed to a Vector2, which drops its z, so the image is placed at z
        // 0.
        Vector2 mousePosition =  Camera.main.ScreenToWorldPoint(Input.mousePosition);
       rectTransform.position =  mousePosition;
        
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        canvasGroup.blocksRaycasts = true;
        _isDrag = false;
        m_Image.transform.position = _itemPlace.transform.position;
        DragMananger._dragObject = "";
        _highlight.gameObject.SetActive(false);


    }

    IEnumerator RotateObject(float angle, Vector3 axis, float inTime)
    {
        Quaternion startRotation = transform.rotation;
        bool rotate = true;
        while (_isDrag)
        {
               
            if (rotate)
            { 
                rectTransform.Rotate(new Vector3(0,0,45));

            }
            else
            {
                rectTransform.Rotate(new Vector3(0,0,-45 ));
            }

            rotate = !rotate;
                yield return new WaitForSeconds(0.3f);
        }

        // After _isDrag turns false the loop exits within 0.3 seconds, and restoring the saved
        // rotation undoes any leftover 45 degree tilt.
        rectTransform.rotation = startRotation;

    }
}
