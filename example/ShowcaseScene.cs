// The showcase scene, built in code as the engine would load it from its scene file (which is the
// engine's and isn't written): every script of src/ on the objects it works on, the art blank.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene in code: Build clears Player and hands Place to Player.Load, Place creates each
/// object and wires the scripts' fields to one another, and Find looks objects up by name for the
/// commands.
/// </summary>
public static class ShowcaseScene
{
    /// <summary>Where the intro flies the carriage to; the 3D buttons stand around it, in view.</summary>
    static readonly Vector3 pivot = new Vector3(0, 1.3f, -8.7f);
    /// <summary>Prefabs wait here, away from every camera.</summary>
    static readonly Vector3 far = new Vector3(1000, 1000, 1000);
    /// <summary>
    /// Shared empty list for a ButtonAction's enable and disable fields when none are given.
    /// </summary>
    static readonly scr_button[] none = new scr_button[0];

    public static GameObject Find(string name)
    {
        // Exact, case-sensitive name; the first match in Player.objects order, or null.
        return Player.objects.FirstOrDefault(go => go.name == name);
    }

    public static void Build()
    {
        Player.Clear();
        Player.Load(Place);
    }

    static void Place()
    {
        // Before the handler, so that its Start runs first: it reads Instance, which the handler sets in Awake.
        var hint = Add<scr_disableOnCancelPressed>("hint", pivot + new Vector3(2, 3, 0)).gameObject;
        var handler = Add<scr_buttonHandler>("buttonHandler", far);

        var carriage = Add<Transform>("carriage", new Vector3(0, 4, -20));
        carriage.localEulerAngles = new Vector3(0, -30, -35);
        var mainCamera = Add<Camera>("mainCamera", new Vector3(-10, 0, 0), carriage);
        // Camera.main finds the camera by this tag, as long as the object stays active and the
        // Camera enabled.
        mainCamera.gameObject.tag = "MainCamera";
        // Yaw 90 turns the camera's +z to the carriage's +x, so from its local spot (-10, 0, 0) it
        // faces the carriage's origin.
        mainCamera.transform.localEulerAngles = new Vector3(0, 90, 0);
        mainCamera.gameObject.AddComponent<scr_orbitCamera>().cameraHeightCap = 10;
        mainCamera.gameObject.AddComponent<OVRScreenFade>();
        Add<IT_Gesture>("gestures", Vector3.zero);
        var uiCamera = Add<Camera>("uiCamera", new Vector3(0, 100, 0));
        uiCamera.orthographic = true;

        handler.uiCamera = uiCamera;
        handler.cancelAnimationButton = Button<scr_button>("cancelButton", far);
        handler.spriteObject = Add<SpriteRenderer>("uiName", far);
        handler.bgObject = Add<SpriteRenderer>("uiNameBackground", far);
        handler.bgObject.sprite = Art("nameBackground");

        var popups = Add<scr_popupHandler>("popupHandler", far);
        // A child of the main camera 3 units along its +z, so the popups travel with the view.
        popups.canvas = Add<Canvas>("infoCanvas", new Vector3(0, 0, 3), mainCamera.transform);
        var popup = Add<Image>("popup", Vector3.zero, popups.canvas.transform);
        popup.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 0.6f, 0.01f);
        Add<Text>("popupText", new Vector3(0, 0.1f, 0), popup.transform);
        Add<Image>("popupPicture", new Vector3(0, -0.1f, 0), popup.transform);
        // The popup with its text and picture starts inactive; infoButton is given this popup.
        popup.gameObject.SetActive(false);
        // hint is also in runButton's disable list, so scripts on both sides switch the same
        // object.
        popups.enableOnDisable = new[] { hint };
        popups.nameSprite = Art("overviewName");

