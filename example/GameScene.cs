/*
 * Builds the whole scene in code: Load passes Build to SceneManager.LoadScene, and Build creates
 * and wires every object. It first reads the Player and Obstacle layer numbers that Ball and Cube
 * stamp on objects. It then makes the prefabs under an inactive holder, the manager objects, the
 * camera carrying GameManager, the world and the UI canvas, setting each script field as it goes.
 * The small helpers each make one named child through Make and add the components its role needs.
 * The shown list and the two button fields are what Host reads later: the roots to print and the
 * buttons a typed click presses.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as the engine would load it from the scene file: every field
/// the scripts read is set, prefabs sit under an inactive holder, and shapes are blank
/// placeholders.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// The objects the screen shows, walked by Host.Screen.
    /// </summary>
    public static readonly List<GameObject> shown = new List<GameObject>();
    /// <summary>
    /// Kept so Host can reach the AudioUI and VibrationUI scripts on these two buttons for the
    /// sound and vibration clicks.
    /// </summary>
    public static GameObject soundButton, vibrationButton;

    /// <summary>
    /// Layer numbers looked up by name at the start of Build; Ball and Cube read them, so they must
    /// be set before any ball or cube is made.
    /// </summary>
    private static int playerLayer, obstacleLayer;

    public static void Load()
    {
        // Build is passed as the scene's contents rather than called here.
        SceneManager.LoadScene(Build);
    }

    /// <summary>
    /// Every object in the scene is made here, and a null parent leaves it at the root. The
    /// position is set after parenting, so it is relative to the parent: a child at (0, 0.5, 0)
    /// sits half a unit above its parent.
    /// </summary>
    private static GameObject Make(string name, GameObject parent, Vector3 localPosition)
    {
        var made = new GameObject(name);
        if (parent != null)
        {
            made.transform.parent = parent.transform;
        }
        made.transform.localPosition = localPosition;
        return made;
    }

    /// <summary>
    /// Adds T on a new child at the parent's origin and sets its text when T is a TextMesh or a UI
    /// Text. Any other component, such as the TextMeshProUGUI used for the combo line, comes back
    /// with the text argument unused.
    /// </summary>
    private static T Text<T>(string name, GameObject parent, string text) where T : Component
    {
        T component = Make(name, parent, Vector3.zero).AddComponent<T>();
        if (component is TextMesh mesh)
        {
            mesh.text = text;
        }
        else if (component is Text label)
        {
            label.text = text;
        }
        return component;
    }

    /// <summary>
    /// A UI button is a Button plus an Image on the same object. The Image is returned, and its
    /// sprite may be null, as for the sound and vibration buttons.
    /// </summary>
    private static Image Button(string name, GameObject parent, Sprite sprite)
    {
        GameObject button = Make(name, parent, Vector3.zero);
        button.AddComponent<Button>();
        Image image = button.AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    private static Sprite Sprite(string name)
    {
        // Only the name is set; Host.Screen prints this name when the sprite is a button's.
        return new Sprite { name = name };
    }

    /// <summary>
    /// A panel is an object with an Animator. Host.Screen treats any object with one as a panel and
    /// prints it only while its Present parameter is true.
    /// </summary>
    private static GameObject Panel(string name, GameObject parent)
    {
        GameObject panel = Make(name, parent, Vector3.zero);
        panel.AddComponent<Animator>();
        return panel;
    }

    private static GameObject Particles(string name, GameObject parent)
    {
        GameObject particles = Make(name, parent, Vector3.zero);
        particles.AddComponent<ParticleSystem>();
        return particles;
    }

    /// <summary>
    /// A ball: layer Player, a body, a collider and a navigation agent. The balls inside power-ups
    /// are kinematic until they are collected.
    /// </summary>
    private static GameObject Ball(GameObject parent, Vector3 localPosition, GameObject popup, bool waiting)
    {
        GameObject ball = Make("Ball", parent, localPosition);
        ball.layer = playerLayer;
        ball.transform.localScale = Vector3.one * 0.5f;
        ball.AddComponent<MeshRenderer>();
        ball.AddComponent<Rigidbody>().isKinematic = waiting;
        ball.AddComponent<SphereCollider>();
        // A waiting ball also has its navigation agent off, so until collected it is moved neither
        // by physics nor by the agent.
        ball.AddComponent<NavMeshAgent>().enabled = !waiting;
        SphereController controller = ball.AddComponent<SphereController>();
        // Every ball shares the one popup prefab that Build passes in.
        controller.BallCountChangeText = popup;
        controller.TrailObject = Particles("Trail", ball);
        // The trail starts off; the other two particle children stay active.
        controller.TrailObject.SetActive(false);
        controller.ParticleSystem1 = Particles("Sparks", ball);
        controller.ParticleSystem2 = Particles("Dust", ball);
        return ball;
    }

    private static GameObject Cube(string name, GameObject parent, Vector3 localPosition, Vector3 scale)
    {
        GameObject cube = Make(name, parent, localPosition);
        cube.layer = obstacleLayer;
        cube.transform.localScale = scale;
        cube.AddComponent<BoxCollider>();
        cube.AddComponent<MeshRenderer>();
        cube.AddComponent<CubeScript>();
        return cube;
    }

    /// <summary>
    /// An obstacle cube has a body that stays put until a fever blast frees it.
    /// </summary>
    private static GameObject Obstacle(string name, GameObject parent, Vector3 localPosition, Vector3 scale)
    {
        // Locking all three position axes and all rotation keeps balls that hit the cube from
        // pushing it.
        GameObject cube = Cube(name, parent, localPosition, scale);
        cube.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        return cube;
    }

    private static GameObject ObstacleSet(string name, GameObject holder, float minimumDistanceApart = -1)
    {
        // Each set is a parent object carrying ObstaclesExit; Build adds the obstacle cubes to it
        // afterwards.
        GameObject set = Make(name, holder, Vector3.zero);
        set.AddComponent<ObstaclesExit>();
        // The default of -1 means the set gets no spacing component. Any value from 0 up adds one
        // with that distance: Build passes 1 for Pillars and 1.5 for Gate.
        if (minimumDistanceApart >= 0)
        {
            set.AddComponent<ObstacleSpawnDistanceCalculation>().minimumDistanceApart = minimumDistanceApart;
        }
        return set;
    }

    private static GameObject PowerUp(GameObject holder, int balls, GameObject popup)
    {
        // Named by its ball count, so the two power-ups become PowerUp3 and PowerUp5.
        GameObject powerUp = Make("PowerUp" + balls, holder, new Vector3(0, 0.5f, 0));
        SphereCollider trigger = powerUp.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        // The trigger radius of 1.2 reaches past the ring of balls inside, which sit 0.55 from the
        // centre.
        trigger.radius = 1.2f;
        powerUp.AddComponent<SpriteRenderer>();
        PowerUpManager manager = powerUp.AddComponent<PowerUpManager>();
        manager.childSpheres = new GameObject[balls];
        for (int i = 0; i < balls; i++)
        {
            // Spreads the balls evenly round a circle of radius 0.55. With 3 balls the angles are
            // 0, 2π/3 and 4π/3, so the first ball sits at (0.55, 0, 0) and the second at about
            // (-0.275, 0, 0.476).
            double angle = i * 2 * System.Math.PI / balls;
            manager.childSpheres[i] = Ball(powerUp, new Vector3(0.55f * (float)System.Math.Cos(angle), 0, 0.55f * (float)System.Math.Sin(angle)), popup, true);
        }
        // Two walls 3.6 apart between centres, one on each side of the ring. They are made as
        // plain cubes on the Obstacle layer, with no body.
        manager.BarrierObjects = new[] { Cube("BarrierLeft", powerUp, new Vector3(-1.8f, 0, 0), new Vector3(0.4f, 1, 2)), Cube("BarrierRight", powerUp, new Vector3(1.8f, 0, 0), new Vector3(0.4f, 1, 2)) };
        foreach (GameObject barrier in manager.BarrierObjects)
        {
            // Both walls start inactive.
            barrier.SetActive(false);
        }
        manager.BallCountChangeText = popup;
        return powerUp;
    }

    private static void Build()
    {
        // Clearing first means a second run of Build lists only its own roots, not those of an
        // earlier scene as well.
        shown.Clear();
        // These come before any Ball or Cube call, since those helpers stamp the layers.
        playerLayer = LayerMask.NameToLayer("Player");
        obstacleLayer = LayerMask.NameToLayer("Obstacle");

        // Prefabs never wake: they are only copied.
        GameObject prefabs = Make("Prefabs", null, Vector3.zero);
        // Deactivated before anything is parented to it, so each prefab below is inside an
        // inactive hierarchy from the moment it is made.
        prefabs.SetActive(false);
        GameObject popup = Make("BallCountText", prefabs, Vector3.zero);
        // One popup prefab serves the lead ball, both power-ups and every ball inside them. It
        // carries two blank TextMesh children, Font and FontBG.
        popup.AddComponent<AutoDestroy>().time = 1;
        Text<TextMesh>("Font", popup, "");
        Text<TextMesh>("FontBG", popup, "");
        // The prefab ball is not waiting: its body is dynamic and its agent enabled, unlike the
        // balls inside power-ups.
        GameObject ball = Ball(prefabs, Vector3.zero, popup, false);

        GameObject block = ObstacleSet("Block", prefabs);
        Obstacle("Cube", block, new Vector3(0, 0.5f, 0), Vector3.one);
        GameObject tumblers = ObstacleSet("Tumblers", prefabs);
        for (int i = 0; i < 2; i++)
        {
            // Two smaller cubes 1.5 apart along z, each given sideways limits of -1.5 to 1.5 and a
            // RandomRotateCube.
            GameObject tumbler = Obstacle("Cube", tumblers, new Vector3(0, 0.5f, i * 1.5f), Vector3.one * 0.8f);
            RandomObstSpawning spread = tumbler.AddComponent<RandomObstSpawning>();
            spread.leftLimit = -1.5f;
            spread.rightLimit = 1.5f;
            tumbler.AddComponent<RandomRotateCube>();
        }
        GameObject slider = ObstacleSet("Slider", prefabs);
        // The slider's motion script sits on the set itself, not on its cube, with limits of -3.5
        // and 3.5.
        ObstacleMoveRightAndLeft sliding = slider.AddComponent<ObstacleMoveRightAndLeft>();
        sliding.leftValue = -3.5f;
        sliding.rightValue = 3.5f;
        Obstacle("Cube", slider, new Vector3(0, 0.5f, 0), new Vector3(1.5f, 1, 1));
        GameObject shuttle = ObstacleSet("Shuttle", prefabs);
        // The shuttle's script is on the cube, which starts at the set's origin. Its two points
        // lie 4 apart on x at height 0.5.
        MoveFromOnePointToAnother shuttling = Obstacle("Cube", shuttle, Vector3.zero, Vector3.one).AddComponent<MoveFromOnePointToAnother>();
        shuttling.pointA = new Vector3(-2, 0.5f, 0);
        shuttling.pointB = new Vector3(2, 0.5f, 0);
        GameObject spinner = ObstacleSet("Spinner", prefabs);
        RotateAlong rotate = spinner.AddComponent<RotateAlong>();
        // The arm's StopRotateAlong is given the RotateAlong on its parent set, so the arm holds a
        // reference to its parent's component.
        Obstacle("Arm", spinner, new Vector3(0, 0.5f, 0), new Vector3(3, 0.5f, 0.5f)).AddComponent<StopRotateAlong>().rotateAlong = rotate;
        GameObject pillars = ObstacleSet("Pillars", prefabs, 1);
        // Two pillars 2.4 apart between centres. Each is a unit cube, so 1.4 of open space lies
        // between their inner faces.
        Obstacle("Left", pillars, new Vector3(-1.2f, 0.5f, 0), Vector3.one);
        Obstacle("Right", pillars, new Vector3(1.2f, 0.5f, 0), Vector3.one);
        GameObject gate = ObstacleSet("Gate", prefabs, 1.5f);
        // Each gate half is 2.5 wide with its centre 3 out, so the opening between the inner faces
        // runs from -1.75 to 1.75.
        Obstacle("Left", gate, new Vector3(-3, 0.5f, 0), new Vector3(2.5f, 1, 1));
        Obstacle("Right", gate, new Vector3(3, 0.5f, 0), new Vector3(2.5f, 1, 1));

        // The singleton wakes first: the continue button reads it in its Awake.
        GameObject camera = Make("Main Camera", null, Vector3.zero);
        // The camera object is created first so the singleton can point at it; GameManager is
        // added to the camera further down.
        Make("Singleton", null, Vector3.zero).AddComponent<Singleton>().gameControllerObject = camera;
        Make("EventSystem", null, Vector3.zero).AddComponent<EventSystem>();
        Make("AdManager", null, Vector3.zero).AddComponent<AdManager>();

        GameObject sound = Make("AudioManager", null, Vector3.zero);
        AudioManager audio = sound.AddComponent<AudioManager>();
        // Each sound gets its own child object and AudioSource under AudioManager. Host reads
        // backGroundMusic to print whether music is playing.
        audio.backGroundMusic = Make("Music", sound, Vector3.zero).AddComponent<AudioSource>();
        audio.clickSounds = Make("Click", sound, Vector3.zero).AddComponent<AudioSource>();
        audio.obstaclestroyedDuringFeverAudio = Make("Smash", sound, Vector3.zero).AddComponent<AudioSource>();
        audio.obstacleHitNotFeverAudio = Make("Hit", sound, Vector3.zero).AddComponent<AudioSource>();
        audio.ballsCollectedAudio = Make("Collect", sound, Vector3.zero).AddComponent<AudioSource>();
        audio.gameOverAudio = Make("GameOver", sound, Vector3.zero).AddComponent<AudioSource>();
        audio.GameFinishedAudio = Make("Finished", sound, Vector3.zero).AddComponent<AudioSource>();

        // Tagging the camera MainCamera lets Camera.main find it. Host gets the GameManager
        // through Camera.main, so the manager must live on this object.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameManager gm = camera.AddComponent<GameManager>();
        camera.AddComponent<TelvorixManager>();
        // The Player anchor is a child of the camera, offset about 3 down and 18 ahead in its
        // local space. GameManager gets it as PlayerPosition.
        GameObject anchor = Make("Player", camera, new Vector3(0, -3.02f, 17.97f));
        anchor.tag = "Player";
        anchor.AddComponent<PlayerMovemet>();
        gm.PlayerPosition = anchor;
        gm.Sphere = ball;
        // Both power-ups are built under the inactive prefab holder, like the other prefabs.
        gm.PowerUps = new[] { PowerUp(prefabs, 3, popup), PowerUp(prefabs, 5, popup) };
        // Entries may repeat within a list: block fills two of the three slots here, slider two,
        // and spinner all three.
        gm.ObstacleSets = new[] { block, tumblers, block };
        gm.VariableObstacleSet = new[] { slider, shuttle, slider };
        gm.SpinableObstacles = new[] { spinner, spinner, spinner };
        gm.AdvancedObst = new[] { pillars };
        gm.ActualObstacles = new[] { gate };

        GameObject world = Make("World", null, Vector3.zero);
        // World is one of the two roots Host.Screen walks, so its texts and buttons are printed.
        shown.Add(world);
        gm.StaticObjectFOrCollection = Make("Popups", world, Vector3.zero);
        gm.StartContentObject = Make("StartContent", world, Vector3.zero);
        gm.TapToPlay = Text<TextMesh>("TapToPlay", gm.StartContentObject, "TAP TO PLAY");
        gm.HighScoreHeading = Text<TextMesh>("BestHeading", gm.StartContentObject, "BEST");
        // One TextMesh is stored in two fields, so text written through either shows in the same
        // place; the same holds for the score line below.
        gm.HighScoreTextMesh = gm.HighScoreValue = Text<TextMesh>("Best", gm.StartContentObject, "");
        gm.StartImage = Make("StartImage", gm.StartContentObject, Vector3.zero).AddComponent<SpriteRenderer>();
        gm.DrageImg = Make("DragImage", gm.StartContentObject, Vector3.zero).AddComponent<SpriteRenderer>();
        gm.HandImg = Make("HandImage", gm.StartContentObject, Vector3.zero).AddComponent<SpriteRenderer>();
        gm.ScoreHeading = Text<TextMesh>("ScoreHeading", world, "SCORE");
        gm.FinishBallCount = gm.ScoreValue = Text<TextMesh>("Score", world, "");
        gm.ResultBallValidationCountNumerator = Text<TextMesh>("FinishCount", world, "");
        gm.ResultBallValidationCountDenominator = Text<TextMesh>("FinishTarget", world, "");
        gm.Celebration = Particles("Celebration", world);
        gm.FeverModeParticleSystem = Particles("FeverParticles", world);
        GameObject floors = Make("Floors", world, Vector3.zero);
        FloorManager floorManager = floors.AddComponent<FloorManager>();
        // The floor manager and GameManager share one array, so filling gm.FloorObjects in the
        // loop fills floorManager.Floors too.
        gm.FloorObjects = floorManager.Floors = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Floors are placed 40 apart along z: Floor0 at 0, Floor1 at 40 and Floor2 at 80. The
            // trailing gameObject turns the added renderer back into its object for the array.
            gm.FloorObjects[i] = Make("Floor" + i, floors, new Vector3(0, 0, i * 40)).AddComponent<MeshRenderer>().gameObject;
        }
        GameObject water = Make("Water", world, new Vector3(0, -1, 0));
        var vertices = new List<Vector3>();
        for (int i = 0; i < 16; i++)
        {
            // A 4 by 4 grid of 16 points: x is i % 4 and z is the integer i / 4. So i = 6 gives
            // (2, 0, 1) and i = 15 gives (3, 0, 3).
            vertices.Add(new Vector3(i % 4, 0, i / 4));
        }
        // The vertices go onto the mesh the filter already holds, before FacetedWater is added.
        water.AddComponent<MeshFilter>().sharedMesh.vertices = vertices.ToArray();
        water.AddComponent<FacetedWater>();
        gm.PrimaryBallFolllowerObject = Make("LeadBallMarker", world, Vector3.zero);
        gm.PrimaryBallFolllowerObject.AddComponent<MeshRenderer>();
        gm.PrimaryBallFolllowerObject.AddComponent<PrimaryBallFolllower>();
        gm.FinishObject = Make("FinishLine", world, Vector3.zero);
        // The finish line is on its own Finish layer, looked up here rather than with the other
        // two layers at the start.
        gm.FinishObject.layer = LayerMask.NameToLayer("Finish");
        BoxCollider line = gm.FinishObject.AddComponent<BoxCollider>();
        line.isTrigger = true;
        // A thin trigger, 10 wide across x and 0.5 deep in z.
        line.size = new Vector3(10, 1, 0.5f);
        gm.FinishObject.AddComponent<MeshRenderer>();

        GameObject canvas = Make("Canvas", null, Vector3.zero);
        // The canvas is the second root Host.Screen walks.
        shown.Add(canvas);
        gm.CurrentLevelText = Text<Text>("Level", canvas, "");
        gm.PostLevelText = Text<Text>("NextLevel", canvas, "");
        gm.StageProgressImage = Make("Progress", canvas, Vector3.zero).AddComponent<Image>();
        // The field holds the object, not the text component, hence the trailing gameObject.
        gm.ComboDetailsUI = Text<TextMeshProUGUI>("Combo", canvas, "").gameObject;
        gm.FeverModeUI = Make("FeverMode", canvas, Vector3.zero);
        GameObject feverBanner = Make("Banner", gm.FeverModeUI, Vector3.zero);
        Make("Fill", feverBanner, Vector3.zero).AddComponent<Image>();
        // Host.Screen prints FEVER! only while FeverMode and Banner are both active, because Show
        // stops at any inactive object.
        Text<Text>("FeverText", feverBanner, "FEVER!");
        gm.FeverRingUI = Make("FeverRing", canvas, Vector3.zero);
        gm.FeverInnerRingImg = Make("InnerRing", gm.FeverRingUI, Vector3.zero).AddComponent<Image>();
        // Panel gives each of these settings and result objects an Animator, which is what makes
        // Host.Screen treat them as panels.
        gm.AudioSettingsUI = Panel("AudioSettings", canvas);
        // The button starts with no sprite, and its AudioUI is given the two sprites. Host's sound
        // click calls Toggle on it through this field.
        soundButton = Button("SoundButton", gm.AudioSettingsUI, null).gameObject;
        AudioUI audioUI = soundButton.AddComponent<AudioUI>();
        audioUI.Audio = Sprite("Audio");
        audioUI.NoAudio = Sprite("NoAudio");
        gm.VibrationSettingsUI = Panel("VibrationSettings", canvas);
        // Built like the sound button, with a VibrationUI holding its own two sprites.
        vibrationButton = Button("VibrationButton", gm.VibrationSettingsUI, null).gameObject;
        VibrationUI vibrationUI = vibrationButton.AddComponent<VibrationUI>();
        vibrationUI.Vibrate = Sprite("Vibrate");
        vibrationUI.DoNotVibrate = Sprite("DoNotVibrate");
        gm.ResutltUI = Panel("ResultPanel", canvas);
        gm.ResultBoxMessageUI = Text<Text>("ResultMessage", gm.ResutltUI, "");
        // The Next button is stored in no field; Host's replay click calls GameManager.RePlay
        // directly.
        Button("NextButton", gm.ResutltUI, Sprite("Next"));
        gm.ResultGameOverMenuUI = Panel("GameOverPanel", canvas);
        gm.ResultGameOverMenuUIMessage = Text<Text>("GameOverMessage", gm.ResultGameOverMenuUI, "");
        // The counter starts at 5 and is handed to CountDownController as its Count text.
        gm.ResultGameOverMenuUICounter = Text<Text>("Counter", gm.ResultGameOverMenuUI, "5");
        gm.ResultGameOverMenuUI.AddComponent<CountDownController>().Count = gm.ResultGameOverMenuUICounter;
        Button("ContinueButton", gm.ResultGameOverMenuUI, Sprite("WatchVideo")).gameObject.AddComponent<WatchVideoToConinou>();
        // Only the skip button's Image is kept on GameManager.
        gm.ResultGameOverMenuUIButton = Button("SkipButton", gm.ResultGameOverMenuUI, Sprite("Skip"));
    }
}
