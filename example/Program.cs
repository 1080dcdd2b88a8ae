// The host's part, in place of Unity and the game's scenes, which are not here: builds each scene
// in code as its inspector would set it, then plays it as a player would, frame by frame.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// La scène des régions
RegionManager regions = Make<RegionManager>("RegionManager");
// Each Area takes the water, soil, wheat climate and rice climate ratings last, in that order, so
// the first region is 4, 4, 3, 1.
regions._regions = new[]
{
    Area(1, "Plaine tempérée", "Europe de l'Ouest", "Pluies régulières, sols profonds.", 4, 4, 3, 1),
    Area(2, "Delta tropical", "Asie du Sud-Est", "Chaleur humide et crues de mousson.", 5, 3, 1, 3),
    Area(3, "Plateau semi-aride", "Afrique de l'Est", "Saison sèche longue, sols pauvres.", 1, 2, 2, 2),
};
(regions._title, regions._resume) = (Make<Text>("Title"), Make<Text>("Resume"));
(regions._img, regions._diagramImg, regions._zoomImage) = (Make<Image>("Icon"), Make<Image>("Diagram"), Make<Image>("Zoom"));
// One frame runs Awake, then Start, then Update on every active behaviour, so whatever
// RegionManager sets up in them is done before its title is read below.
Frame.Run(0.1f);
Console.WriteLine("Région : " + regions._title.text);
regions.NextRegion();
Console.WriteLine("Région : " + regions._title.text);
regions.ChoiceSelected();

// La scène des cultures
SelectSeed seeds = Make<SelectSeed>("SelectSeed");
(seeds.gm, seeds.gm2, seeds.sceneManager) = (new GameObject("RicePanel"), new GameObject("WheatPanel"), Make<SceneLoader>("SceneLoader"));
// Only the rice panel starts hidden; the wheat panel stays active.
seeds.gm.SetActive(false);
Frame.Run(0.1f);
seeds.setSeed(0);

// La ferme
Make<EnvironementManager>("Environement")._dayLength = 1;
StepManager steps = Make<StepManager>("StepManager");
steps.meteo = Make<MeteoManager>("Meteo");
steps.meteo._animations = new[] { new GameObject("Rain"), new GameObject("Clouds") };
steps._panelChoice = new GameObject("ChoicePanel");
// The choice panel starts hidden, and its texts and buttons are made as its children. They are
// inactive in the hierarchy, and the frame loop calls none of their methods until the panel is
// shown.
steps._panelChoice.SetActive(false);
(steps._stageChoiceTitle, steps._stageChoiceResume) = (Make<Text>("ChoiceTitle", steps._panelChoice), Make<Text>("ChoiceResume", steps._panelChoice));
// Four choice buttons, each with a Button on its own object and a label and an icon as children;
// the play loop clicks only those that are active.
Choice_Button_Script[] buttons = Enumerable.Range(1, 4).Select(i =>
{
    Choice_Button_Script b = Make<Choice_Button_Script>("Choice" + i, steps._panelChoice);
    (b._button, b.t, b.img) = (b.gameObject.AddComponent<Button>(), Make<Text>("Label", b.gameObject), Make<Image>("Icon", b.gameObject));
    return b;
}).ToArray();
(steps._choice1, steps._choice2, steps._choice3, steps._choice4) = (buttons[0], buttons[1], buttons[2], buttons[3]);
steps._questMark = Make<Mark>("QuestMark");
Button markButton = steps._questMark.gameObject.AddComponent<Button>();
// This wires the quest mark as the inspector would. The play loop clicks it whenever the mark is
// shown.
markButton.onClick.AddListener(steps.DisplayChoiceInfo);
steps._questMark.gameObject.SetActive(false);
// Crop must run after buttons and steps exist, since its stages attach listeners that use both.
// Index 0 is wheat and index 1 rice.
steps.commodities = new[] { Crop("wheat"), Crop("rice") };

Bilan bilan = steps.bilan = Make<Bilan>("Bilan");
bilan._bilanPanel = new GameObject("BilanPanel");
bilan._bilanPanel.SetActive(false);
// Every public Text field of Bilan is found by reflection, then created and later printed, so a
// new Text field needs no change here.
FieldInfo[] texts = typeof(Bilan).GetFields().Where(f => f.FieldType == typeof(Text)).ToArray();
foreach (FieldInfo field in texts)
{
    // Money stays at the root so it remains active while the summary panel is hidden; the play
    // loop reads it every frame.
    field.SetValue(bilan, Make<Text>(field.Name, field.Name == "Money" ? null : bilan._bilanPanel));
}
// Make returns the Transform the object already has instead of adding a second one; its object
// holds the history rows printed at the end.
bilan._historChoicePanel = Make<Transform>("History", bilan._bilanPanel).gameObject;
bilan._slider = Make<Slider>("Gauge", bilan._bilanPanel);
bilan.font = new Font();