        var blancher = Animated("blancher", "blancherIdle");
        var conveyor = Animated("conveyor", "conveyorIdle");
        var dumper = Animated("dumper", "dumperIdle");
        var bouncyFruit = Animated("bouncyFruit", "");
        // Both ladders hold the dumper animator that fruitButton, blancherButton, runButton and
        // stopButton also play; only ladder1 gets bouncyFruit and playAuto.
        var ladder1 = Ladder("ladder1", true, 0.25f, dumper, bouncyFruit);
        var ladder2 = Ladder("ladder2", false, 0.5f, dumper, null);
        var falling = Add<scr_fallingMango>("fallingMango", new Vector3(4, 4, -8));
        falling.lowerMangos = new[] { Animated("mango1", ""), Animated("mango2", ""), Animated("mango3", "") };
        var spinner = Animated("spinner", "spin");
        spinner.gameObject.AddComponent<scr_delayAnimation>();
        var steam = Add<ParticleSystem>("steam", new Vector3(3, 3, -10));
        var steamCloud = Add<Transform>("steamCloud", new Vector3(3, 4, -10)).gameObject;
        // steamCloud starts inactive; runButton enables it, stopButton disables it and
        // blancherButton lists it in showWhileActive.
        steamCloud.SetActive(false);
        var camera = mainCamera.transform;
        var label = Add<scr_LookAt>("blancherLabel", new Vector3(2, 3, -12));
        label.lookAtTarget = camera;
        var awayLabel = Add<scr_LookAt>("dumperLabel", new Vector3(2, 3, -5));
        awayLabel.lookAtTarget = camera;
        // Chained assignment: lookAway and slerpIt both become true, while blancherLabel keeps
        // their defaults.
        awayLabel.lookAway = awayLabel.slerpIt = true;
        Add<scr_LookAtVertical>("sign", new Vector3(2, 0, -8)).cameraToLookAt = mainCamera;

        var items = new[] { Add<scr_scaleOnEnable>("hotspot1", new Vector3(1, 2, -10)), Add<scr_scaleOnEnable>("hotspot2", new Vector3(1, 2, -7)) };
        // Both start inactive, left for introItems' scr_activateOnIntroDone, which holds the two
        // objects.
        foreach (var item in items) item.gameObject.SetActive(false);
        items[1].startScale = new Vector3(0.5f, 0.5f, 0.5f);
        Add<scr_activateOnIntroDone>("introItems", Vector3.zero).gameObjects = items.Select(i => i.gameObject).ToArray();

        var canvas = Add<Canvas>("uiCanvas", Vector3.zero).transform;
        var backButton = CanvasButton("backButton", canvas, new Vector3(-5, 3, 0));
        var backAnimation = backButton.GetComponent<scr_canvasButtonAnimation>();
        backAnimation.animationObject = Add<Image>("backIcon", Vector3.zero, backButton.transform).gameObject;
        // The back button carries the same camera position, rotation and hide-name effects as
        // overviewButton, which also sets a height cap of 10, the orbit camera's starting cap.
        backButton.AddComponent<scr_fxCameraPosition>().position = pivot;
        backButton.AddComponent<scr_fxCameraRotation>().euler = new Vector3(0, 0, -20);
        backButton.AddComponent<scr_fxHideUiName>();
        var resetButton = CanvasButton("resetButton", canvas, new Vector3(5, 3, 0));

        var blancherButton = Button<scr_animationButton>("blancherButton", At(0, -1.5f));
        blancherButton.animator = blancher;
        blancherButton.animationToPlay = new AnimationClip { name = "blancherRun" };
        blancherButton.animationIdle = new AnimationClip { name = "blancherIdle" };
        blancherButton.uiName = Art("blancherName");
        blancherButton.hideWhileActive = new[] { backButton };
        blancherButton.showWhileActive = new[] { steamCloud };
        blancherButton.hackAnimation = new[] { "idle", "rest" };
        // Besides its own animator, blancherButton restarts the conveyor, and the dumper with the
        // bouncy fruit, through two more effects.
        Play(blancherButton.gameObject, true, new[] { conveyor }, "conveyorRun");
        Play(blancherButton.gameObject, true, new[] { dumper, bouncyFruit }, "dumperRun", "bounce");
        var fruitButton = Button<scr_animationButton>("fruitButton", At(0, 1.5f));
        fruitButton.animator = dumper;
        fruitButton.animationToPlay = new AnimationClip { name = "dumperRun" };
        fruitButton.animationIdle = new AnimationClip { name = "dumperIdle" };
        // One empty array serves as both lists, and no uiName is set.
        fruitButton.hideWhileActive = fruitButton.showWhileActive = new GameObject[0];
        fruitButton.hackAnimation = new string[0];

