/*
 * Plays the farm's decorative and interface behaviours frame by frame and checks where they move,
 * what they show, and how the pause flag stops them. Each test builds its objects with the base
 * class's Make, advances time with its Run, and then asserts on positions, sizes, sprites and
 * alphas. Vector asserts go through Vector3.Equals, which treats positions within a
 * hundred-thousandth as equal. EnvironementManager._isOnPaused and Time.time are static, so their
 * values outlive each test.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class FarmTests : SceneTest
{
    [Fact]
    public void AVehicleDrivesToItsWaypointThenStartsAgainFromWhereItBegan()
    {
        // The vehicle is built on an Image so its sprite can be checked against its list at the
        // end.
        Vehicule car = Make<Image>("Car").gameObject.AddComponent<Vehicule>();
        car.sprites = new List<Sprite> { new Sprite(), new Sprite() };
        // At the depth of a canvas drawn in front of the camera.
        car.transform.position = new Vector3(0, 0, 5);
        car.waypoint = new GameObject("Waypoint");
        car.waypoint.transform.position = new Vector3(3, 0, 5);
        car._speed = 2;
        bool arrived = false;
        // The loop stops once the car has reached the waypoint and come back to x 0, or after 60
        // frames.
        for (int i = 0; i < 60 && !(arrived && car.transform.position.x == 0); i++)
        {
            Run(1);
            // The car must never pass the waypoint at x 3 or go behind its start at x 0.
            Assert.InRange(car.transform.position.x, 0, 3);
            arrived |= car.transform.position == car.waypoint.transform.position;
        }
        Assert.True(arrived);
        Assert.Equal(new Vector3(0, 0, 5), car.transform.position);
        Assert.Contains(car.GetComponent<Image>().sprite, car.sprites);
    }

    [Fact]
    public void PalletsSlideToTheirWaypointsExceptWhilePaused()
    {
        OpenPalet palet = Make<OpenPalet>();
        (palet._palet1, palet._palet2) = (Make<Image>(), Make<Image>());
        (palet.waypoint1, palet.waypoint2) = (new GameObject("Left"), new GameObject("Right"));
        palet.waypoint1.transform.position = new Vector3(1, 0, 0);
        palet.waypoint2.transform.position = new Vector3(0, -2, 0);
        Run(1, 0.1f);
        // After one tenth-second frame, the first pallet is halfway to its waypoint at (1, 0, 0).
        Assert.Equal(new Vector3(0.5f, 0, 0), palet._palet1.transform.position);
        EnvironementManager._isOnPaused = true;
        Run(1, 0.1f);
        // After the paused frame, the second pallet is a quarter of the way to (0, -2, 0).
        Assert.Equal(new Vector3(0, -0.5f, 0), palet._palet2.transform.position);
        EnvironementManager._isOnPaused = false;
        Run(5, 0.1f);
        // Five frames after unpausing, both pallets must sit exactly on their waypoints and not
        // past them.
        Assert.Equal(palet.waypoint1.transform.position, palet._palet1.transform.position);
        Assert.Equal(palet.waypoint2.transform.position, palet._palet2.transform.position);
    }

    [Fact]
    public void AWheelTurnsAroundItsPivotExceptWhilePaused()
    {
        Rotate wheel = Make<Rotate>();
        wheel.gg = new GameObject("Pivot");
        wheel.gg.transform.position = new Vector3(1, 1, 0);
        wheel.transform.position = new Vector3(2, 1, 0);
        Run(1);
        // The wheel starts one unit right of the pivot at (1, 1). One frame should turn it 35
        // degrees counterclockwise about the pivot, to (1 + cos 35°, 1 + sin 35°).
        Vector3 turned = new Vector3(1 + System.MathF.Cos(35 * System.MathF.PI / 180), 1 + System.MathF.Sin(35 * System.MathF.PI / 180), 0);
        Assert.Equal(turned, wheel.transform.position);
        EnvironementManager._isOnPaused = true;
        Run(1);
        Assert.Equal(turned, wheel.transform.position);
    }

    [Fact]
    public void SmokeGrowsAndFadesToItsMaximumThenShrinksBack()
    {
        Smoke_Effect_coffee smoke = Make<Smoke_Effect_coffee>();
        smoke._smoke = Make<Image>();
        smoke._smoke.rectTransform.sizeDelta = new Vector2(10, 10);
        // Alpha 70 becomes 70/255 as a Color, and the conversion back rounds it to 70 again.
        smoke._smoke.color = new Color32(255, 255, 255, 70);
        (smoke._groth, smoke._maxWidth, smoke._maxHeigt) = (2, 14, 14);
        List<float> widths = new List<float>();
        List<byte> alphas = new List<byte>();
        for (int i = 0; i < 8; i++)
        {
            Run(1);
            widths.Add(smoke._smoke.rectTransform.sizeDelta.x);
            // Reading through Color32 clamps the value to 0 to 1 and rounds it, so an alpha below
            // zero reads as 0.
            alphas.Add(((Color32)smoke._smoke.color).a);
        }
        // The width grows by 2 from 10, past the maximum of 14 to 16, then shrinks by 2 down to 8
        // before growing to 10 again.
        Assert.Equal(new float[] { 12, 14, 16, 14, 12, 10, 8, 10 }, widths);
        // Growing takes 20 of 255 off the alpha down to 0; shrinking keeps it.
        Assert.Equal(new byte[] { 50, 30, 10, 10, 10, 10, 10, 0 }, alphas);
    }

    [Fact]
    public void TheLabourLineLaysItsPointsOnAMovingSine()
    {
        // DrawLine's Awake copies 4 into the static numberOfPositions on the first frame.
        Make<DrawLine>()._numberOfPositions = 4;
        LineRenderer line = Make<Set_LobourPoint>().gameObject.AddComponent<LineRenderer>();
        Run(1);
        Assert.Equal(4, line.positionCount);
        // Time.time keeps adding up across runs and tests, so the expected y is taken from it. The
        // x values, 1 at point 2 and 1.5 at point 3, are half the index.
        Assert.Equal(new Vector3(1, Mathf.Sin(2 + Time.time), 0), line.GetPosition(2));
        Run(1);
        Assert.Equal(new Vector3(1.5f, Mathf.Sin(3 + Time.time), 0), line.GetPosition(3));
    }

    [Fact]
    public void PanelsMoveUpAndBackAndTheThermometerFollowsTheDay()
    {
        EnvironementManager clock = Make<EnvironementManager>();
        (clock._minTemp, clock._maxTemp) = (20, 20);
        ToolBox box = Make<ToolBox>();
        box._upPosition = 3;
        box.transform.position = new Vector3(1, 2, 0);
        Thermometer thermometer = Make<Thermometer>();
        thermometer.Temp = Make<Image>();
        thermometer.Temp.rectTransform.sizeDelta = new Vector2(4, 2);
        thermometer.Temp.transform.position = new Vector3(0, 1, 0);
        Run(2);
        // The bar grows from 2 to 2.5 high and its centre rises by half of that, from 1 to 1.25,
        // so its bottom edge stays at y 0.
        Assert.Equal(new Vector2(4, 2.5f), thermometer.Temp.rectTransform.sizeDelta);
        Assert.Equal(new Vector3(0, 1.25f, 0), thermometer.Temp.transform.position);

        box.DisplayHide();
        thermometer.DisplayHide();
        // The first call raises the box by _upPosition, from y 2 to 5; the thermometer, set at the
        // origin, goes to y 5.
        Assert.Equal(new Vector3(1, 5, 0), box.transform.position);
        Assert.Equal(new Vector3(0, 5, 0), thermometer.transform.position);
        box.DisplayHide();
        thermometer.DisplayHide();
        // A second call brings both back to where they started.
        Assert.Equal(new Vector3(1, 2, 0), box.transform.position);
        Assert.Equal(new Vector3(0, 0, 0), thermometer.transform.position);
    }

    [Fact]
    public void DraggingFollowsTheMouseThenSnapsToItsPlace()
    {
        Camera camera = Make<Camera>();
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        DragandDrop axe = Make<Image>("Axe").gameObject.AddComponent<DragandDrop>();
        CanvasGroup group = axe.gameObject.AddComponent<CanvasGroup>();
        axe._highlight = Make<Image>("Highlight");
        axe._highlight.gameObject.SetActive(false);
        axe._itemPlace = new GameObject("Place");
        axe._itemPlace.transform.position = new Vector3(7, -3, 0);
        // One frame runs first, so the starting rotation is recorded after the axe's setup.
        Run(1);
        Quaternion start = axe.transform.rotation;

        axe.OnBeginDrag(new PointerEventData());
        Assert.Equal("Axe", DragMananger._dragObject);
        Assert.True(axe._highlight.gameObject.activeSelf);
        Assert.False(group.blocksRaycasts);
        Assert.NotEqual(start, axe.transform.rotation);
        // 108 and 216 pixels from the centre of a 1080-pixel-high view that is 10 units high.
        Input.mousePosition = new Vector3(960 + 108, 540 + 216, 10);
        axe.OnDrag(new PointerEventData());
        // The camera's unit is 2 × 5 / 1080 per pixel, so 108 and 216 pixels give x 1 and y 2. z
        // is −10 + 10 = 0.
        Assert.Equal(new Vector3(1, 2, 0), axe.transform.position);

        axe.OnEndDrag(new PointerEventData());
        // One frame after the drop lets the axe reach its place.
        Run(1);
        Assert.Equal(axe._itemPlace.transform.position, axe.transform.position);
        Assert.Equal("", DragMananger._dragObject);
        Assert.False(axe._highlight.gameObject.activeSelf);
        Assert.True(group.blocksRaycasts);
        // Quaternion has no Equals of its own, so its fields are compared exactly.
        Assert.Equal(start, axe.transform.rotation);
    }

    [Fact]
    public void AClickDestroysTheObject()
    {
        Destroy target = Make<Destroy>();
        target.OnPointerClick(new PointerEventData());
        // == treats a destroyed object as null, so this passes once the object is destroyed.
        Assert.True(target.gameObject == null);
    }

    [Fact]
    public void ThePlayIconShowsPlayWhilePausedAndPauseWhileRunning()
    {
        PlayButton icon = Make<Image>().gameObject.AddComponent<PlayButton>();
        (icon._play, icon._pause) = (new Sprite(), new Sprite());
        EnvironementManager._isOnPaused = true;
        Run(1);
        // Assert.Same checks for the very same sprite object, not merely an equal one.
        Assert.Same(icon._play, icon.GetComponent<Image>().sprite);
        EnvironementManager._isOnPaused = false;
        Run(1);
        Assert.Same(icon._pause, icon.GetComponent<Image>().sprite);
    }
}