// Le joueur laisse passer les jours et répond à chaque quête
string money = "";
// The loop runs at most 1000 frames of a quarter second, 250 seconds of play, and ends as soon as
// the summary panel shows.
for (int frame = 0, choices = 0; frame < 1000 && !bilan._bilanPanel.activeSelf; frame++)
{
    // With a day length of 1 at speed 1, a new day begins every fourth frame, because 0.25 × 4
    // reaches 1.
    Frame.Run(0.25f);
    if (bilan.Money.text != money)
    {
        Console.WriteLine("Argent : " + (money = bilan.Money.text));
    }
    if (steps._questMark.gameObject.activeSelf)
    {
        markButton.onClick.Invoke();
        Console.WriteLine($"Jour {EnvironementManager._currentDay}, {steps._stageChoiceTitle.text} : {steps._stageChoiceResume.text}");
        Choice_Button_Script[] shown = buttons.Where(b => b.gameObject.activeSelf).ToArray();
        // Options are picked in rotation. The counter rises once per question and wraps on the
        // active buttons: with two shown on the first question it picks the first, and with three
        // on the second it picks the second.
        Choice_Button_Script pick = shown[choices++ % shown.Length];
        Console.WriteLine("  option choisie : " + pick.t.text);
        pick._button.onClick.Invoke();
    }
}
// The frame cap was reached without a summary, so the run returns 1.
if (!bilan._bilanPanel.activeSelf)
{
    Console.WriteLine("The summary never showed.");
    return 1;
}
Console.WriteLine("Bilan");
foreach (FieldInfo field in texts)
{
    Console.WriteLine("  " + ((Text)field.GetValue(bilan)).text);
}
// Enumerating a Transform here yields the objects whose parent it is, which are the history rows.
foreach (Transform row in bilan._historChoicePanel.transform)
{
    Console.WriteLine("  " + row.GetComponent<Text>().text);
}
Console.WriteLine("  Jauge intensif - extensif : " + bilan._slider.value.ToString("0.00"));
return 0;

// Make creates a named object under parent, or at the root when parent is null. worldPositionStays
// is false, so the local position is kept. GetComponent comes first, so asking for Transform
// returns the existing one.
static T Make<T>(string name, GameObject parent = null) where T : Component, new()
{
    GameObject go = new GameObject(name);
    go.transform.SetParent(parent?.transform, false);
    return go.GetComponent<T>() ?? go.AddComponent<T>();
}

// _imgIndex is the id minus one, so ids 1 to 3 give indexes 0 to 2.
static Region Area(int id, string name, string realName, string description, int water, int soil, int wheat, int rice) =>
    new Region
    {
        _id = id, _imgIndex = id - 1, _name = name, _realName = realName, _description = description,
        _regionIcon = new Sprite(), _regionDiagram = new Sprite(),
        _waterQuantity = water, _soilQuality = soil, _wheatClimateQuality = wheat, _riceClimateQuality = rice,
    };

// Une culture et ses étapes, comme l'inspecteur les règle. Chaque option appelle AddToBilan sur le
// bouton qui la montre : le troisième quand elle est seule.
Commodity Crop(string name)
{
    Commodity commodity = Make<Commodity>(name);
    commodity._commodityName = name;
    commodity._steps = new[]
    {
        Stage(1, "Semis", "Les graines sont en terre."),
        Stage(1, "Travail du sol", "Comment préparer le sol ?",
            Opt("Labour manuel", 20, 30, 5, 2, 1, 0, 0, 0, 2), Opt("Tracteur", 60, 50, 5, 12, -1, 1, 1, 2, 0)),
        Stage(2, "Croissance", "Les plants sortent de terre."),
        Stage(3, "Protection", "Comment protéger les cultures ?",
            Opt("Pesticides", 40, 40, 2, 6, -2, 2, 3, 3, 0), Opt("Rotation des cultures", 10, 20, 3, 1, 2, 0, -1, 0, 3),
            Opt("Haies et auxiliaires", 15, 25, 2, 1, 1, 0, -2, 0, 2)),
        Stage(2, "Irrigation", "L'eau manque.", Opt("Goutte-à-goutte", 30, 35, 20, 3, 0, 0, 0, 1, 1)),
        Stage(1, "Récolte", "Les épis sont mûrs."),
    };
    return commodity;

    // Stage captures buttons, steps and commodity from the enclosing code, so it only works once
    // they are set.
    Step Stage(int day, string title, string resume, params Option[] options)
    {
        for (int i = 0; i < options.Length; i++)
        {
            // For example, Rotation des cultures, the second of three options, uses buttons[1],
            // while Goutte-à-goutte, which is alone, uses buttons[2].
            Choice_Button_Script shownOn = buttons[options.Length == 1 ? 2 : i];
            // shownOn is declared inside the loop, so each lambda keeps its own button.
            options[i].OnEvent.AddListener(() => shownOn.AddToBilan(steps));
        }
        return new Step
        {
            _triggerAfterDay = day,
            _plantFocus = new GameObject("PlantFocus"),
            _crops = new[] { Make<Image>("Crop", commodity.gameObject), Make<Image>("Crop", commodity.gameObject) },
            _autoLabourCrops = new Image[0],
            choice = new Choice { _title = title, _resume = resume, _options = options },
        };
    }
}

// Each option gets its own UnityEvent, so the listener that Stage adds fires for that option only.
static Option Opt(string title, int cost, int rendement, int water, int co2, int soil, int pollution, int biodiversity, int intensive, int extensive) =>
    new Option
    {
        _title = title, _sprite = new Sprite(), _cost = cost, _rendement = rendement, _waterUsed = water, _co2 = co2,
        _impactOnsoilProductivity = soil, _impactPollutionNapppes = pollution, _impactReductionBiodiversity = biodiversity,
        _intensive = intensive, _extensive = extensive, OnEvent = new UnityEngine.Events.UnityEvent(),
    };
