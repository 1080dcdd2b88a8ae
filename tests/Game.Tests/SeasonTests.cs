/*
 * Drives the farm season one frame at a time on the Farm scene, at half a second a frame. The
 * tests press the quest mark and option buttons as a player would, then read the crops, panels,
 * day count and Bilan texts. The shared Plan mixes steps without options, one with two options and
 * one with a single option. Other tests build their own stage lists, or feed Bilan directly, to
 * check the button layout, jumping, the climate sentence, forest erasure and manual labour.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SeasonTests : SceneTest
{
    // Stage 0 on day 1, stage 1 with two options the next day, stage 2 a day after that choice,
    // stage 3 with one option two days later, stage 4 a day after that choice.
    private static readonly (int, int)[] Plan = { (1, 0), (1, 2), (1, 0), (2, 1), (1, 0) };

    /// <summary>
    /// A crop image counts as shown only when its own object is active.
    /// </summary>
    private static bool Shown(Image crop) => crop.gameObject.activeSelf;

    [Fact]
    public void DaysShowEachStepUntilAQuestStopsThem()
    {
        // Seed choice 1 should select the rice commodity at index 1 and hide the wheat one.
        EnvironementManager._seedChoice = 1;
        Farm farm = new Farm(Plan);
        Step[] rice = farm.Stages(1);
        // After one half-second frame the day is still 0, so no stage is shown yet.
        Run(1);
        Assert.False(farm.steps.commodities[0].gameObject.activeSelf);
        Assert.True(farm.steps.commodities[1].gameObject.activeSelf);
        Assert.False(Shown(rice[0]._crops[0]));

        // The second frame completes day 1, when stage 0 is due; manual labour is off, so only the
        // normal crops show.
        Run(1);
        Assert.Equal(1, EnvironementManager._currentDay);
        Assert.True(rice[0]._crops.All(Shown) && rice[0]._plantFocus.activeSelf);
        Assert.False(Shown(rice[0]._autoLabourCrops[0]));
        Assert.False(farm.steps._questMark.gameObject.activeSelf);

        // Day 2 reaches stage 1, which has options, so its quest mark appears.
        Run(2);
        Assert.True(farm.steps._questMark.gameObject.activeSelf);
        // The clock keeps counting to day 7 over 14 frames, but stage 0 stays on screen while the
        // quest is unanswered.
        Run(10);
        Assert.Equal(7, EnvironementManager._currentDay);
        Assert.True(Shown(rice[0]._crops[0]));
        Assert.False(Shown(rice[1]._crops[0]) || Shown(rice[2]._crops[0]));
    }

    [Fact]
    public void ChoosingAnOptionRecordsItAndLetsTheDaysRunAgain()
    {
        Farm farm = new Farm(Plan);
        Step[] wheat = farm.Stages(0);
        // Four frames reach day 2, where stage 1's quest is waiting.
        Run(4);
        farm.mark.onClick.Invoke();
        Assert.True(farm.steps._panelChoice.activeSelf && EnvironementManager._isOnPaused);
        Assert.Equal(("Stage 1", "About stage 1"), (farm.steps._stageChoiceTitle.text, farm.steps._stageChoiceResume.text));
        Assert.Equal("1100", Layout(farm));
        Assert.Equal(new[] { "Option 1.0", "Option 1.1" }, farm.buttons.Take(2).Select(b => b.t.text));
        Assert.Same(farm.buttons[1].getChoice()._sprite, farm.buttons[1].img.sprite);
        Assert.True(Shown(wheat[1]._crops[0]) && !Shown(wheat[0]._crops[0]));
        // The open panel pauses the clock, so four more frames leave the day at 2.
        Run(4);
        Assert.Equal(2, EnvironementManager._currentDay);

        // The second button holds Opt(1, 1), whose cost is 10 × 2 + 1 = 21, hence the "x21" money
        // text.
        farm.buttons[1]._button.onClick.Invoke();
        Run(1);
        Assert.Equal(new[] { farm.buttons[1].getChoice() }, Bilan.optionsSelected);
        Assert.Equal("x21", farm.bilan.Money.text);
        Assert.False(farm.steps._panelChoice.activeSelf || farm.steps._questMark.gameObject.activeSelf || EnvironementManager._isOnPaused);
        // The four unpaused frames since the choice add two days, reaching day 4, when stage 2 is
        // due one day after the choice.
        Run(3);
        Assert.Equal(4, EnvironementManager._currentDay);
        Assert.True(Shown(wheat[2]._crops[0]) && !Shown(wheat[1]._crops[0]));
    }

    // One option goes on the third button; otherwise the options fill the buttons in order.
    [Theory]
    [InlineData(1, "0010", 2)]
    [InlineData(3, "1110", 2)]
    [InlineData(4, "1111", 3)]
    public void TheChoicePanelShowsAButtonForEachOption(int options, string layout, int last)
    {
        Farm farm = new Farm((1, options));
        // Two frames reach day 1, when the only stage and its quest are due.
        Run(2);
        farm.mark.onClick.Invoke();
        Assert.Equal(layout, Layout(farm));
        // The last shown button holds the last option: index 2 for one or three options, and index
        // 3 for four.
        Assert.Equal("Option 0." + (options - 1), farm.buttons[last].t.text);
    }

    [Fact]
    public void JumpingBringsUpTheNextQuestAndCallsOffTheWeather()
    {
        Farm farm = new Farm(Plan);
        Run(1);
        // While paused, a jump leaves both the day and the weather unchanged.
        EnvironementManager._isOnPaused = true;
        farm.steps.JumpToNextChapter();
        Assert.Equal(0, EnvironementManager._currentDay);
        Assert.True(farm.weather.All(w => w.activeSelf));

        // Unpaused, the jump moves to stage 0's day 1, hides every weather object and shows the
        // stage's crops.
        EnvironementManager._isOnPaused = false;
        farm.steps.JumpToNextChapter();
        Assert.Equal(1, EnvironementManager._currentDay);
        Assert.DoesNotContain(farm.weather, w => w.activeSelf);
        Assert.True(Shown(farm.Stages(0)[0]._crops[0]));
        Run(1);
        Assert.True(farm.steps._questMark.gameObject.activeSelf);

        // With a quest waiting, a further jump does not move the day.
        int day = EnvironementManager._currentDay;
        farm.steps.JumpToNextChapter();
        Assert.Equal(day, EnvironementManager._currentDay);
    }

    [Fact]
    public void JumpingFromAFirstStepWithOptionsBringsUpItsQuest()
    {
        // The first step has options and is due on day 2, so the jump must land on day 2 and bring
        // up its quest.
        Farm farm = new Farm((2, 2), (1, 0));
        Run(1);
        farm.steps.JumpToNextChapter();
        Assert.Equal(2, EnvironementManager._currentDay);
        Run(1);
        Assert.True(farm.steps._questMark.gameObject.activeSelf);
    }

    [Fact]
    public void TheSeasonEndsOnTheSummaryOfTheChosenOptions()
    {
        Farm farm = new Farm(Plan);
        List<Option> picked = new List<Option>();
        // At most 100 frames are run. Whenever a quest shows, the test opens it and presses the
        // last shown button, which picks Option 1.1 and then Option 3.0 from Plan.
        for (int frame = 0; frame < 100 && !farm.bilan._bilanPanel.activeSelf; frame++)
        {
            Run(1);
            if (farm.steps._questMark.gameObject.activeSelf)
            {
                farm.mark.onClick.Invoke();
                Choice_Button_Script button = farm.buttons.Last(b => b.gameObject.activeSelf);
                picked.Add(button.getChoice());
                button._button.onClick.Invoke();
            }
        }
        Bilan bilan = farm.bilan;
        Assert.True(bilan._bilanPanel.activeSelf && EnvironementManager._isOnPaused);
        // The two picks cost 21 + 13 = 34.
        Assert.Equal("Cout total : " + picked.Sum(o => o._cost), bilan.Total_Cost.text);
        Assert.Equal("Rendement total : " + picked.Sum(o => o._rendement), bilan.Total_Rendement.text);
        Assert.Equal("Emission de CO2 : " + picked.Sum(o => o._co2), bilan.CO2_Cost.text);
        Assert.Equal("Eau utilisé : " + picked.Sum(o => o._waterUsed), bilan.Water_Used.text);
        Assert.Equal(new[] { "Stage 1 : Option 1.1", "Stage 3 : Option 3.0" }, History(bilan));
        Assert.Equal("Eau en présence (m3) : 3/5", bilan.RegionWater.text);
        Assert.Equal("Qualité du sol : 4/5", bilan.RegionSoilQuality.text);
        Assert.Equal("Region du monde : Beauce", bilan.RegionName.text);
        Assert.Equal("Le climat est favorable à la production du blé dans cette région", bilan.RegionClimat.text);
        Assert.Equal("Impact sur la santé du sol et sa productivité : " + picked.Sum(o => o._impactOnsoilProductivity), bilan.ImpactOnsoilProductivity.text);
        Assert.Equal("Risque de pollution des nappes phréatiques  : " + picked.Sum(o => o._impactPollutionNapppes), bilan.ImpactPollutionNapppes.text);
        Assert.Equal("Réduction de la biodiversité : " + picked.Sum(o => o._impactReductionBiodiversity), bilan.ImpactReductionBiodiversity.text);
        // The picks give 1 + 2 = 3 extensive points and 1 + 0 = 1 intensive point, so the gauge is
        // 0.5 + 0.3 - 0.1 = 0.7.
        Assert.Equal(0.5f + 0.1f * picked.Sum(o => o._extensive) - 0.1f * picked.Sum(o => o._intensive), bilan._slider.value, 4);
    }

    // Any crop other than wheat is rated by its rice climate.
    [Theory]
    [InlineData("wheat", 1, 3, "Le climat est défavorable à la production du blé dans cette région")]
    [InlineData("rice", 1, 3, "Le climat est favorable à la production du riz dans cette région")]
    [InlineData("maize", 3, 2, "Le climat est acceptable à la production du riz dans cette région")]
    public void TheClimateSentenceFollowsTheCropsRating(string crop, int wheat, int rice, string sentence)
    {
        Farm farm = new Farm((1, 1));
        Run(1);
        // The commodity name is changed after the first frame has set StepManager._commodity, so
        // Acivate rates the overridden crop.
        StepManager._commodity._commodityName = crop;
        (EnvironementManager._selectedRegion._wheatClimateQuality, EnvironementManager._selectedRegion._riceClimateQuality) = (wheat, rice);
        farm.bilan.Acivate();
        Assert.Equal(sentence, farm.bilan.RegionClimat.text);
    }

    [Theory]
    [InlineData(true, 2)]
    [InlineData(false, 1)]
    public void ErasingTheForestDoublesOnlyTheTotalsAndTheGaugeWeighsTheNetPoints(bool erased, int times)
    {
        Farm farm = new Farm((1, 1));
        Run(1);
        // Six extensive points, then six intensive ones.
        Option[] options = { Farm.Opt(0, 0), Farm.Opt(0, 0), Farm.Opt(0, 0), Farm.Opt(0, 2), Farm.Opt(0, 2), Farm.Opt(0, 2) };
        foreach (Option option in options)
        {
            // Options are recorded directly through AddChoice, bypassing the buttons.
            Bilan.AddChoice(option);
        }
        farm.bilan.SetHasEraseForest(erased);
        farm.bilan.Acivate();
        Assert.Equal("Cout total : " + times * options.Sum(o => o._cost), farm.bilan.Total_Cost.text);
        Assert.Equal("Rendement total : " + times * options.Sum(o => o._rendement), farm.bilan.Total_Rendement.text);
        Assert.Equal("Emission de CO2 : " + times * options.Sum(o => o._co2), farm.bilan.CO2_Cost.text);
        Assert.Equal("Eau utilisé : " + times * options.Sum(o => o._waterUsed), farm.bilan.Water_Used.text);
        Assert.Equal("Réduction de la biodiversité : " + options.Sum(o => o._impactReductionBiodiversity), farm.bilan.ImpactReductionBiodiversity.text);
        // Three Opt(0, 0) give 2 × 3 = 6 extensive points and three Opt(0, 2) give 6 intensive
        // points, so the gauge stays at 0.5 whether or not the forest was erased.
        Assert.Equal(0.5f, farm.bilan._slider.value, 4);
        // One step has options, so only the first option gets a history row.
        Assert.Equal(new[] { "Stage 0 : Option 0.0" }, History(farm.bilan));
    }

    [Fact]
    public void ManualLabourShowsTheAutoLabourCrops()
    {
        Farm farm = new Farm(Plan);
        // Two frames reach day 1, which makes stage 0 the current step.
        Run(2);
        // With manual labour set, the current step is expected to show only its auto-labour crops
        // and hide its normal ones.
        farm.steps.SetBool(true);
        farm.steps.ShowOnlyCurrentIndexAfterActivity();
        Step stage = farm.Stages(0)[0];
        Assert.True(Shown(stage._autoLabourCrops[0]));
        Assert.DoesNotContain(stage._crops, Shown);
    }

    /// <summary>
    /// Writes "1" for each active button and "0" for each hidden one, in button order.
    /// </summary>
    private static string Layout(Farm farm) => string.Concat(farm.buttons.Select(b => b.gameObject.activeSelf ? "1" : "0"));

    /// <summary>
    /// Reads the text of each history row in child order, one row per recorded choice.
    /// </summary>
    private static IEnumerable<string> History(Bilan bilan) =>
        bilan._historChoicePanel.transform.Cast<Transform>().Select(row => row.GetComponent<Text>().text).ToList();
}