        var frontDoor = Add<Transform>("frontDoor", new Vector3(3, 1, -9)).gameObject;
        var backDoor = Add<Transform>("backDoor", new Vector3(5, 1, -9)).gameObject;
        var shelf = Add<Transform>("shelf", new Vector3(4, 1, -9)).gameObject;
        var freezer = Add<scr_freezerEvents>("freezer", new Vector3(4, 1, -9));
        freezer.frontDoor = frontDoor;
        freezer.backDoor = backDoor;
        // The front door turns to yaw 100 and the back door to -100 over 1 s after 0.2 s; both
        // turn back to 0 over 1 s with no delay, and both take resetButton's
        // scr_ButtonCanvasEffect.
        freezer.frontDoorBtn = Toggle("frontDoorButton", At(-1.5f, -3), resetButton, Action(frontDoor, new Vector3(0, 100, 0), 1, 0.2f, true), Action(frontDoor, Vector3.zero, 1, 0, true));
        freezer.backDoorBtn = Toggle("backDoorButton", At(-1.5f, -1.5f), resetButton, Action(backDoor, new Vector3(0, -100, 0), 1, 0.2f, true), Action(backDoor, Vector3.zero, 1, 0, true));
        // shelf.transform.position is read now, so the off action returns the shelf at once to
        // where it was built; with null the toggle gets no reset button.
        var shelfButton = Toggle("shelfButton", At(-1.5f, 0), null, Action(shelf, new Vector3(4, 1, -8), 0.5f, 0.5f), Action(shelf, shelf.transform.position, 0, 0));
        var reset = resetButton.AddComponent<scr_fxSetRotation>();
        // resetButton's set-rotation effect lists both doors but not the shelf.
        reset.gameObjects = new[] { frontDoor.transform, backDoor.transform };

        var tray = Add<Transform>("tray", new Vector3(4, 0.5f, -11)).gameObject;
        var lid = Add<Transform>("lid", new Vector3(4, 2, -11)).gameObject;
        var moveTray = Button<scr_moveGameObjectButton>("moveTrayButton", At(-1.5f, 1.5f));
        var returnTray = Button<scr_moveGameObjectButton>("returnTrayButton", At(-1.5f, 3));
        returnTray.GetComponent<scr_button>().startDisabled = true;
        // moveTray slides the tray 2 units along -z over 1 s after 0.5 s, lifts the lid to y 3 at
        // once and lists returnTray to enable and itself to disable; returnTray's actions undo
        // both and swap the lists.
        moveTray.triggerActions = new[] { Action(tray, new Vector3(4, 0.5f, -13), 1, 0.5f, false, Buttons(returnTray), Buttons(moveTray)), Action(lid, new Vector3(4, 3, -11), 0, 0) };
        returnTray.triggerActions = new[] { Action(tray, tray.transform.position, 1, 0, false, Buttons(moveTray), Buttons(returnTray)), Action(lid, lid.transform.position, 0, 0) };

