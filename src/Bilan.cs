/*
 * Builds the end-of-game summary screen from the options the player picked. The static AddChoice
 * method appends each picked option to a shared list and adds its cost to the money counter that
 * Update shows every frame. Acivate sums every option's figures and labels each one with a step
 * title from GetStepName in the history panel. It also doubles the main totals when the forest
 * flag is set, fills the region and climate texts, places the slider and pauses the environment.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Bilan : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and filled through AddChoice; Acivate reads it in insertion order.
    /// </summary>
    public static List<Option> optionsSelected = new List<Option>(); 
    public GameObject _bilanPanel;
    public Text Total_Cost;
    public Text Total_Rendement;
    public Text CO2_Cost;
    public Text Water_Used;
    public Text Money;
    public Text RegionWater;
    public Text RegionClimat;
    public Text RegionSoilQuality;
    public Text RegionName;
    public Text ImpactOnsoilProductivity;
    public Text ImpactPollutionNapppes;
    public Text ImpactReductionBiodiversity;
    public Text Intensive;
    public Text Extensive;
    
    

    public GameObject _historChoicePanel;
    public Slider _slider;
    /// <summary>
    /// Static so AddChoice can update it without an instance; Awake sets it back to 0.
    /// </summary>
    private static int _money;
    /// <summary>
    /// Set only through SetHasEraseForest; when true, Acivate doubles the cost, yield, CO2 and
    /// water totals.
    /// </summary>
    private bool _haseraseForest = false;

    // Le cout permet d'avoir la sommme de ce que le joueur a payé.


    public int total_cost;
    public int total_Rendement;
    public int co2;
    public int waterUsed;
    public int _impactOnsoilProductivity;
    public int _impactPollutionNapppes;
    public int _impactReductionBiodiversity;
    public int _intensive;
    public int _extensive;
    public Font font;
    /// <summary>
    /// Only the four main totals and the shared money are reset here; the impact, intensive and
    /// extensive sums keep their current values.
    /// </summary>
    void Awake()
    {
        total_cost = 0;
        total_Rendement = 0;
        co2 = 0;
        waterUsed = 0;
        _money = 0;
    }
    private void Update()
    {
        // on actualise l'argent du joueur 
        Money.text = "x" + _money;
    }
    /// <summary>
    /// Reads StepManager._commodity and EnvironementManager._selectedRegion, so both must be set
    /// before it runs.
    /// </summary>
    public void Acivate()
    {
        List<string> namesSteps = GetStepName(); 
        for(int i = 0; i < optionsSelected.Count; ++i)
       {
            Option op = optionsSelected.ElementAt(i);
            total_cost += op._cost;
            total_Rendement += op._rendement;
            co2 += op._co2;
            waterUsed += op._waterUsed;
            _intensive += op._intensive;
            _extensive += op._extensive;
            
            _impactOnsoilProductivity += op._impactOnsoilProductivity;
            _impactPollutionNapppes += op._impactPollutionNapppes;
            _impactReductionBiodiversity += op._impactReductionBiodiversity;
            // If namesSteps has fewer entries than optionsSelected, ElementAt throws and that
            // history line is skipped, while the sums still count the option.
            try
            {
                AddTextToCanvas(namesSteps.ElementAt(i) + " : " + op._title, _historChoicePanel);

            }
            catch (System.Exception)
            {
            }
            
        }
        if(_haseraseForest)
        {
            // Adding each total to itself doubles it, so a cost of 40 becomes 80; the impact sums
            // stay as they are.
            total_cost += total_cost;
            total_Rendement += total_Rendement; 
            co2 += co2; 
            waterUsed += waterUsed;
        }

        Total_Cost.text = "Cout total : " + total_cost;
        Total_Rendement.text = "Rendement total : " + total_Rendement;
        CO2_Cost.text = "Emission de CO2 : " + co2 ;
        Water_Used.text = "Eau utilisé : " + waterUsed;

        _bilanPanel.SetActive(true);

        RegionWater.text = "Eau en présence (m3) : " + EnvironementManager._selectedRegion._waterQuantity + "/5";
        RegionSoilQuality.text = "Qualité du sol : " + EnvironementManager._selectedRegion._soilQuality + "/5";
        RegionName.text = "Region du monde : " +
            EnvironementManager._selectedRegion._realName;
        ImpactOnsoilProductivity.text = "Impact sur la santé du sol et sa productivité : " + _impactOnsoilProductivity; 
        ImpactPollutionNapppes.text = "Risque de pollution des nappes phréatiques  : " + _impactPollutionNapppes;
        ImpactReductionBiodiversity.text  = "Réduction de la biodiversité : " + _impactReductionBiodiversity; 




        // Any commodity name other than "wheat" gets the rice texts.
        if (StepManager._commodity._commodityName.Equals("wheat"))
        {
            // Only qualities 1 to 3 set a text; any other value leaves RegionClimat unchanged.
            switch (EnvironementManager._selectedRegion._wheatClimateQuality)
            {
                case 1:
                    RegionClimat.text = "Le climat est défavorable à la production du blé dans cette région";
                    break;
                case 2:
                    RegionClimat.text = "Le climat est acceptable à la production du blé dans cette région";
                    break;
                case 3:
                    RegionClimat.text = "Le climat est favorable à la production du blé dans cette région";
                    break;
            }
        }
        else
        {
            switch (EnvironementManager._selectedRegion._riceClimateQuality)
            {
                case 1:
                    RegionClimat.text = "Le climat est défavorable à la production du riz dans cette région";
                    break;
                case 2:
                    RegionClimat.text = "Le climat est acceptable à la production du riz dans cette région";
                    break;
                case 3:
                    RegionClimat.text = "Le climat est favorable à la production du riz dans cette région";
                    break;
            }
        }
        Debug.Log(_extensive);
        Debug.Log(_intensive);
        // The gauge starts at the midpoint. Each extensive point adds 0.1 and each intensive point
        // subtracts 0.1. For example, 3 extensive and 1 intensive give 0.7. The Slider clamps the
        // net result to its range.
        float gauge = 0.5f;
        if (_extensive > 0)
        {
            float extensive = _extensive / 10f ;
            gauge += extensive;
            Debug.Log(extensive);

        }
        if (_intensive > 0)
        {
            float intensive = _intensive / 10f;
            gauge -= intensive;
            Debug.Log(intensive);
        }
        _slider.value = gauge;

        Intensive.text = "Culture intensive  ";
        Extensive.text = "Culture extesive ";

        // Movers such as Rotate and Vehicule check this flag and stop while it is set.
        EnvironementManager._isOnPaused = true;
    }
    /// <summary>
    /// Passing false to SetParent keeps the new object's local position relative to the panel
    /// rather than its world position.
    /// </summary>
    public Text AddTextToCanvas(string textString, GameObject panel)
    {
        // Déclarations des objets 
        GameObject go = new GameObject("myTextGO");
        go.transform.SetParent(panel.transform, false);
        Text text = go.AddComponent<Text>();
        text.text = textString;
        SetBlackText(text);
        return text;
    }

    /// <summary>
    /// Called once per picked option; _money rises right away, so the counter drawn by Update
    /// follows it.
    /// </summary>
    public static void AddChoice(Option c)
    {
        optionsSelected.Add(c); 
        _money += c._cost; 
    }
    /// <summary>
    /// The font comes from the inspector field, the material from the built-in Arial font, and the
    /// box is fixed at 1200 by 150 with size 70.
    /// </summary>
    private void SetBlackText(Text text)
    {
        text.color = Color.black;
        Font ArialFont = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
        text.font = font;
        text.material = ArialFont.material;
        text.rectTransform.sizeDelta = new Vector2(1200, 150);
        text.fontSize = 70; 
    }
    public void SetHasEraseForest(bool b)
    {
        _haseraseForest = b; 
    }
    /// <summary>
    /// Keeps only steps whose choice has at least one option, in the commodity's step order, so
    /// entry i labels entry i of optionsSelected.
    /// </summary>
    public List<string> GetStepName()
    {
        List<string> steps = new List<string>();
        foreach(Step step in StepManager._commodity._steps)
        {
            if(step.HasOption())
            {
                steps.Add(step.choice._title);
            }
        }
        return steps;
    }
}
