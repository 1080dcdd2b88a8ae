/*
 * Tests the region carousel and the seed choice. Each test starts from the fresh scene and statics
 * that SceneTest sets up. The carousel test fills a RegionManager with three regions, then steps
 * back and forth through them and picks one. It then checks the texts and sprites shown, the
 * static region that is recorded and the scene that loads. The seed tests check the recorded seed,
 * the build index that opens and the swap between the rice and wheat panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void RegionCarouselShowsWrapsAndRecordsTheChoice()
    {
        RegionManager manager = Make<RegionManager>();
        manager._regions = new[] { Area(1), Area(2), Area(3) };
        (manager._title, manager._resume) = (Make<Text>(), Make<Text>());
        (manager._img, manager._diagramImg, manager._zoomImage) = (Make<Image>(), Make<Image>(), Make<Image>());
        // One frame has to pass before the first region's texts and sprites are expected on
        // screen.
        Run(1);
        Assert.Equal(("Region 1", "About 1"), (manager._title.text, manager._resume.text));
        Assert.Same(manager._regions[0]._regionIcon, manager._img.sprite);
        Assert.Same(manager._regions[0]._regionDiagram, manager._diagramImg.sprite);
        Assert.Same(manager._regions[0]._regionDiagram, manager._zoomImage.sprite);

        // Going back from the first region wraps to the last, Region 3; two steps forward then go
        // 3 → 1 → 2.
        manager.PreviousRegion();
        Assert.Equal("Region 3", manager._title.text);
        manager.NextRegion();
        manager.NextRegion();
        Assert.Equal("Region 2", manager._title.text);

        // DisplayHide toggles the zoom image, so the first call hides it and the second shows it
        // again.
        manager.DisplayHide();
        Assert.False(manager._zoomImage.gameObject.activeSelf);
        manager.DisplayHide();
        Assert.True(manager._zoomImage.gameObject.activeSelf);

        // The carousel is on Region 2, so the choice should record the region at index 1.
        Region chosen = manager._regions[1];
        manager.ChoiceSelected();
        Assert.Same(chosen, EnvironementManager._selectedRegion);
        Assert.Equal("Comodity", SceneManager.GetActiveScene().name);
    }

    // Region ids 1 to 3 pick the farm scene; other ids fall back to the image index, and an
    // unknown index loads nothing.
    [Theory]
    [InlineData(2, 0, 4)]
    [InlineData(9, 2, 5)]
    [InlineData(9, 7, -1)]
    public void SeedChoiceOpensTheRegionsFarm(int id, int imgIndex, int scene)
    {
        // In the last row, image index 7 maps to nothing, so the test scene loaded by the
        // constructor stays active and reports build index -1.
        EnvironementManager._selectedRegion = new Region { _id = id, _imgIndex = imgIndex };
        SelectSeed seed = Make<SelectSeed>();
        seed.sceneManager = Make<SceneLoader>();
        seed.setSeed(1);
        Assert.Equal(1, EnvironementManager._seedChoice);
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void RiceChoiceSwapsThePanels()
    {
        // The rice panel starts hidden, so the asserts prove that DisplayRiceChoice shows it and
        // hides the wheat one.
        SelectSeed seed = Make<SelectSeed>();
        (seed.gm, seed.gm2) = (new GameObject("Rice"), new GameObject("Wheat"));
        seed.gm.SetActive(false);
        seed.DisplayRiceChoice();
        Assert.True(seed.gm.activeSelf);
        Assert.False(seed.gm2.activeSelf);
    }

    /// <summary>
    /// Each region's name and description carry its id, so the carousel's position can be read from
    /// the title text.
    /// </summary>
    private static Region Area(int id) => new Region
    {
        _id = id, _name = "Region " + id, _description = "About " + id, _regionIcon = new Sprite(), _regionDiagram = new Sprite(),
    };
}