        var orbitPoint = Add<Transform>("orbitPoint", new Vector3(2, 1.3f, -7));
        var orbitButton = Effects("orbitButton", At(1.5f, -3));
        orbitButton.AddComponent<scr_fxCameraOrbit>().orbitPoint = orbitPoint;
        var closeUp = orbitButton.AddComponent<scr_fxCameraProperties>();
        closeUp.minZoom = -12;
        closeUp.maxZoom = -3;
        closeUp.heightCap = 15;
        closeUp.setZoom = true;
        // Zoom range -12 to -3 with the zoom set to -6 inside it, and a height cap of 15 against
        // the 10 the camera starts with and overviewButton sets.
        closeUp.setZoomTo = -6;
        orbitButton.AddComponent<scr_fxShowUiName>().uiName = Art("freezerName");
        var overviewButton = Effects("overviewButton", At(1.5f, -1.5f));
        overviewButton.AddComponent<scr_fxCameraPosition>().position = pivot;
        overviewButton.AddComponent<scr_fxCameraRotation>().euler = new Vector3(0, 0, -20);
        overviewButton.AddComponent<scr_fxCameraProperties>().heightCap = 10;
        overviewButton.AddComponent<scr_fxHideUiName>();
        var runButton = Effects("runButton", At(1.5f, 0));
        runButton.AddComponent<scr_fxEnableGameObjects>().gameObjects = new[] { steamCloud };
        runButton.AddComponent<scr_fxDisableGameObjects>().gameObjects = new[] { hint };
        Play(runButton, false, new[] { conveyor }, "conveyorRun");
        // The conveyor plays without restart while blancher and dumper restart; stopButton mirrors
        // this with the idle states.
        Play(runButton, true, new[] { blancher, dumper }, "blancherRun", "dumperRun");
        runButton.AddComponent<scr_fxPlayDelayedAnimation>().animations = new[] { ladder1, ladder2 };
        runButton.AddComponent<scr_fxPlayParticles>().particles = new[] { steam };
        var turn = runButton.AddComponent<scr_fxSetRotation>();
        turn.gameObjects = new[] { spinner.transform };
        turn.localRotation = new Vector3(0, 45, 0);
        runButton.AddComponent<scr_fxReturnButton>();
        var stopButton = Effects("stopButton", At(1.5f, 1.5f));
        stopButton.AddComponent<scr_fxStopParticles>().particles = new[] { steam };
        stopButton.AddComponent<scr_fxDisableGameObjects>().gameObjects = new[] { steamCloud };
        Play(stopButton, true, new[] { conveyor }, "conveyorIdle");
        Play(stopButton, false, new[] { blancher, dumper }, "blancherIdle", "dumperIdle");
        Button<scr_popUpButton>("infoButton", At(1.5f, 3)).popup = (RectTransform)popup.transform;
        Button<scr_snapToOrbit>("snapButton", At(0, 3)).orbitPoint = orbitPoint;

