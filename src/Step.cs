/*
 * Serializable stage of a crop cycle that shows its crop images on its trigger day, hides them
 * afterwards and exposes its choice's options.
 */
using UnityEngine;
using UnityEngine.UI; 
[System.Serializable]
public class Step
{
    public GameObject _plantFocus;
    public int _triggerAfterDay;
    public Image[] _crops;
    public Image[] _autoLabourCrops;
    public Choice choice;
    private bool _isCurrent = false;
    public void ActivateFocus()
    {
        _plantFocus.SetActive(true);
    }
    public void DisplayCrops()
    {
        // _autoLabourCrops are shown only when that array is non-empty and
        // StepManager._wasManuelLabourSelected is true; otherwise _crops are shown.
        if (_autoLabourCrops.Length == 0 || !StepManager._wasManuelLabourSelected)
        {
            foreach (Image i in _crops)
            {
                i.gameObject.SetActive(true);
            }
        }
        else
        {
            foreach (Image i in _autoLabourCrops)
            {
                i.gameObject.SetActive(true);
            }
        }
        _isCurrent = true;
    }
    public bool IsDayOfStep(int day)
    {
        // Matches only the exact day, so a day that is never passed in never triggers the step.
        if(day == _triggerAfterDay)
        {
            return true;
        }
        return false;
    }
    public void HideElements()
    {
        // on cache les cultures
        foreach (Image i in _crops)
        {
            i.gameObject.SetActive(false);
        }
        // on cache les élements du tour de récolte avec  le labour automatique. 
        if (_autoLabourCrops.Length != 0 || !StepManager._wasManuelLabourSelected)
        {
            foreach (Image i in _autoLabourCrops)
            {
                i.gameObject.SetActive(false);
            }
        }
        _isCurrent = false;
        // on cache l'icon du plant quand le tour est dépassé
        _plantFocus.SetActive(false);
    }
    public bool HasOption()
    {
        return choice.HasOption();
    }
    public bool IsCurrent()
    {
        return _isCurrent;
    }
}
