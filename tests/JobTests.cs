/*
 * Plays each job on the showcase scene end to end: ShowcaseScene.Build makes a fresh scene, Do
 * feeds text commands such as "wait", "drag", "click" or "send" through Program.Run, and the
 * asserts then read transforms, animator states, sprites and UI colours back from objects looked
 * up by name. Mouse drives Input and Player.Step directly for tests that need frame-by-frame
 * pointer control. Most tests start from Started, so their timings count from the end of the
 * six-second intro. Because the scene and input live in shared static state, every test rebuilds
 * the scene first and the assembly attribute keeps tests from running side by side.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job played on the showcase scene through the start's commands, as a user gives them.</summary>
public class JobTests
{
    /// <summary>
    /// Where the carriage rests after the intro and after overviewButton.
    /// </summary>
    static readonly Vector3 pivot = new Vector3(0, 1.3f, -8.7f);
    /// <summary>
    /// Where orbitButton and snapButton put the carriage.
    /// </summary>
    static readonly Vector3 orbitPoint = new Vector3(2, 1.3f, -7);

    /// <summary>Runs the start's commands and fails on any it cannot carry out.</summary>
    static string Do(params string[] commands)
    {
        // string.Concat walks the Select in order, so every command runs before the check. A
        // failure anywhere in the joined output fails the whole call.
        var output = string.Concat(commands.Select(Program.Run));
        Assert.DoesNotContain("cannot ", output);
        return output;
    }

    /// <summary>The scene after its intro.</summary>
    static void Started()
    {
        // Build comes first because each test must start from a new scene, not the last test's
        // leftovers.
        ShowcaseScene.Build();
        // The intro ends by six seconds: the carriage reaches pivot about 6.6 s after Build, and
        // hotspot1 turns on by 5.6 s.
        Do("wait 6");
    }

    static GameObject Find(string name)
    {
        return ShowcaseScene.Find(name);
    }

    static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    static Animator Animator(string name)
    {
        return Get<Animator>(name);
    }

    static IEnumerable<string> States(params string[] names)
    {
        // Select is lazy, so each Animator's state is read when the assert enumerates it, not when
        // States is called.
        return names.Select(name => Animator(name).state);
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Compares the length of the difference, so a 1e-3 tolerance covers all three axes
        // together.
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
    }

    static Vector3 Forward(string name)
    {
        // Rotating (0, 0, 1) by the object's rotation gives the direction its local z axis faces
        // in world space.
        return Find(name).transform.rotation * new Vector3(0, 0, 1);
    }

    static void Mouse(Vector3 position, bool down)
    {
        // Sets the pointer and button state, then runs one Player.Step of 1/60 s so scripts see
        // that input for exactly one step.
        Input.SetMouse(position, down);
        Player.Step(1 / 60f);
    }

    static List<string> Events(scr_button button)
    {
        // The handlers append to this list as events fire, so callers can assert on it after
        // further input.
        var events = new List<string>();
        button.ButtonDownEvent += (b, t) => events.Add("down");
        button.ButtonUpEvent += (b, t) => events.Add("up");
        button.ButtonPressedEvent += (b, t) => events.Add("pressed");
        return events;
    }

    [Fact]
    public void IntroFliesTheCarriageInThenActivatesItsItems()
    {
        ShowcaseScene.Build();
        var carriage = Find("carriage").transform;
        // The carriage's angles one second in serve as a baseline: the drag during the intro must
        // leave them unchanged.
        Do("wait 1");
        var rotation = carriage.eulerAngles;
        Do("drag 300 300", "wait 1");
        // Two seconds after Build the carriage is still on its way, at (0, 4, -20).
        Near(new Vector3(0, 4, -20), carriage.position);
        Near(rotation, carriage.eulerAngles);
        Assert.False(Find("hotspot1").activeSelf);

        Do("wait 3.6");
        Assert.True(Find("hotspot1").activeSelf);
        // Once hotspot1 is on, hotspot2 still has zero scale; a second later it has grown to 0.5.
        Near(Vector3.zero, Find("hotspot2").transform.localScale);
        Do("wait 1");
        Near(pivot, carriage.position);
        // Unity reports angles from 0 to 360, so a tilt of -20 about z reads as 340.
        Near(new Vector3(0, 0, 340), carriage.eulerAngles);
        Near(new Vector3(0.5f, 0.5f, 0.5f), Find("hotspot2").transform.localScale);
        Do("drag 300 0");
        // A horizontal drag after the intro turns the carriage about y, which proves gestures now
        // take effect.
        Assert.InRange(carriage.eulerAngles.y, 0.5f, 5);
    }

    [Fact]
    public void DragTurnsTheCarriage_ScrollPinchAndDoubleTapZoom()
    {
        Started();
        var carriage = Find("carriage").transform;
        var camera = Find("mainCamera").transform;
        Do("drag 200 0", "wait 1");
        Assert.InRange(carriage.eulerAngles.y, 1, 5);
        Do("drag 0 100", "wait 1");
        // A vertical drag turns the carriage about z, lifting it from the resting 340 into the
        // range 341 to 350.
        Assert.InRange(carriage.eulerAngles.z, 341, 350);
        Do("scroll 1", "wait 2");
        Assert.InRange(camera.localPosition.x, -8.5f, -7.5f);
        Do("scroll 10", "wait 2");
        // A large scroll stops at maxZoom, -4.24 in the overview.
        Assert.Equal(-4.24f, camera.localPosition.x, 3);
        Do("pinch 100", "wait 2");
        Assert.InRange(camera.localPosition.x, -6.5f, -5.5f);
        Do("doubletap");
        // From a zoomed-in position, a double tap jumps out to minZoom, -15.
        Assert.Equal(-15, camera.localPosition.x, 3);
    }

    [Fact]
    public void OrbitCamera_HoldsTheHeightBetweenMinus40AndTheCap()
    {
        Started();
        var carriage = Find("carriage").transform;
        // Drags far past both limits: up stops at the height cap of 10, down stops at -40, which
        // reads as 320.
        Do("drag 0 5000", "wait 2");
        Assert.Equal(10, carriage.eulerAngles.z, 2);
        Do("drag 0 -20000", "wait 2");
        Assert.Equal(320, carriage.eulerAngles.z, 2);
    }

    [Fact]
    public void OrbitCamera_DoubleTapJumpsOutNearerThanItsThresholdAndInBeyondIt()
    {
        Started();
        var camera = Find("mainCamera").transform;
        // The double-tap threshold lies between -8.3 and -8.45. Nearer than it the camera jumps
        // out to -15; past it the camera jumps in to -4.24.
        camera.localPosition = new Vector3(-8.3f, 0, 0);
        Do("doubletap");
        Assert.Equal(-15, camera.localPosition.x, 3);
        camera.localPosition = new Vector3(-8.45f, 0, 0);
        Do("doubletap");
        Assert.Equal(-4.24f, camera.localPosition.x, 3);
    }

    [Fact]
    public void OrbitCamera_TurnsTheCarriageByItselfAfter120sWithoutGestures()
    {
        Started();
        var carriage = Find("carriage").transform;
        // After Started's six seconds, another 115 seconds still leaves the carriage at rest. Ten
        // more push it past the idle limit, and it turns about y on its own.
        Do("wait 115");
        Near(new Vector3(0, 0, 340), carriage.eulerAngles);
        Do("wait 10");
        Assert.InRange(carriage.eulerAngles.y, 4, 7);
    }

    [Fact]
    public void ButtonPressesOnReleaseOverItsCollider()
    {
        Started();
        var button = Get<scr_button>("snapButton");
        var events = Events(button);
        // Screen coordinates of the button's centre, so the pointer lands on its collider.
        var at = Camera.main.WorldToScreenPoint(button.transform.position);
        Mouse(at, true);
        Do("wait 0.1");
        // The button scales to 1.05 while held and is back at 1 within 0.1 s of release.
        Assert.Equal(1.05f, button.transform.localScale.x, 3);
        Mouse(at, false);
        // The release over the collider raises pressed and no separate up event.
        Assert.Equal(new[] { "down", "pressed" }, events);
        Do("wait 0.1");
        Assert.Equal(1, button.transform.localScale.x, 3);

        button.SetDisabled(true);
        // Disabling deactivates the GameObject. Re-enabling grows the icon in x and y from zero
        // while z stays 1, and it reaches full size by 0.7 s.
        Assert.False(button.gameObject.activeSelf);
        button.SetDisabled(false);
        var icon = Find("snapButtonIcon").transform;
        Do("wait 0.2");
        Near(new Vector3(0, 0, 1), icon.localScale);
        Do("wait 0.5");
        Near(Vector3.one, icon.localScale);
    }

    [Fact]
    public void Button_DraggedOffReleasesWithoutAPress_AndPressesAgainWhenDraggedBack()
    {
        Started();
        var button = Get<scr_button>("snapButton");
        var events = Events(button);
        var at = Camera.main.WorldToScreenPoint(button.transform.position);
        // Fifty pixels away on both axes is assumed to be off the button's collider.
        var off = at + new Vector3(50, 50, 0);
        Mouse(at, true);
        // Two held steps on the button raise a single down, so down fires only on the first step.
        Mouse(at, true);
        Mouse(off, true);
        Mouse(off, false);
        // Leaving the collider while held raises up, and the release off it raises no pressed.
        Assert.Equal(new[] { "down", "up" }, events);
        Do("wait 0.5");
        Mouse(at, true);
        Mouse(at, true);
        Mouse(off, true);
        Mouse(at, true);
        Mouse(at, false);
        // Moving back over the collider while held raises down again, so the later release over it
        // presses.
        Assert.Equal(new[] { "down", "up", "down", "up", "down", "pressed" }, events);
    }

    [Fact]
    public void Button_TakesNoPressWhileAPopupIsOpenNorTheReleaseAfterIt()
    {
        Started();
        var carriage = Find("carriage").transform;
        // The info popup is open when the first snap click lands. Neither of the two snap clicks
        // moves the carriage; only the third reaches orbitPoint.
        Do("click infoButton", "wait 1", "click snapButton", "wait 1", "click snapButton", "wait 0.5");
        Near(pivot, carriage.position);
        Do("click snapButton");
        Near(orbitPoint, carriage.position);
    }

    [Fact]
    public void AnimationButtonPlaysUntilTheCancelButtonPutsAllBack()
    {
        Started();
        var shelf = Get<scr_button>("shelfButton");
        Do("click blancherButton", "wait 0.5");
        Assert.Equal(new[] { "blancherRun", "conveyorRun", "dumperRun", "bounce" }, States("blancher", "conveyor", "dumper", "bouncyFruit"));
        Assert.False(shelf.enabled);
        // While an animation plays, the shelf button is disabled and shrunk to zero, backButton is
        // hidden and the steam cloud is shown.
        Near(Vector3.zero, shelf.transform.localScale);
        Assert.False(Find("backButton").activeSelf);
        Assert.True(Find("steamCloud").activeSelf);
        var cancel = Find("cancelButton(Clone)").transform;
        // The cancel button is a clone placed under the UI camera.
        Assert.Equal(Find("uiCamera").transform, cancel.parent);
        // The expected x is -5 × 16/9 + 0.5 ≈ -8.39, at height 4.5 and depth 1.
        Near(new Vector3(-5 * 16 / 9f + 0.5f, 4.5f, 1), cancel.localPosition);

        Do("click cancelButton(Clone)", "wait 0.5");
        Assert.Null(Find("cancelButton(Clone)"));
        // Cancel returns each animator to its idle or rest state and reverses every change to the
        // shelf, back button, steam cloud and hint.
        Assert.Equal(new[] { "blancherIdle", "idle", "idle", "rest" }, States("blancher", "conveyor", "dumper", "bouncyFruit"));
        Assert.True(shelf.enabled);
        Near(Vector3.one, shelf.transform.localScale);
        Assert.True(Find("backButton").activeSelf);
        Assert.False(Find("steamCloud").activeSelf);
        Assert.False(Find("hint").activeSelf);
        Do("click blancherButton");
        Assert.NotNull(Find("cancelButton(Clone)"));
    }

    [Fact]
    public void AnimationButton_IgnoresASecondPress_AndFinishedAnimationPutsAllBack()
    {
        Started();
        var dumper = Animator("dumper");
        Do("click fruitButton", "wait 0.5");
        // The scrubbed time surviving the next click shows the second press did not restart the
        // dumper.
        dumper.normalizedTime = 0.5f;
        Do("click fruitButton", "wait 0.5");
        Assert.Equal(0.5f, dumper.normalizedTime);
        // Pressed again before the old cancel button is gone, it shows a new one.
        Do("send fruitButton FinishedAnimation", "click fruitButton", "wait 0.5");
        Assert.NotNull(Find("cancelButton(Clone)"));

        // After blancher's own FinishedAnimation the blancher stays in blancherRun. The rest, and
        // the UI, return as with cancel, and no name label is left.
        Do("send fruitButton FinishedAnimation", "wait 0.5", "click blancherButton", "wait 0.5", "send blancherButton FinishedAnimation", "wait 0.5");
        Assert.Equal(new[] { "blancherRun", "idle", "idle", "rest" }, States("blancher", "conveyor", "dumper", "bouncyFruit"));
        Assert.Null(Find("cancelButton(Clone)"));
        Assert.Null(Find("uiName(Clone)"));
        Assert.True(Find("backButton").activeSelf);
        Assert.False(Find("steamCloud").activeSelf);
        Assert.True(Get<scr_button>("shelfButton").enabled);
    }

    [Fact]
    public void NameLabelSlidesInChangesAndSlidesOut()
    {
        Started();
        Do("click orbitButton", "wait 0.25");
        var name = Find("uiName(Clone)").transform;
        Assert.Equal(Find("uiCamera").transform, name.parent);
        // Mid-slide the label's y is between 4.6 and 5.4; it settles at 4.5.
        Assert.InRange(name.localPosition.y, 4.6f, 5.4f);
        Do("wait 0.5", "click orbitButton", "wait 0.6");
        name = Find("uiName(Clone)").transform;
        Near(new Vector3(0, 4.5f, 1), name.localPosition);
        // The background clone sits 0.1 further along z than the label.
        Near(new Vector3(0, 4.5f, 1.1f), Find("uiNameBackground(Clone)").transform.localPosition);
        // The second click reuses the existing background rather than adding one.
        Assert.Single(Player.objects, go => go.name == "uiNameBackground(Clone)");
        Assert.Equal("freezerName", name.GetComponent<SpriteRenderer>().sprite.name);
        // SetName 1 swaps the sprite on the label already shown, with no new clone.
        Do("send nameChanger SetName 1");
        Assert.Equal("conveyorName", name.GetComponent<SpriteRenderer>().sprite.name);

        Do("wait 0.6", "tap backButton", "wait 0.2");
        // After the back tap the label slides up again and both clones are gone about 0.35 s
        // later.
        Assert.InRange(name.localPosition.y, 4.7f, 5.8f);
        Do("wait 0.15");
        Assert.Null(Find("uiName(Clone)"));
        Assert.Null(Find("uiNameBackground(Clone)"));
    }

    [Fact]
    public void ButtonEffectsMoveTheCameraAndRunTheMachines()
    {
        Started();
        var carriage = Find("carriage").transform;
        var camera = Get<scr_orbitCamera>("mainCamera");
        Do("click orbitButton");
        Near(orbitPoint, carriage.position);
        Assert.Equal(-6, camera.transform.localPosition.x);
        // Tuples compare all three zoom settings at once: orbitButton sets them to (-12, -3, 15),
        // and overviewButton restores (-15, -4.24, 10).
        Assert.Equal((-12f, -3f, 15f), (camera.minZoom, camera.maxZoom, camera.cameraHeightCap));
        Do("drag 300 0", "wait 3", "click overviewButton");
        Near(pivot, carriage.position);
        Near(new Vector3(0, 0, 340), carriage.eulerAngles);
        Assert.Equal((-15f, -4.24f, 10f), (camera.minZoom, camera.maxZoom, camera.cameraHeightCap));

        Do("click runButton");
        Assert.True(Find("steamCloud").activeSelf);
        Assert.False(Find("hint").activeSelf);
        Assert.Equal(new[] { "conveyorRun", "blancherRun", "dumperRun", "fruitLoop" }, States("conveyor", "blancher", "dumper", "ladder2"));
        // runButton starts ladder2 halfway through, at normalized time 0.5, and turns the spinner
        // to 45 about y.
        Assert.Equal(0.5f, Animator("ladder2").normalizedTime);
        Assert.True(Get<ParticleSystem>("steam").isPlaying);
        Near(new Vector3(0, 45, 0), Find("spinner").transform.localEulerAngles);
        Do("click stopButton");
        Assert.False(Get<ParticleSystem>("steam").isPlaying);
        Assert.False(Find("steamCloud").activeSelf);
        // stopButton halts the steam particles and sets the three machines to their idle states.
        Assert.Equal(new[] { "conveyorIdle", "blancherIdle", "dumperIdle" }, States("conveyor", "blancher", "dumper"));
    }

    [Fact]
    public void PlayAnimationEffects_WithRestartOffLeaveAnAnimatorAlreadyInTheState()
    {
        Started();
        var animators = new[] { "conveyor", "blancher", "dumper" }.Select(Animator).ToArray();
        foreach (var button in new[] { "runButton", "stopButton" })
        {
            Do("click " + button, "wait 0.5");
            // Scrubbing every animator to 0.5 means a zero after the second click can only come
            // from a restart.
            foreach (var animator in animators) animator.normalizedTime = 0.5f;
            Do("click " + button);
            // Lazy, like States: evaluated inside Assert.Equal after the second click.
            var restarted = animators.Select(a => a.normalizedTime == 0);
            // runButton restarts blancher and dumper, stopButton the conveyor.
            Assert.Equal(button == "runButton" ? new[] { false, true, true } : new[] { true, false, false }, restarted);
        }
    }

    [Fact]
    public void CanvasButtonGrowsWhilePressedAndRunsItsEffectsOnClick()
    {
        Started();
        var icon = Find("backIcon").transform;
        var carriage = Find("carriage").transform;
        var animation = Get<scr_canvasButtonAnimation>("backButton");
        var raisedAt = Vector3.zero;
        // Records the carriage position when the canvas button's event fires. It matches
        // orbitPoint, so the event is raised before the effects move the carriage back to pivot.
        Get<scr_ButtonCanvasEffect>("backButton").OnButtonPressed += () => raisedAt = carriage.position;
        Do("click snapButton", "press backButton");
        Near(new Vector3(1.1f, 1.1f, 1.1f), icon.localScale);
        // The icon's 1.1 growth follows the pointer: it drops to 1 on exit and returns on enter
        // while still pressed.
        animation.OnPointerExit(null);
        Near(Vector3.one, icon.localScale);
        animation.OnPointerEnter(null);
        Near(new Vector3(1.1f, 1.1f, 1.1f), icon.localScale);
        Do("release backButton");
        Near(Vector3.one, icon.localScale);
        Near(orbitPoint, raisedAt);
        Near(pivot, carriage.position);
    }

    [Fact]
    public void MoveButtonMovesItsObjectsAndSwapsTheButtons()
    {
        Started();
        var tray = Find("tray").transform;
        var lid = Find("lid").transform;
        Do("click moveTrayButton", "wait 0.4");
        // After 0.4 s the tray is at (4, 0.5, -11) with the lid raised to y 3. By 1.6 s the tray
        // reaches z -13; returning brings it back and the lid down to y 2.
        Near(new Vector3(4, 0.5f, -11), tray.position);
        Near(new Vector3(4, 3, -11), lid.position);
        Assert.False(Find("moveTrayButton").activeSelf);
        Assert.True(Find("returnTrayButton").activeSelf);
        Do("wait 1.2");
        Near(new Vector3(4, 0.5f, -13), tray.position);
        Do("click returnTrayButton", "wait 1.1");
        Near(new Vector3(4, 0.5f, -11), tray.position);
        Near(new Vector3(4, 2, -11), lid.position);
        Assert.True(Find("moveTrayButton").activeSelf);
        Assert.False(Find("returnTrayButton").activeSelf);
    }

    [Fact]
    public void DoorTogglesAlternate_TheResetButtonAndTheFreezerStartThemOver()
    {
        Started();
        var door = Find("frontDoor").transform;
        var toggle = Find("frontDoorButton").transform;
        Do("click frontDoorButton", "wait 1.1");
        // After its click the door toggle stays shrunk to zero at 1.1 s and is back at full size
        // by 1.6 s.
        Near(Vector3.zero, toggle.localScale);
        Do("wait 0.5");
        // The first click opens the door to 100 about y, and the second closes it to 0.
        Assert.Equal(100, door.eulerAngles.y, 2);
        Near(Vector3.one, toggle.localScale);
        Do("click frontDoorButton", "wait 1.6");
        Assert.Equal(0, door.eulerAngles.y, 2);
        // resetButton during an opening tween puts the door straight back to zero, and the next
        // click opens again.
        Do("click frontDoorButton", "wait 0.8", "tap resetButton", "wait 1");
        Near(Vector3.zero, door.eulerAngles);
        Do("click frontDoorButton", "wait 1.6");
        Assert.Equal(100, door.eulerAngles.y, 2);

        Do("send freezer CloseFrontDoor", "wait 1.1");
        Assert.Equal(0, door.eulerAngles.y, 2);
        Do("click frontDoorButton", "wait 1.6", "send freezer CloseDoorsInstantly");
        Near(Vector3.zero, door.eulerAngles);
        var backDoor = Find("backDoor").transform;
        Do("send freezer OpenFrontDoor", "send freezer OpenBackDoor", "wait 1.1");
        // The back door opens the other way: -100 about y reads as 260.
        Assert.Equal((100, 260), (Math.Round(door.eulerAngles.y), Math.Round(backDoor.eulerAngles.y)));
        Do("send freezer CloseBackDoor", "wait 1.1");
        Near(Vector3.zero, backDoor.eulerAngles);
    }

    [Fact]
    public void Toggle_ReturnsAfterItsLongestTweenOrHalfASecond_AndStaysHiddenWhileButtonsAreDisabled()
    {
        Started();
        var shelf = Find("shelfButton").transform;
        // From the first click, the shelf is still at zero scale at 0.9 s and restored by 1.4 s.
        // From the second, it is zero at 0.4 s and restored by 0.9 s.
        Do("click shelfButton", "wait 0.9");
        Near(Vector3.zero, shelf.localScale);
        Do("wait 0.5");
        Near(Vector3.one, shelf.localScale);
        Do("click shelfButton", "wait 0.4");
        Near(Vector3.zero, shelf.localScale);
        Do("wait 0.5");
        Near(Vector3.one, shelf.localScale);

        // Starting an animation keeps the shelf hidden for the full two seconds. It returns only
        // after FinishedAnimation.
        Do("click shelfButton", "click fruitButton", "wait 2");
        Near(Vector3.zero, shelf.localScale);
        Do("send fruitButton FinishedAnimation", "wait 0.4");
        Near(Vector3.one, shelf.localScale);
    }

    [Fact]
    public void InfoPopupFadesInStopsTheCameraAndClosesOnAClickElsewhere()
    {
        Started();
        var carriage = Find("carriage").transform;
        Do("click runButton", "click infoButton", "wait 0.6");
        Assert.True(Find("popup").activeSelf);
        // Opacities after the fade-in: 0.5 for the popup background, and 1 for its text and
        // picture.
        Assert.Equal(new[] { 0.5f, 1, 1 }, new Graphic[] { Get<Image>("popup"), Get<Text>("popupText"), Get<Image>("popupPicture") }.Select(g => g.color.a));
        var rotation = carriage.eulerAngles;
        Do("drag 300 300");
        // A drag outside the popup starts its fade-out, and the picture is partway at this point.
        Assert.InRange(Get<Image>("popupPicture").color.a, 0.2f, 0.8f);
        Do("wait 0.4");
        // The carriage ignores that drag while the popup is up, but later drags turn it again.
        Near(rotation, carriage.eulerAngles);
        Assert.False(Find("popup").activeSelf);
        Assert.True(Find("hint").activeSelf);
        // Closing the popup shows the hint and the overview name label.
        Assert.Equal("overviewName", Get<SpriteRenderer>("uiName(Clone)").sprite.name);
        Do("drag 300 0");
        Assert.NotEqual(rotation.y, carriage.eulerAngles.y);
    }

    [Fact]
    public void Popup_AClickOnItselfKeepsItOpen()
    {
        Started();
        Do("click infoButton", "wait 0.6", "click popup", "wait 1");
        Assert.True(Find("popup").activeSelf);
    }

    [Fact]
    public void SnapButtonMovesOnlyTheCarriagePosition()
    {
        Started();
        var carriage = Find("carriage").transform;
        var camera = Find("mainCamera").transform;
        Do("scroll 1", "wait 2");
        var rotation = carriage.eulerAngles;
        var zoom = camera.localPosition;
        Do("click snapButton");
        Near(orbitPoint, carriage.position);
        Near(rotation, carriage.eulerAngles);
        Near(zoom, camera.localPosition);
    }

    [Fact]
    public void LabelsTurnToOrAwayFromTheCamera()
    {
        Started();
        var camera = Find("mainCamera").transform.position;
        Func<string, Vector3> away = name => (Find(name).transform.position - camera).normalized;
        Do("wait 0.1");
        Near(away("blancherLabel") * -1, Forward("blancherLabel"));
        Assert.True((away("dumperLabel") - Forward("dumperLabel")).magnitude > 0.01f);
        var level = camera - Find("sign").transform.position;
        level.y = 0;
        Near(level.normalized, Forward("sign"));
        Do("wait 15");
        Near(away("dumperLabel"), Forward("dumperLabel"));
    }

    [Fact]
    public void FruitAnimationsPlayFromTheirEvents()
    {
        ShowcaseScene.Build();
        Do("wait 0.1");
        Assert.Equal(("fruitLoop", 0.25f), (Animator("ladder1").state, Animator("ladder1").normalizedTime));
        Assert.Equal("", Animator("ladder2").state);
        Assert.Equal(("spin", 0.99f), (Animator("spinner").state, Animator("spinner").normalizedTime));
        Do("send ladder2 Play", "send ladder1 DumpMangos");
        Assert.Equal(("fruitLoop", 0.5f), (Animator("ladder2").state, Animator("ladder2").normalizedTime));
        Assert.Equal(("blancherLanding_loop", "ladderBounceFruit"), (Animator("dumper").state, Animator("bouncyFruit").state));

        var mangos = new[] { "mango1", "mango2", "mango3" }.Select(Animator).ToArray();
        Do("send fallingMango MangoLanded", "send fallingMango MangoLanded");
        Assert.Equal(new[] { "fruitLoop", "fruitLoop", "" }, mangos.Select(m => m.state));
        foreach (var mango in mangos) mango.normalizedTime = 0.5f;
        Do("send fallingMango MangoLanded", "send fallingMango MangoLanded");
        Assert.Equal(new[] { 0, 0.5f, 0 }, mangos.Select(m => m.normalizedTime));
    }

    /// <summary>The fade's overlay alpha, as the start shows it.</summary>
    static float FadeAlpha()
    {
        // Parses the number after "fade alpha" in the show output, with the invariant culture so
        // "." is read as the decimal point whatever the machine's locale.
        var shown = Regex.Match(Do("show mainCamera"), @"fade alpha ([\d.]+)").Groups[1].Value;
        return float.Parse(shown, CultureInfo.InvariantCulture);
    }

    [Fact]
    public void ScreenFadesInOnStartAndOutOnRequest_IgnoringAStartWhileFading()
    {
        ShowcaseScene.Build();
        var fade = Get<OVRScreenFade>("mainCamera");
        int fadedIn = 0, fadedOut = 0;
        fade.onFadedIn += f => fadedIn++;
        fade.onFadedOut += f => fadedOut++;
        // StartFadeOut arrives 0.5 s into the starting fade-in and is ignored. The alpha keeps
        // falling and is near 0.75 at that point.
        Do("wait 0.5", "send mainCamera StartFadeOut");
        Assert.True(fade.IsFading());
        Assert.InRange(FadeAlpha(), 0.7f, 0.8f);
        Do("wait 1.6");
        Assert.False(fade.IsFading());
        Assert.Equal(0, FadeAlpha());
        // Only the fade-in completed, so only onFadedIn fired.
        Assert.Equal((1, 0), (fadedIn, fadedOut));

        Do("send mainCamera StartFadeOut", "wait 1");
        // A fade-out is about halfway after one second and fully opaque by 2.1 s.
        Assert.InRange(FadeAlpha(), 0.45f, 0.55f);
        Do("wait 1.1");
        Assert.Equal(1, FadeAlpha());
        Assert.Equal((1, 1), (fadedIn, fadedOut));
        Do("send mainCamera StartFadeIn", "wait 0.5");
        Assert.InRange(FadeAlpha(), 0.7f, 0.8f);
        // OnLevelWasLoaded starts the fade-in again, so half a second later the alpha is back near
        // 0.75.
        Do("wait 2", "send mainCamera OnLevelWasLoaded 0", "wait 0.5");
        Assert.InRange(FadeAlpha(), 0.7f, 0.8f);
    }

    [Fact]
    public void BackKeyQuitsOnAndroidOnly()
    {
        ShowcaseScene.Build();
        int quits = 0;
        Action quit = () => quits++;
        // Application.quitting is global, so the finally block removes the handler and later tests
        // do not count its calls.
        Application.quitting += quit;
        try
        {
            Do("wait 0.1", "key Escape");
            Assert.Equal(0, quits);
            // On the default platform Escape does nothing; once the platform is Android it quits
            // once.
            Application.platform = RuntimePlatform.Android;
            Do("key Escape");
            Assert.Equal(1, quits);
        }
        finally
        {
            Application.quitting -= quit;
        }
    }

    [Fact]
    public void AnchorsAreTheMainCamerasViewportPointsOnItsNearPlane()
    {
        Started();
        var camera = Camera.main;
        // Three corners are checked against ViewportToWorldPoint at the near clip plane: upper
        // left is (0, 1), the centre is (0.5, 0.5) and bottom right is (1, 0).
        Near(camera.ViewportToWorldPoint(new Vector3(0, 1, camera.nearClipPlane)), scr_screenPositions.GetPosition(AnchorPoint.UpperLeft));
        Near(camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, camera.nearClipPlane)), scr_screenPositions.GetPosition(AnchorPoint.MiddleCenter));
        Near(camera.ViewportToWorldPoint(new Vector3(1, 0, camera.nearClipPlane)), scr_screenPositions.GetPosition(AnchorPoint.DownRight));
    }
}
