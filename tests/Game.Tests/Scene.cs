/*
 * Holds the scaffolding shared by the game tests. SceneTest loads an empty scene and resets the
 * game's static fields before each test, because xUnit builds a new test-class instance for every
 * test. It also gives Make, for a component on a new object, and Run, to step frames. Farm uses
 * Make to assemble the farm scene: a clock, a StepManager with a hidden choice panel, four option
 * buttons and a hidden quest mark, two commodities and a Bilan. The options it builds come from
 * Opt, so their sums can be predicted in asserts.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene with the shared statics as a new game has them.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// The scene loads first so that objects left over from the previous test are gone before the
    /// statics are reset.
    /// </summary>
    protected SceneTest()
    {
        SceneManager.LoadScene("Test");
        EnvironementManager._isOnPaused = false;
        EnvironementManager._currentDay = 0;
        EnvironementManager._seedChoice = 0;
        // Water 3, soil 4 and wheat climate 3 are the values the summary asserts read back as
        // "3/5", "4/5" and the favourable wheat sentence.
        EnvironementManager._selectedRegion = new Region { _realName = "Beauce", _waterQuantity = 3, _soilQuality = 4, _wheatClimateQuality = 3 };
        StepManager._wasManuelLabourSelected = false;
        // optionsSelected is static, so options picked in an earlier test would otherwise add to
        // this test's totals and history.
        Bilan.optionsSelected.Clear();
    }

    /// <summary>
    /// The object is parented without keeping its world position, and it stays at the scene root
    /// when parent is null. A component the object already has is reused, which is how
    /// Make&lt;Transform&gt; returns the object's own transform.
    /// </summary>
    public static T Make<T>(string name = "object", GameObject parent = null) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// At the default of half a second per frame, two frames make one in-game day, so Run(2)
    /// advances one day.
    /// </summary>
    protected static void Run(int frames, float deltaTime = 0.5f)
    {
        for (int i = 0; i < frames; i++)
        {
            Frame.Run(deltaTime);
        }
    }
}

/// <summary>
/// The farm scene as its inspector sets it: one day a second, a wheat and a rice commodity with
/// the same stages, each given as its trigger day and its number of options.
/// </summary>
public class Farm
{
    public StepManager steps;
    public Bilan bilan;
    public Button mark;
    public Choice_Button_Script[] buttons;
    /// <summary>
    /// Both weather objects start active and are given to MeteoManager, so tests can check whether
    /// a jump hid them.
    /// </summary>
    public GameObject[] weather = { new GameObject("Rain"), new GameObject("Sun") };

    public Farm(params (int day, int options)[] stages)
    {
        // The clock object is created first, before the StepManager that depends on the day count.
        new GameObject("Clock").AddComponent<EnvironementManager>();
        steps = new GameObject("StepManager").AddComponent<StepManager>();
        steps.meteo = new GameObject("Meteo").AddComponent<MeteoManager>();
        steps.meteo._animations = weather;
        steps._panelChoice = new GameObject("ChoicePanel");
        // The panel starts hidden so that tests can see when pressing the quest mark opens it.
        steps._panelChoice.SetActive(false);
        steps._stageChoiceTitle = SceneTest.Make<Text>(parent: steps._panelChoice);
        steps._stageChoiceResume = SceneTest.Make<Text>(parent: steps._panelChoice);
        // Each of the four buttons gets a Button, a title Text and an Image as children; they fill
        // _choice1 to _choice4 in order.
        buttons = Enumerable.Range(0, 4).Select(i =>
        {
            Choice_Button_Script b = SceneTest.Make<Choice_Button_Script>(parent: steps._panelChoice);
            (b._button, b.t, b.img) = (b.gameObject.AddComponent<Button>(), SceneTest.Make<Text>(parent: b.gameObject), SceneTest.Make<Image>(parent: b.gameObject));
            return b;
        }).ToArray();
        (steps._choice1, steps._choice2, steps._choice3, steps._choice4) = (buttons[0], buttons[1], buttons[2], buttons[3]);
        steps._questMark = new GameObject("QuestMark").AddComponent<Mark>();
        steps._questMark.gameObject.SetActive(false);
        // Clicking this button calls DisplayChoiceInfo, so tests open the choice panel by invoking
        // mark.onClick, just as a player would.
        mark = steps._questMark.gameObject.AddComponent<Button>();
        mark.onClick.AddListener(steps.DisplayChoiceInfo);
        // Both commodities get the same stage plan, but each Crop call builds its own steps and
        // options.
        steps.commodities = new[] { Crop("wheat", stages), Crop("rice", stages) };

        bilan = steps.bilan = new GameObject("Bilan").AddComponent<Bilan>();
        bilan._bilanPanel = new GameObject("BilanPanel");
        bilan._bilanPanel.SetActive(false);
        // Every public Text field of Bilan is filled by reflection, so a newly added Text field is
        // covered without editing this constructor.
        foreach (FieldInfo field in typeof(Bilan).GetFields().Where(f => f.FieldType == typeof(Text)))
        {
            field.SetValue(bilan, SceneTest.Make<Text>(parent: bilan._bilanPanel));
        }
        // A plain object serves as the history panel; History in SeasonTests reads the rows that
        // Bilan adds under it.
        bilan._historChoicePanel = SceneTest.Make<Transform>(parent: bilan._bilanPanel).gameObject;
        bilan._slider = SceneTest.Make<Slider>(parent: bilan._bilanPanel);
    }

    /// <summary>
    /// Index 0 is the wheat commodity and index 1 the rice one, in the order Crop builds them.
    /// </summary>
    public Step[] Stages(int commodity) => steps.commodities[commodity]._steps;

    /// <summary>
    /// Option k of stage s: cost 10(k + 1) + s, yield 100 + k, water 7(k + 1), CO2 3 + k, impacts
    /// k - 1, k and 2, k intensive and 2 - k extensive points.
    /// </summary>
    public static Option Opt(int s, int k) => new Option
    {
        _title = "Option " + s + "." + k, _sprite = new Sprite(), _cost = 10 * (k + 1) + s, _rendement = 100 + k, _waterUsed = 7 * (k + 1), _co2 = 3 + k,
        _impactOnsoilProductivity = k - 1, _impactPollutionNapppes = k, _impactReductionBiodiversity = 2,
        _intensive = k, _extensive = 2 - k, OnEvent = new UnityEngine.Events.UnityEvent(),
    };

    private Commodity Crop(string name, (int day, int options)[] stages)
    {
        Commodity commodity = new GameObject(name).AddComponent<Commodity>();
        commodity._commodityName = name;
        // s is the stage index from the indexed Select, and it feeds Opt and the "Stage s" title.
        commodity._steps = stages.Select((stage, s) =>
        {
            Option[] options = Enumerable.Range(0, stage.options).Select(k => Opt(s, k)).ToArray();
            for (int k = 0; k < options.Length; k++)
            {
                // Each option calls AddToBilan on the button that shows it: the third when alone.
                Choice_Button_Script shownOn = buttons[options.Length == 1 ? 2 : k];
                // shownOn is declared inside the loop, so each listener captures its own button
                // rather than the last one.
                options[k].OnEvent.AddListener(() => shownOn.AddToBilan(steps));
            }
            return new Step
            {
                _triggerAfterDay = stage.day,
                _plantFocus = SceneTest.Make<Transform>(parent: commodity.gameObject).gameObject,
                _crops = new[] { SceneTest.Make<Image>(parent: commodity.gameObject), SceneTest.Make<Image>(parent: commodity.gameObject) },
                _autoLabourCrops = new[] { SceneTest.Make<Image>(parent: commodity.gameObject) },
                choice = new Choice { _title = "Stage " + s, _resume = "About stage " + s, _options = options },
            };
        }).ToArray();
        // Every plant focus and crop image starts hidden, so a shown image proves that the step
        // manager activated it.
        foreach (Step step in commodity._steps)
        {
            step._plantFocus.SetActive(false);
            foreach (Image crop in step._crops.Concat(step._autoLabourCrops))
            {
                crop.gameObject.SetActive(false);
            }
        }
        return commodity;
    }
}
