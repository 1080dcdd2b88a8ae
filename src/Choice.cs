/*
 * Serializable data for one decision: a title, a summary and its options.
 */
using UnityEngine;

[System.Serializable]
public class Choice
{
    public string _title;
    public string _resume;
    public Option[] _options;

    public bool HasOption()
    {
        if(_options.Length == 0)
        {
            return false;
        }
        return true;
    }
}
