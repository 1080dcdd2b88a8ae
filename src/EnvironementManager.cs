using UnityEngine;

/// <summary>
/// Runs the farm's day clock and holds the state the scenes share: the chosen region and seed, the
/// pause, the current day and its temperature.
/// </summary>
public class EnvironementManager : MonoBehaviour
{
    public static Region _selectedRegion;
    public static int _seedChoice;
    public static bool _isOnPaused = false;
    public static int _currentDay = 0;
    public static float _currentTemp;
    public static float _speedMultiplicity = 1;

    // Seconds of play for one day at speed 1.
    public float _dayLength = 1;
    public float _minTemp = 0;
    public float _maxTemp = 40;
    private float _dayTime = 0;

    // Update is called once per frame
    void Update()
    {
        if (_isOnPaused)
        {
            return;
        }
        _dayTime += Time.deltaTime * _speedMultiplicity;
        if (_dayTime >= _dayLength)
        {
            // un nouveau jour commence avec sa température
            _dayTime -= _dayLength;
            _currentDay++;
            _currentTemp = Random.Range(_minTemp, _maxTemp);
        }
    }

    /// <summary>
    /// Moves the calendar forward by that many days.
    /// </summary>
    public static void JumpToChapter(int days)
    {
        _currentDay += days;
    }
}
