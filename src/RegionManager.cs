/*
 * Lets the player browse the region array with wrap-around navigation, showing each region's name,
 * text and images. It then stores the picked region in EnvironementManager and loads the commodity
 * scene.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RegionManager : MonoBehaviour
{
    public Region[] _regions;
    public Text _title;
    public Text _resume;
    public Image _img;
    public Image _diagramImg;
    public Image _zoomImage;
    private int _index;
    void Start()
    {
        // Needs at least one region, or indexing _regions throws.
        _index = 0;
        setIndexRegion(_index);
    }

    void setIndexRegion(int index)
    {
        Region region = _regions[index];
        _title.text = region._name;
        _resume.text = region._description;
        _img.sprite = region._regionIcon;
        // The diagram sprite goes to both the diagram image and the zoom image.
        _diagramImg.sprite = region._regionDiagram;
        _zoomImage.sprite = region._regionDiagram;
    }

    void Update()
    {
        
    }

    public void NextRegion()
    {
        // Wraps from the last region to the first; with 3 regions, index 2 goes to 0.
        if (_index == _regions.Length - 1)
        {
            _index = 0;
        }
        else
        {
            _index = _index + 1;
        }
        setIndexRegion(_index);
    }
    public void PreviousRegion()
    {
        // Wraps backward, so with 3 regions index 0 goes to 2.
        if (_index == 0)
        {
            _index = _regions.Length - 1;
        }
        else
        {
            _index = _index - 1;
        }
        setIndexRegion(_index);
    }
    public void ChoiceSelected()
    {
        EnvironementManager._selectedRegion = _regions[_index];
        SceneManager.LoadScene("Comodity");
    }

    public void DisplayHide()
    {
        if(_zoomImage.IsActive())
        {
            _zoomImage.gameObject.SetActive(false);
        }
        else
        {
            _zoomImage.gameObject.SetActive(true);
        }
    }
}
