/*
 * Moves the chosen commodity through its list of steps, checking once for each change of
 * EnvironementManager._currentDay. Steps without options are simply displayed. A step with options
 * raises the quest mark and halts progress until DisplayChoiceInfo fills the choice panel,
 * advances the index and pauses the game. ChoiceSelected then resumes it. JumpToNextChapter skips
 * ahead to the next step that has options, and running past the last step activates the bilan.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Commodity : MonoBehaviour
{
    public Step[] _steps;
    public string _commodityName;
}

[System.Serializable]
public class Option
{
    public string _title;
    public Sprite _sprite;
    public int _cost;
    public int _rendement;
    public int _waterUsed;
    public int _co2;
    public int _impactOnsoilProductivity;
    public int _impactPollutionNapppes;
    public int _impactReductionBiodiversity;
    public int _intensive;
    public int _extensive;

    public UnityEvent OnEvent;
}

[System.Serializable]
public class OptionEvent : UnityEvent
{
    
}

public class StepManager : MonoBehaviour
{
    /// <summary>
    /// Static and set in Awake from the active commodity; every method below reads the steps
    /// through it.
    /// </summary>
    public static Commodity _commodity;
    public static bool _wasManuelLabourSelected = false;
    public Choice_Button_Script _choice1;
    public Choice_Button_Script _choice2;
    public Choice_Button_Script _choice3;
    public Choice_Button_Script _choice4;
    public Text _stageChoiceTitle;
    public Text _stageChoiceResume;

    public MeteoManager meteo;
    public GameObject _panelChoice;

    private int _lastDay = 0;
    /// <summary>
    /// Day count within the current step, checked by IsDayOfStep. It rises by one on each day
    /// change that does not match, and ChoiceSelected or JumpToNextChapter resets it.
    /// </summary>
    private int _lastStageDay = 1;
    private int _currentIndexAt = 0;

    public Bilan bilan;

    public Mark _questMark;
    public Commodity[] commodities;

    private void Awake()
    {
        foreach (Commodity c in commodities)
        {
            c.gameObject.SetActive(false);
        }

        // EnvironementManager._seedChoice must be a valid index into commodities; only that
        // commodity stays active.
        commodities[EnvironementManager._seedChoice].gameObject.SetActive(true);
        _commodity = commodities[EnvironementManager._seedChoice];
        _currentIndexAt = 0;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //Check if day changed
        if (EnvironementManager._currentDay != _lastDay)
        {
            //keep this function different for possibilty to call the function for Debug in editor
            TriggerDayHaveChange();
            _lastDay = EnvironementManager._currentDay;
        }
    }


    public void TriggerDayHaveChange()

    {
        // Day changes are ignored while the game is paused or the quest mark is waiting. Update
        // still records the new day, so skipped days are not replayed.
        if (EnvironementManager._isOnPaused || _questMark.gameObject.activeSelf)
            return;
        
        if (_currentIndexAt > _commodity._steps.Length - 1)
        {
            bilan.Acivate();
            return;
        }

        Step s = _commodity._steps[_currentIndexAt];

        if (s.IsDayOfStep(_lastStageDay))
        {
            // The index is not advanced here, so DisplayChoiceInfo later reads this same step and
            // advances past it.
            if (s.HasOption())
            {
                _questMark.gameObject.SetActive(true);
                return;
            }

            if (_lastStageDay < 0)
            {
                _lastStageDay = 0;
            }

            ShowOnlyCurrentIndex(_currentIndexAt);
            _currentIndexAt++;
        
        }
        else
        {
            _lastStageDay++;
        }
    }

    public void JumpToNextChapter()
    {
       
        if (EnvironementManager._isOnPaused || _questMark.gameObject.activeSelf)
                return;
            
            Debug.Log(EnvironementManager._isOnPaused);
            meteo.CallOffAnimations();
        if (_currentIndexAt > _commodity._steps.Length - 1)
        {
            bilan.Acivate();
            return;
        }

        Step s = _commodity._steps[_currentIndexAt];

        if (!s.HasOption())
        {
            // If no later step has options, the loop finds nothing and no jump happens.
            for (int i = _currentIndexAt + 1; i < _commodity._steps.Length; i++)
            {
                Debug.Log("index : " + i + "at day :  " + _commodity._steps[i]._triggerAfterDay+" has choice :  "+ _commodity._steps[i].choice._options.Length);

                if (_commodity._steps[i].HasOption())
                {
                    EnvironementManager.JumpToChapter(CalculateUntil(_currentIndexAt, i));
                    _currentIndexAt = i;
                    _lastStageDay = _commodity._steps[i]._triggerAfterDay;
                    // Resetting _lastDay makes Update see a day change on a later frame, provided
                    // the current day is not 0.
                    _lastDay = 0;
                    break;
                }
            }
        }
        else
        {
            // The current step already has options, so the jump goes to its own trigger day and
            // the index stays the same.
            EnvironementManager.JumpToChapter(s._triggerAfterDay);
            _lastStageDay = s._triggerAfterDay;
        }

        // Before the first step there is no earlier step to show.
        if (_currentIndexAt > 0)
            ShowOnlyCurrentIndex(_currentIndexAt - 1);

    }

    public void ChoiceSelected()
    {
        EnvironementManager._isOnPaused = false;
        _panelChoice.SetActive(false);
        // The day count restarts at 0 from the moment the choice is made. Hiding the quest mark
        // lets TriggerDayHaveChange and JumpToNextChapter run again.
        _lastStageDay = 0;
        _questMark.gameObject.SetActive(false);

    }
    
    /// <summary>
    /// Each pass overwrites calcul, so the result is the trigger day of steps[index]. For example,
    /// currentIndex 2 and index 5 return steps[5]._triggerAfterDay, and 1 comes back only when
    /// currentIndex exceeds index.
    /// </summary>
    public int CalculateUntil(int currentIndex, int index)
    {
        int calcul = 1;
        for (int i = currentIndex; i < index + 1; i++)
        {
            calcul = _commodity._steps[i]._triggerAfterDay;
        }

        return calcul;
    }


    public void DisplayChoiceInfo()
    {
        Choice c = _commodity._steps[_currentIndexAt].choice;

        _stageChoiceResume.text = c._resume;
        _stageChoiceTitle.text = c._title;
        
        

        // Buttons are switched on to match the option count, and a single option goes on the third
        // button. Counts outside 1 to 4 leave the buttons unchanged.
        switch (c._options.Length)
        {
            case 1:
                _choice1.SetActive(false);
                _choice2.SetActive(false);
                _choice3.SetActive(true);
                _choice4.SetActive(false);
                _choice3.setChoice(_commodity._steps[_currentIndexAt].choice._options[0]);
                break;
            
            
            
            case 2:
                _choice1.SetActive(true);
                _choice2.SetActive(true);
                _choice3.SetActive(false);
                _choice4.SetActive(false);
                _choice1.setChoice(_commodity._steps[_currentIndexAt].choice._options[0]);
                _choice2.setChoice(_commodity._steps[_currentIndexAt].choice._options[1]);

                break;
            
            
            
            case 3:
                _choice1.SetActive(true);
                _choice2.SetActive(true);
                _choice3.SetActive(true);
                _choice4.SetActive(false);
                _choice1.setChoice(_commodity._steps[_currentIndexAt].choice._options[0]);
                _choice2.setChoice(_commodity._steps[_currentIndexAt].choice._options[1]);
                _choice3.setChoice(_commodity._steps[_currentIndexAt].choice._options[2]);

                break;
            
            
            
            case 4:
                _choice1.SetActive(true);
                _choice2.SetActive(true);
                _choice3.SetActive(true);
                _choice4.SetActive(true);
                _choice1.setChoice(_commodity._steps[_currentIndexAt].choice._options[0]);
                _choice2.setChoice(_commodity._steps[_currentIndexAt].choice._options[1]);
                _choice3.setChoice(_commodity._steps[_currentIndexAt].choice._options[2]);
                _choice4.setChoice(_commodity._steps[_currentIndexAt].choice._options[3]);

                break;

        }

        ShowOnlyCurrentIndex(_currentIndexAt);
        // The index moves past the choice step here, which is why
        // ShowOnlyCurrentIndexAfterActivity uses _currentIndexAt minus one.
        _currentIndexAt++;
        _panelChoice.SetActive(true);
        // This pause blocks TriggerDayHaveChange and JumpToNextChapter until ChoiceSelected clears
        // it.
        EnvironementManager._isOnPaused = true;

    }

    /// <summary>
    /// Hides the elements of every step, then displays and focuses only the step at _index, which
    /// must be in range.
    /// </summary>
    void ShowOnlyCurrentIndex(int _index)
    {
        for (int i = 0; i < _commodity._steps.Length; i++)
        {
            _commodity._steps[i].HideElements();
        }

        _commodity._steps[_index].DisplayCrops();
        _commodity._steps[_index].ActivateFocus();
    }

    public void ShowOnlyCurrentIndexAfterActivity()
    {
        ShowOnlyCurrentIndex(_currentIndexAt-1);
    }


    public void SetBool(bool b)
    {
        _wasManuelLabourSelected = b;
    }
}
