using UnityEngine;

/// <summary>
/// One region of the world the player can farm in, with the ratings the summary reports.
/// </summary>
[System.Serializable]
public class Region
{
    public int _id;
    public int _imgIndex;
    public string _name;
    public string _realName;
    public string _description;
    public Sprite _regionIcon;
    public Sprite _regionDiagram;
    // Notes out of 5, and 1 to 3 for the climate.
    public int _waterQuantity;
    public int _soilQuality;
    public int _wheatClimateQuality;
    public int _riceClimateQuality;
}