        // runButton and stopButton are GameObjects from Effects, so their transforms are passed;
        // Buttons turns each component into its object's scr_button.
        handler.freezerButtons = Buttons(blancherButton, freezer.frontDoorBtn, freezer.backDoorBtn, shelfButton, runButton.transform, stopButton.transform);
        handler.backButton = backButton;
        var names = Add<scr_changeUIName>("nameChanger", far);
        names.Sprites = new List<Sprite> { Art("blancherName"), Art("conveyorName") };
        names.btnHandler = handler;
        Add<scr_applicationQuit>("quit", far);
    }

    /// <summary>
    /// Button grid in the plane x = 0 around pivot: up adds to y, across to z, e.g. At(1.5f, -3) is
    /// (0, 2.8, -11.7); rows use up -1.5, 0 and 1.5, columns across -3 to 3 in steps of 1.5.
    /// </summary>
    static Vector3 At(float up, float across)
    {
        return pivot + new Vector3(0, up, across);
    }

    static T Add<T>(string name, Vector3 localPosition, Transform parent = null) where T : Component
    {
        // Graphic types and Canvas get a RectTransform listed before them, which the popup's later
        // cast to RectTransform depends on.
        var types = typeof(Graphic).IsAssignableFrom(typeof(T)) || typeof(T) == typeof(Canvas) ? new[] { typeof(RectTransform), typeof(T) } : new[] { typeof(T) };
        var go = new GameObject(name, types);
        // Parent first, so localPosition is read in the parent's space; with no parent it is a
        // world position. Add<Transform> makes an empty object such as carriage or tray.
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        go.transform.localRotation = Quaternion.identity;
        return go.GetComponent<T>();
    }

    static Sprite Art(string name)
    {
        // A new name-only Sprite on each call, so equal names still give distinct objects, e.g.
        // blancherButton.uiName and the first of nameChanger's Sprites.
        return new Sprite { name = name };
    }

    static Animator Animated(string name, string state)
    {
        // Every animated object sits at (6, 1, -8); an empty state means no starting state is
        // named.
        var animator = Add<Animator>(name, new Vector3(6, 1, -8));
        animator.state = state;
        return animator;
    }

    static scr_fruit_mangoLadder Ladder(string name, bool playAuto, float delay, Animator dumper, Animator bouncyFruit)
    {
        var ladder = Animated(name, "").gameObject.AddComponent<scr_fruit_mangoLadder>();
        ladder.playAuto = playAuto;
        ladder.delay = delay;
        ladder.mangoDumper = dumper;
        ladder.animBouncyFruit = bouncyFruit;
        return ladder;
    }

    /// <summary>A 3D button: collider, scr_button, the kind's script and an icon that pops in.</summary>
    static T Button<T>(string name, Vector3 position) where T : Component
    {
        // Distinct drops the repeat when T is scr_button, e.g. cancelButton gets one collider and
        // one scr_button.
        var button = new GameObject(name, new[] { typeof(BoxCollider), typeof(scr_button), typeof(T) }.Distinct().ToArray());
        // A world position with no parent, unlike Add; the icon child sits at the button's origin.
        button.transform.position = position;
        Add<SpriteRenderer>(name + "Icon", Vector3.zero, button.transform).sprite = Art(name + "Icon");
        return button.GetComponent<T>();
    }

    static GameObject Effects(string name, Vector3 position)
    {
        // Returns the GameObject so the scr_fx components can be added to it afterwards.
        return Button<scr_ButtonEffect>(name, position).gameObject;
    }

    static GameObject CanvasButton(string name, Transform canvas, Vector3 position)
    {
        // Image, Button, scr_ButtonCanvasEffect and scr_canvasButtonAnimation on one object;
        // Program's tap reaches these through the Button's onClick.
        var button = Add<Image>(name, position, canvas).gameObject;
        button.AddComponent<Button>();
        button.AddComponent<scr_ButtonCanvasEffect>();
        button.AddComponent<scr_canvasButtonAnimation>();
        return button;
    }

    static void Play(GameObject button, bool restart, Animator[] animators, params string[] states)
    {
        // One state name gives scr_fxPlayAnimation; any other count, none included, gives
        // scr_fxPlayAnimations with the whole array.
        if (states.Length == 1)
        {
            var effect = button.AddComponent<scr_fxPlayAnimation>();
            effect.animations = animators;
            effect.animationName = states[0];
            effect.restart = restart;
            return;
        }
        var effects = button.AddComponent<scr_fxPlayAnimations>();
        effects.animations = animators;
        effects.animationNames = states;
        effects.restart = restart;
    }

    static scr_moveGameObjectButtonToggle Toggle(string name, Vector3 position, GameObject resetButton, ButtonAction on, ButtonAction off)
    {
        var toggle = Button<scr_moveGameObjectButtonToggle>(name, position);
        toggle.resetButton = resetButton == null ? null : resetButton.GetComponent<scr_ButtonCanvasEffect>();
        toggle.triggerOnActions = new[] { on };
        toggle.triggerOffActions = new[] { off };
        return toggle;
    }

    /// <summary>A move, or with rotate a turn; tweened when it takes time, else at once.</summary>
    static ButtonAction Action(GameObject target, Vector3 to, float time, float delay, bool rotate = false, scr_button[] enable = null, scr_button[] disable = null)
    {
        // to fills both moveTo and rotateTo, so a turn's moveTo holds angles and a move's rotateTo
        // a position; only one of move and rotate is set, and null button lists become the shared
        // empty array.
        return new ButtonAction { gameObject = target, moveTo = to, rotateTo = to, tween = time > 0, move = !rotate, rotate = rotate, tweenTime = time, tweenDelay = delay, enableButtons = enable ?? none, disableButtons = disable ?? none };
    }

    static scr_button[] Buttons(params Component[] buttons)
    {
        // Takes any component on a button, the kind's script or a Transform from Effects, and
        // returns the scr_button on its object.
        return buttons.Select(b => b.GetComponent<scr_button>()).ToArray();
    }
}
