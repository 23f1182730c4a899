/*
 * Drives a level in which this object, carrying the player spheres, moves forward along z in
 * LateUpdate while FixedUpdate spawns power-ups and obstacles ahead of it at LastSpanPoint until
 * MaxSpawning items exist, then places the finish. Other scripts report events through the public
 * methods: combo hits and breaks feed the fever state, and sphere removals keep AllSherePlayers
 * ordered with the lead ball at index 0. Reaching the finish adds to the score and to a numerator
 * that is compared against a denominator built up as power-ups spawn. When the last sphere is
 * gone, GameOver picks one of three result panels. The replay paths either rebuild everything
 * through InitialiseGame or rewind this object and hand out fresh spheres. Level, high score and
 * the vibration flag persist in PlayerPrefs.
 */
using SuperMaxim.Messaging;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// PlayerPosition is the target MoveTheInitialBall pulls the lead sphere toward, comparing
    /// local positions.
    /// </summary>
    public GameObject PlayerPosition, StaticObjectFOrCollection, FloorObject, PillerObject;
    /// <summary>
    /// Prefab pools picked at random by the Spawn methods, one pool per spawner; AdvancedObst and
    /// ActualObstacles prefabs need an ObstacleSpawnDistanceCalculation component, because their
    /// spawners read minimumDistanceApart from it.
    /// </summary>
    public GameObject[] PowerUps, ObstacleSets, VariableObstacleSet, SpinableObstacles, AdvancedObst, ActualObstacles;

    public GameObject ResultGameOverMenuUI;
    public GameObject StartContentObject;
    public GameObject PrimaryBallFolllowerObject;
    public Text ResultGameOverMenuUIMessage;
    public Text ResultGameOverMenuUICounter;
    public Image ResultGameOverMenuUIButton;
    /// <summary>
    /// LastSpanPoint is the world z where the next spawned item goes; every spawner places at or
    /// past it and then pushes it forward, and FixedUpdate compares it with this object's z to
    /// decide whether to spawn more.
    /// </summary>
    private float LastSpanPoint, lastFloorSpawnPoint, lastPillerSpawnPoint;
    /// <summary>
    /// Spawned objects are tracked here so the replay and continue paths can destroy them;
    /// destroyed entries can stay in AllObstacleSets, so code that reads it checks for null.
    /// </summary>
    private List<GameObject> AllPowerUps, AllObstacleSets, AllFloors, AllPillers;
    /// <summary>
    /// Live spheres, with the lead ball at index 0; the removal methods and FixedUpdate drop
    /// destroyed entries, and an empty list during play leads to GameOver.
    /// </summary>
    public List<GameObject> AllSherePlayers;
    private GameObject navMeshSurface;
    public GameObject Sphere, FinishObject;
    public Image StageProgressImage;
    public Text PostLevelText, CurrentLevelText;
    public TextMesh FinishBallCount, HighScoreTextMesh;
    public TextMesh ResultBallValidationCountNumerator, ResultBallValidationCountDenominator;
    /// <summary>
    /// The denominator grows by multiples of perBallCount as power-ups spawn, and the numerator
    /// grows by perBallCount for each SphersReachedFinishLine call; the level counts as passed when
    /// numerator &gt;= denominator.
    /// </summary>
    private int ResultBallValidationCountNumeratorValue, ResultBallValidationCountDenominatorValue;
    public GameObject ResutltUI, Celebration;
    public Text ResultBoxMessageUI;
    public GameObject[] FloorObjects;
    /// <summary>
    /// True while this object rewinds after a continue; LateUpdate then runs its rewind branch and
    /// calls ContinueGame when the rewind ends.
    /// </summary>
    private bool isStageRevesingForGameContinuation;
    /// <summary>
    /// MaxSpawning is the per-level count of spawned items, obstacles and power-ups alike, before
    /// the finish is placed; AlreadySpawned counts toward it.
    /// </summary>
    private int currentLevel, MaxSpawning, AlreadySpawned;
    private bool gameFinished, gameStarted;
    /// <summary>
    /// Set by FinishedGame; it decides between the completed and failed outcomes in GameOver,
    /// ShowResults and the replay paths.
    /// </summary>
    public bool ballEnteredFinished;
    /// <summary>
    /// Scales movement outside normal play: it decays from 1 toward 0 after the game ends and
    /// climbs from -2.5 to 0 during the rewind.
    /// </summary>
    private float panWhenGameNotPlayingSpeed;
    /// <summary>
    /// Index into every two-entry palette array below; WatchVideoToConinou reads it too.
    /// </summary>
    public int ColorIndex;

    /// <summary>
    /// Channel values from 0 to 255, one entry per ColorIndex, divided by 255 when built into a
    /// Color; for ColorIndex 1 the _p set gives (255,186,56)/255. The _p set colors most UI, the _o
    /// set colors the score texts and the break outline, and the _f set colors the floors.
    /// </summary>
    public int[] red_p = {88,255},
    green_p = {153,186},
    blue_p = {255,56};
    public int[] red_o = {243,125},
    green_o = {57,229},
    blue_o = {81,86};
    public int[] red_f = {97,211},
    green_f = {200,110},
    blue_f = {59,255};

    public TextMesh HighScoreHeading, HighScoreValue, ScoreHeading, ScoreValue, TapToPlay;
    public SpriteRenderer StartImage, DrageImg, HandImg;

    /// <summary>
    /// Points each arriving sphere adds to the numerator, and the unit of every denominator
    /// increment.
    /// </summary>
    private const int perBallCount = 10;

    public GameObject VibrationSettingsUI, ComboDetailsUI, FeverModeUI,FeverRingUI,AudioSettingsUI,FeverModeParticleSystem;
    public Image FeverInnerRingImg;
    private int comboValue;
    public bool feverMode;
    /// <summary>
    /// Time.time at fever start; FixedUpdate drains the ring from this value and ends fever after 5
    /// seconds.
    /// </summary>
    private float feverModeTimeStarter;
    /// <summary>
    /// Multiplies forward speed in LateUpdate during play.
    /// </summary>
    public float speedRelativeToLevel;

    /// <summary>
    /// Base gap added to LastSpanPoint after each spawn; cameraBuffDistance is how far ahead of
    /// this object content is kept spawned.
    /// </summary>
    private float spawnBfferDistance = 3f;
    private float cameraBuffDistance = 40f;
    private float obstacleBuffDistance = 2f;
    private float floorBufferDistance = 3.16f;
    private float PillerBuffer = 34f;

    /// <summary>
    /// Keeps this object across scene loads and creates the tracking lists before Start, since
    /// InitialiseGame and the spawners add to them.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Application.targetFrameRate = 300;
        AllPowerUps = new List<GameObject>();
        AllObstacleSets = new List<GameObject>();
        AllSherePlayers = new List<GameObject>();
        AllFloors = new List<GameObject>();
        ColorIndex = Random.Range(0, red_p.Length);
        ColorIndex = 1;

        // The score text is read back with int.Parse by FinishedGame and GameOver, so it must hold
        // digits.
        FinishBallCount.text = "00";
        speedRelativeToLevel = 1;
    }
    // Start is called before the first frame update
    void Start()
    {
        InitialiseGame();
    }

    /// <summary>
    /// Each call while comboValue is below 2 outside fever raises the combo and shows its label;
    /// the call that finds it at 2 starts fever instead. Example: three calls in a row give Combo
    /// 1, Combo 2, then fever with comboValue back at 0. Calls during fever change nothing.
    /// </summary>
    public void IncreaseComboValue()
    {
        if (comboValue < 2  && !feverMode)
        {
            // Deactivating and then activating restarts the label object's enable cycle, so it is
            // shown afresh on every hit.
            ComboDetailsUI.SetActive(false);
            ComboDetailsUI.SetActive(true);
            comboValue++;
            ComboDetailsUI.GetComponent<TextMeshProUGUI>().text = "Combo " + comboValue;
            ComboDetailsUI.GetComponent<TextMeshProUGUI>().outlineColor = new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);
        }
        else
        {
            if (!feverMode)
            {
                feverMode = true;
                // Start time for the 5 second fever countdown and ring drain in FixedUpdate.
                feverModeTimeStarter = Time.time;
                FeverModeUI.SetActive(true);
                for (int i = 0; i < AllSherePlayers.Count; i++)
                {
                    // Destroyed spheres and spheres without a SphereController are skipped.
                    if (AllSherePlayers[i] != null && AllSherePlayers[i].GetComponent<SphereController>() != null)
                    {
                        AllSherePlayers[i].GetComponent<SphereController>().FeverModeChange(feverMode);
                    }
                }
                comboValue = 0;
            }
        }
    }

    /// <summary>
    /// The Break label, in the _o color, shows only when a combo was running; either way comboValue
    /// returns to 0, and FixedUpdate then drains the fever ring toward empty.
    /// </summary>
    public void ComboBreak()
    {
        if (comboValue > 0)
        {
            ComboDetailsUI.GetComponent<TextMeshProUGUI>().text = "Break";
            ComboDetailsUI.SetActive(false);
            ComboDetailsUI.SetActive(true);
            comboValue = 0;
            ComboDetailsUI.GetComponent<TextMeshProUGUI>().outlineColor = new Color(red_o[ColorIndex]/255f, green_o[ColorIndex]/255f, blue_o[ColorIndex]/255f, 255 / 255f);
        }
        else
        {
            comboValue = 0;
        }
    }

    /// <summary>
    /// Applies the palette picked by ColorIndex to the floors, camera background and UI.
    /// InitialiseGame calls it, so a ColorIndex changed after a completed level shows on the
    /// rebuilt level.
    /// </summary>
    private void ChangeColor()
    {
        for (int i = 0; i < FloorObjects.Length; i++)
        {
            FloorObjects[i].GetComponent<MeshRenderer>().material.color = new Color(red_f[ColorIndex]/255f,green_f[ColorIndex]/255f , blue_f[ColorIndex]/255f);
        }
        // Random.value exceeds 0.05 about 95% of the time, so the background usually takes the _p
        // color and only rarely the _o color.
        if (Random.value > 0.05f)
        {
            Camera.main.backgroundColor = new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);
        }
        else
        {
            Camera.main.backgroundColor = new Color(red_o[ColorIndex]/255f, green_o[ColorIndex]/255f, blue_o[ColorIndex]/255f, 255 / 255f);
        }

       
        
       
        ComboDetailsUI.GetComponent<TextMeshProUGUI>().outlineColor = new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);
        
        // Expects FeverModeUI's first child to have a first child with an Image.
        FeverModeUI.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().color = new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);

        HighScoreHeading.color =  new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);

        HighScoreValue.color =  new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);

        DrageImg.color = new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);
        FeverInnerRingImg.color = new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);

        HandImg.color = new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);

        CurrentLevelText.color = new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);

        PostLevelText.color =  new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);

        ResultBallValidationCountNumerator.color = new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);

        ResultBallValidationCountDenominator.color = new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);

        ResultBoxMessageUI.color = new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);
        
        

        ScoreValue.color = new Color(red_o[ColorIndex]/255f, green_o[ColorIndex]/255f, blue_o[ColorIndex]/255f, 255 / 255f);
        ScoreHeading.color = new Color(red_o[ColorIndex]/255f, green_o[ColorIndex]/255f, blue_o[ColorIndex]/255f, 255 / 255f);
        TapToPlay.color = new Color(red_o[ColorIndex]/255f, green_o[ColorIndex]/255f, blue_o[ColorIndex]/255f, 255 / 255f);
        StartImage.color = new Color(red_o[ColorIndex]/255f, green_o[ColorIndex]/255f, blue_o[ColorIndex]/255f, 255 / 255f);
        ResultGameOverMenuUICounter.color = new Color(red_o[ColorIndex]/255f, green_o[ColorIndex]/255f, blue_o[ColorIndex]/255f, 255 / 255f);

        ResultGameOverMenuUIButton.color = new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f, 255 / 255f);

        // The Color is built without alpha, so the constructor gives alpha 1.
        PrimaryBallFolllowerObject.GetComponent<PrimaryBallFolllower>().Initialise(new Color(red_p[ColorIndex]/255f, green_p[ColorIndex]/255f, blue_p[ColorIndex]/255f));

        

    }

    /// <summary>
    /// Vibrates only while the PlayerPrefs key Vibrate is 0, which is also its value when unset;
    /// versions 0 to 3 pick the pattern, and any other value does nothing.
    /// </summary>
    public void HapticFeedBack(int version)
    {
        if(PlayerPrefs.GetInt("Vibrate", 0) == 0)
        {
            switch (version)
            {
                case 0:
                    Vibration.VibratePeek();
                    break;
                case 1:
                    Vibration.VibratePop();
                    break;
                case 2:
                    Vibration.VibrateNope();
                    break;
                case 3:
                    Vibration.Vibrate();
                    break;
                default:
                    break;
            }
            
        }
    }

    /// <summary>
    /// Sets the spawn count and speed for the given fever state, tells AudioManager, and plays or
    /// stops the fever particles. Up to level 100 the count is 20 + level / 2 with integer
    /// division, so level 30 gives 35; above 100 it is 70 + (level - 100) / 5, so level 150 gives
    /// 80.
    /// </summary>
    public void ChangeSpeedLevelBasedOnFeverMode(bool feverMode)
    {
        AudioManager.Instance.FeverModeChange(feverMode);
        if (feverMode == true)
        {
            if (currentLevel <= 100)
            {
                MaxSpawning = 20 + currentLevel / 2;
                speedRelativeToLevel = 1f + currentLevel / 400f;
            }
            else
            {
                MaxSpawning = 70 + (currentLevel - 100) / 5;
                speedRelativeToLevel = 1.25f + (currentLevel - 100) / 10000f;
            }
            speedRelativeToLevel =speedRelativeToLevel*1.5f;
            speedRelativeToLevel = 1f;
            FeverModeParticleSystem.GetComponent<ParticleSystem>().Play();
        }
        else
        {
            if (currentLevel <= 100)
            {
                MaxSpawning = 20 + currentLevel / 2;
                speedRelativeToLevel = 1f + currentLevel / 400f;
            }
            else
            {
                MaxSpawning = 70 + (currentLevel - 100) / 5;
                speedRelativeToLevel = 1.25f + (currentLevel - 100) / 10000f;
            }
            
            speedRelativeToLevel=.5f;
            FeverModeParticleSystem.GetComponent<ParticleSystem>().Stop();
        }
        
    }

    /// <summary>
    /// Resets to the pre-start state: this object back at its start position, start UI shown,
    /// finish hidden, spawn cursor at z 20, level loaded, result counters zeroed, and three fresh
    /// spheres parented here. The replay paths destroy all tracked objects before calling it.
    /// </summary>
    private void InitialiseGame()
    {

        // Asks the shared manager instance to load ads and resets the fever audio before the level
        // is built.
        TelvorixManager.Instance.LoadAllAds();
        AudioManager.Instance.FeverModeChange(false);
        
        ChangeColor();
        transform.position = new Vector3(0f, 18.06f, -2.65f);
        StartContentObject.SetActive(true);
        FinishObject.SetActive(false);
        ComboDetailsUI.SetActive(false);
        FeverModeUI.SetActive(false);
        FeverRingUI.SetActive(false);
        panWhenGameNotPlayingSpeed = 1;
        // Spawning starts at z 20; the SpawnPowerUp call below puts the first power-up there and
        // moves the cursor on.
        LastSpanPoint = 20;
        lastFloorSpawnPoint = -7;
        lastPillerSpawnPoint = 0;
        isStageRevesingForGameContinuation = false;
        SpawnPowerUp();
        ResutltUI.GetComponent<Animator>().SetBool("Present", false);
        ResultGameOverMenuUI.GetComponent<Animator>().SetBool("Present", false);
        Celebration.SetActive(false);

        // The level persists under the Level key and starts at 1 when unset.
        currentLevel = PlayerPrefs.GetInt("Level", 1);
        TelvorixManager.Instance.SetGaStartLevel(currentLevel);
        
        CurrentLevelText.text = currentLevel.ToString();
        PostLevelText.text = (currentLevel+1).ToString();

        

        // Max Spawning and Speed Relative to Levels
        if (currentLevel <= 100)
        {
            // Integer division: level 40 gives 20 + 2 = 22, with speed 0.5 + 0.08 = 0.58.
            MaxSpawning = 20 + currentLevel / 20;
            speedRelativeToLevel = .5f + currentLevel / 500f;
        }
        else
        {
            MaxSpawning = 25 + currentLevel  / 50;
            speedRelativeToLevel = .7f;
        }
        AlreadySpawned = 0;
        gameStarted = false;
        
        
        ballEnteredFinished = false;
        gameFinished = false;
        feverMode = false;
        // The settings panels show before the run starts and StartGame hides them again.
        VibrationSettingsUI.GetComponent<Animator>().SetBool("Present", true);
        AudioSettingsUI.GetComponent<Animator>().SetBool("Present", true);
        comboValue = 0;
        StageProgressImage.fillAmount = 0;
        // D2 pads to two digits, so a stored high score of 7 shows as 07; FinishedGame compares
        // against this text.
        HighScoreTextMesh.text = PlayerPrefs.GetInt("HighScore", 0).ToString("D2");



       
        ResultBallValidationCountDenominatorValue = 0;
        ResultBallValidationCountNumeratorValue = 0;

        ResultBallValidationCountDenominator.text = "/" + ResultBallValidationCountDenominatorValue.ToString("D2");

        ResultBallValidationCountNumerator.text = ResultBallValidationCountNumeratorValue.ToString();




        // Sphere 0 is the centred lead with X and Z frozen; spheres 1 and 2 sit 0.7 to either side
        // and 0.8 further back in world z. StartGame later takes entries 1 and 2 out of the list.
        for (int i = 0; i < 3; i++)
        {
            GameObject tempSphere = Instantiate(Sphere);
            tempSphere.transform.parent = transform;
            if (i == 1)
            {
                tempSphere.transform.localPosition = new Vector3(-.7f, -3.023695f, 17.96535f);
                tempSphere.transform.position -= Vector3.forward * .8f;
            }
            else if (i == 2)
            {
                tempSphere.transform.localPosition = new Vector3(.7f, -3.023695f, 17.96535f);
                tempSphere.transform.position -= Vector3.forward * .8f;
            }
            else
            {
                tempSphere.transform.localPosition = new Vector3(0f, -3.023695f, 17.96535f);
                tempSphere.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            }

            AllSherePlayers.Add(tempSphere);
            // Runs once per sphere and recomputes MaxSpawning and speedRelativeToLevel for the
            // non-fever state, so the values that stay come from that method rather than from the
            // block above.
            ChangeSpeedLevelBasedOnFeverMode(false);
        }
    }

    /// <summary>
    /// Drops the sphere from the list, re-seats the lead and destroys the sphere. The current
    /// lead's position is noted first. After the removal, the new index 0 is pinned (agent off, X
    /// and Z frozen, y at 0.5) and swaps places with whichever remaining sphere is nearest the
    /// noted spot, so the lead ends where the old lead was or as close to it as any ball.
    /// </summary>
    public void DestroySphere(GameObject SphereObject)
    {
        for (int i = 0; i < AllSherePlayers.Count; i++)
        {
            if (AllSherePlayers[i] == null)
            {
                AllSherePlayers.RemoveAt(i);
            }
        }
        Vector3 spherePosition = Vector3.zero;
        if (AllSherePlayers.Count > 0) {
            // Read before Remove, so when the removed sphere was the lead this is its own
            // position.
            spherePosition = AllSherePlayers[0].transform.position; 
            AllSherePlayers.Remove(SphereObject);
        }
        if (AllSherePlayers.Count>0)
        {
            AllSherePlayers[0].GetComponent<NavMeshAgent>().enabled = false;
            AllSherePlayers[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            AllSherePlayers[0].transform.position = new Vector3(AllSherePlayers[0].transform.position.x, .5f, AllSherePlayers[0].transform.position.z);
            float distance = Vector3.Distance(spherePosition, AllSherePlayers[0].transform.position);
            GameObject currentInitialBall = AllSherePlayers[0];
            for (int i = 1; i < AllSherePlayers.Count; i++)
            {
                float tempDistance = Vector3.Distance(spherePosition, AllSherePlayers[i].transform.position);
                if (distance > tempDistance)
                {
                    distance = tempDistance;
                    currentInitialBall = AllSherePlayers[i];
                }
            }
            // Example: with the nearest ball at (1,0.5,10) and index 0 at (0,0.5,8), index 0 moves
            // to (1,0.5,10) and the other ball to (0,0.5,8).
            spherePosition = AllSherePlayers[0].transform.position;
            if (currentInitialBall != AllSherePlayers[0])
            {
                AllSherePlayers[0].transform.position = currentInitialBall.transform.position;
                currentInitialBall.transform.position = spherePosition;
            }
        }
        Destroy(SphereObject);
    }
    /// <summary>
    /// Does the same list update and lead re-seat as DestroySphere, but only when more than one
    /// sphere remains, and it leaves the object alive; it then runs FinishedGame, adding
    /// currentLevel to the score.
    /// </summary>
    public void RemoveSphere(GameObject SphereObject)
    {
        for (int i = 0; i < AllSherePlayers.Count; i++)
        {
            if (AllSherePlayers[i] == null)
            {
                AllSherePlayers.RemoveAt(i);
            }
        }
        Vector3 spherePosition = Vector3.zero;
        if (AllSherePlayers.Count > 0) {
            spherePosition = AllSherePlayers[0].transform.position; 
            AllSherePlayers.Remove(SphereObject);
        }
        if (AllSherePlayers.Count > 1)
        {
            AllSherePlayers[0].GetComponent<NavMeshAgent>().enabled = false;
            AllSherePlayers[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            AllSherePlayers[0].transform.position = new Vector3(AllSherePlayers[0].transform.position.x, .5f, AllSherePlayers[0].transform.position.z);
            float distance = Vector3.Distance(spherePosition, AllSherePlayers[0].transform.position);
            GameObject currentInitialBall = AllSherePlayers[0];
            for (int i = 1; i < AllSherePlayers.Count; i++)
            {
                if (AllSherePlayers[i] != null) {
                    float tempDistance = Vector3.Distance(spherePosition, AllSherePlayers[i].transform.position);
                    if (distance > tempDistance)
                    {
                        distance = tempDistance;
                        currentInitialBall = AllSherePlayers[i];
                    }
                }
            }
            spherePosition = AllSherePlayers[0].transform.position;
            if (currentInitialBall != AllSherePlayers[0])
            {
                AllSherePlayers[0].transform.position = currentInitialBall.transform.position;
                currentInitialBall.transform.position = spherePosition;
            }
        }
        FinishedGame();
    }

    /// <summary>
    /// Does the same list update and re-seat as RemoveSphere, but changes no score and leaves the
    /// object alive.
    /// </summary>
    public void RemoveSphereBeforeDestroy(GameObject SphereObject)
     {
        for (int i = 0; i < AllSherePlayers.Count; i++)
        {
            if (AllSherePlayers[i] == null)
            {
                AllSherePlayers.RemoveAt(i);
            }
        }
        Vector3 spherePosition = Vector3.zero;
        if (AllSherePlayers.Count > 0) {
            spherePosition = AllSherePlayers[0].transform.position; 
            AllSherePlayers.Remove(SphereObject);
        }
        if (AllSherePlayers.Count > 1)
        {
            AllSherePlayers[0].GetComponent<NavMeshAgent>().enabled = false;
            AllSherePlayers[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            AllSherePlayers[0].transform.position = new Vector3(AllSherePlayers[0].transform.position.x, .5f, AllSherePlayers[0].transform.position.z);
            float distance = Vector3.Distance(spherePosition, AllSherePlayers[0].transform.position);
            GameObject currentInitialBall = AllSherePlayers[0];
            for (int i = 1; i < AllSherePlayers.Count; i++)
            {
                if (AllSherePlayers[i] != null) {
                    float tempDistance = Vector3.Distance(spherePosition, AllSherePlayers[i].transform.position);
                    if (distance > tempDistance)
                    {
                        distance = tempDistance;
                        currentInitialBall = AllSherePlayers[i];
                    }
                }
            }
            spherePosition = AllSherePlayers[0].transform.position;
            if (currentInitialBall != AllSherePlayers[0])
            {
                AllSherePlayers[0].transform.position = currentInitialBall.transform.position;
                currentInitialBall.transform.position = spherePosition;
            }
        }
    }

    public void ButtonPress()
    {
        Debug.Log("Pressed");
    }
    /// <summary>
    /// Rebuilds the level. After a failed run it keeps the level and clears the score text; after a
    /// run that reached the finish it saves the next level and picks a different palette. All
    /// tracked objects are destroyed and their lists replaced before InitialiseGame fills them
    /// again.
    /// </summary>
    public  void ReplayAfterIntersitialAd()
    {
        Debug.Log("Point4");
        if (!ballEnteredFinished)
        {
            FinishBallCount.text = "00";
        }
        else
        {
            PlayerPrefs.SetInt("Level", ++currentLevel);
            int tempColorIndex = ColorIndex;
            // With two-entry palettes this loop always ends on the other index, flipping 0 and 1.
            while(ColorIndex==tempColorIndex)
            ColorIndex = Random.Range(0, red_p.Length);
        }
        transform.position = new Vector3(0f, 18.06f, -2.65f);
        for (int i = 0; i < AllSherePlayers.Count; i++)
        {
            Destroy(AllSherePlayers[i]);
        }
        AllSherePlayers = new List<GameObject>();
        for (int i = 0; i < AllPowerUps.Count; i++)
        {
            Destroy(AllPowerUps[i]);
        }
        AllPowerUps = new List<GameObject>();
        for (int i = 0; i < AllObstacleSets.Count; i++)
        {
            Destroy(AllObstacleSets[i]);
        }
        AllObstacleSets = new List<GameObject>();
        for (int i = 0; i < AllFloors.Count; i++)
        {
            Destroy(AllFloors[i]);
        }
        AllFloors = new List<GameObject>();

        comboValue = 0;
        InitialiseGame();
        AdManager.manager.ShowBannerVideoBtAd();
    }
    /// <summary>
    /// Only requests the interstitial; this method does not call ReplayAfterIntersitialAd, which
    /// holds the rebuild.
    /// </summary>
    public void RePlay()
    {
        Debug.Log("Point2");
        TelvorixManager.Instance.ShowIntersitialAd();
    }

    

    /// <summary>
    /// Runs once per level. Entry 1 is removed twice, which takes out both side spheres and leaves
    /// only the lead in the list; each removed sphere is switched to followBall, the settings
    /// panels slide out and the fever ring appears.
    /// </summary>
    public void StartGame()
    {
        
        if (!gameStarted)
        {
            for (int i = 1; i < 3; i++)
            {
                GameObject tempPlayer = AllSherePlayers[1];
                AllSherePlayers.Remove(tempPlayer);
                tempPlayer.GetComponent<SphereController>().followBall();
            }
            gameStarted = true;
            VibrationSettingsUI.GetComponent<Animator>().SetBool("Present", false);
            AudioSettingsUI.GetComponent<Animator>().SetBool("Present", false);
            FeverRingUI.SetActive(true);
        }  
    }

    /// <summary>
    /// Moves the lead sphere toward PlayerPosition at 30 units per second, only while play is
    /// running.
    /// </summary>
    public void MoveTheInitialBall()
    {
        if (!gameFinished)
        {
            if (gameStarted && AllSherePlayers.Count > 0 && AllSherePlayers[0] != null)
            {
                AllSherePlayers[0].transform.localPosition = Vector3.MoveTowards(AllSherePlayers[0].transform.localPosition, PlayerPosition.transform.localPosition, Time.deltaTime * 15 * 2);
            }
        }
    }

    /// <summary>
    /// Moves this object. During play it advances while the finish is inactive or still more than
    /// 2.65 ahead; a Lerp toward a point 3 ahead with t = deltaTime * 3 * speed moves 9 * speed *
    /// deltaTime, so at speed 0.5 and 60 fps it moves 0.075 per frame.
    /// </summary>
    private void LateUpdate()
    {
        if (!isStageRevesingForGameContinuation)
        {
            if (!gameFinished)
            {
                if ((FinishObject.activeSelf == false && gameStarted == true) || (FinishObject.activeSelf == true && FinishObject.transform.position.z > transform.position.z + 2.65f && gameStarted == true))
                {
                    transform.position = Vector3.Lerp(transform.position, transform.position + Vector3.forward * 3, Time.deltaTime * 3 * speedRelativeToLevel);
                }
            }
            else
            {
                if ((FinishObject.activeSelf == false && gameStarted == true) || (FinishObject.activeSelf == true && FinishObject.transform.position.z > transform.position.z + 2.65f && gameStarted == true))
                {
                    // After the game ends the same condition applies, but each frame moves
                    // panWhenGameNotPlayingSpeed * deltaTime and the factor falls by
                    // fixedDeltaTime / 50; with fixedDeltaTime 0.02 it goes from 1 to 0 in 2500
                    // frames.
                    transform.position = Vector3.Lerp(transform.position, transform.position + Vector3.forward * 1f * panWhenGameNotPlayingSpeed, Time.deltaTime * 1);
                    if (panWhenGameNotPlayingSpeed > 0)
                    {
                        panWhenGameNotPlayingSpeed = panWhenGameNotPlayingSpeed - (Time.fixedDeltaTime / 50);
                    }
                    else
                    {
                        panWhenGameNotPlayingSpeed = 0;
                    }
                }
            }
            
        }
        else {
            // Rewind: starting from -2.5, the factor moves this object back 7.5 * factor *
            // deltaTime per frame and rises by fixedDeltaTime each frame; at 0 ContinueGame
            // resumes play, which takes 125 frames with fixedDeltaTime 0.02.
            transform.position = Vector3.Lerp(transform.position, transform.position + Vector3.forward * panWhenGameNotPlayingSpeed*7.5f, Time.deltaTime * 1);
                    if (panWhenGameNotPlayingSpeed < 0)
                    {
                        panWhenGameNotPlayingSpeed = panWhenGameNotPlayingSpeed + (Time.fixedDeltaTime);
                    }
                    else
                    {
                        panWhenGameNotPlayingSpeed = 0;
                        ContinueGame();
                    }
        }
    }

     /// <summary>
     /// Resumes play after the rewind. It hides the results, zeroes the numerator but keeps the
     /// denominator built so far, reparents the spheres here with colliders enabled, and takes out
     /// the two side spheres the same way StartGame does.
     /// </summary>
     private void ContinueGame()
    {
        isStageRevesingForGameContinuation = false;
        panWhenGameNotPlayingSpeed = 1;
        ResutltUI.GetComponent<Animator>().SetBool("Present", false);
        ResultGameOverMenuUI.GetComponent<Animator>().SetBool("Present", false);
        Celebration.SetActive(false);
        FeverRingUI.SetActive(true);
        ResultBallValidationCountNumeratorValue = 0;
        
        ResultBallValidationCountDenominator.text = "/" + ResultBallValidationCountDenominatorValue.ToString("D2");

        ResultBallValidationCountNumerator.text = ResultBallValidationCountNumeratorValue.ToString();
        for (int i = 0; i < AllSherePlayers.Count; i++)
        {
            AllSherePlayers[i].transform.parent = transform;
            AllSherePlayers[i].GetComponent<SphereCollider>().enabled = true;
        }

        // Needs at least three spheres in the list, which InitialiseGameContinueing supplies.
        for (int i = 1; i < 3; i++)
            {
                GameObject tempPlayer = AllSherePlayers[1];
                AllSherePlayers.Remove(tempPlayer);
                tempPlayer.GetComponent<SphereController>().followBall();
            }
            gameStarted = true;
        gameFinished = false;
    }

    /// <summary>
    /// Starts the rewind by setting the flag and the negative pan factor that LateUpdate reads. It
    /// spawns three spheres laid out like InitialiseGame but with colliders off, detached and 20
    /// units further back, then destroys obstacles behind this object along with the power-ups.
    /// </summary>
    private void InitialiseGameContinueing()
    {
        isStageRevesingForGameContinuation = true;
        ResutltUI.GetComponent<Animator>().SetBool("Present", false);
        ResultGameOverMenuUI.GetComponent<Animator>().SetBool("Present", false);

        panWhenGameNotPlayingSpeed = -2.5f;
        FeverRingUI.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            GameObject tempSphere = Instantiate(Sphere);
            tempSphere.GetComponent<SphereCollider>().enabled = false;
            tempSphere.transform.parent = transform;
            if (i == 1)
            {
                tempSphere.transform.localPosition = new Vector3(-.7f, -3.023695f, 17.96535f);
                tempSphere.transform.position -= Vector3.forward * .8f;
            }
            else if (i == 2)
            {
                tempSphere.transform.localPosition = new Vector3(.7f, -3.023695f, 17.96535f);
                tempSphere.transform.position -= Vector3.forward * .8f;
            }
            else
            {
                tempSphere.transform.localPosition = new Vector3(0f, -3.023695f, 17.96535f);
                tempSphere.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            }
            // Detached so they stay put while this object moves back; ContinueGame reparents them.
            tempSphere.transform.parent = null;
            AllSherePlayers.Add(tempSphere);
            tempSphere.transform.position = tempSphere.transform.position - Vector3.forward * 20;
        }

        for (int i = 0; i < AllObstacleSets.Count; i++)
        {
            // Obstacles more than 2 units behind this object are destroyed but remain in the list
            // as destroyed references, which is why the check for null is there.
            if (AllObstacleSets[i] != null && AllObstacleSets[i].transform.position.z < transform.position.z - 2)
            {
                Destroy(AllObstacleSets[i]);
            }
        }

        for (int i = 0; i < AllPowerUps.Count; i++)
        {
            if (AllPowerUps[i] != null && AllPowerUps[i].transform.position.z < transform.position.z - 2)
            {
                Destroy(AllPowerUps[i]);
            }
        }


        for (int i = 0; i < AllPowerUps.Count; i++)
        {
            if (AllPowerUps[i] != null)
            {
                Destroy(AllPowerUps[i]);
            }
        }
    }

    /// <summary>
    /// When a sphere reached the finish but the numerator fell short of the denominator, the level
    /// is reported completed, advanced and rebuilt, as in ReplayAfterIntersitialAd. Every other
    /// case, a passed check included, rewinds and continues the current level.
    /// </summary>
    public void VideoAdWatchedSuccesfulForGameOver()
    {
        bool ResultValidationFlag = ResultBallValidationCountDenominatorValue <= ResultBallValidationCountNumeratorValue;
        if (ballEnteredFinished && !ResultValidationFlag)
        {
            TelvorixManager.Instance.SetGaLevelCompleted(currentLevel, int.Parse(FinishBallCount.text));
            PlayerPrefs.SetInt("Level", ++currentLevel);
            int tempColorIndex = ColorIndex;
            while(ColorIndex==tempColorIndex)
            ColorIndex = Random.Range(0, red_p.Length);
            transform.position = new Vector3(0f, 18.06f, -2.65f);
            for (int i = 0; i < AllSherePlayers.Count; i++)
            {
                Destroy(AllSherePlayers[i]);
            }
            AllSherePlayers = new List<GameObject>();
            for (int i = 0; i < AllPowerUps.Count; i++)
            {
                Destroy(AllPowerUps[i]);
            }
            AllPowerUps = new List<GameObject>();
            for (int i = 0; i < AllObstacleSets.Count; i++)
            {
                Destroy(AllObstacleSets[i]);
            }
            AllObstacleSets = new List<GameObject>();
            for (int i = 0; i < AllFloors.Count; i++)
            {
                Destroy(AllFloors[i]);
            }
            AllFloors = new List<GameObject>();

            comboValue = 0;
            InitialiseGame();
        }
        else
        {
            InitialiseGameContinueing();
        }
    }

    /// <summary>
    /// Adds currentLevel to the score and saves it as the high score if it beats the one shown; for
    /// example score 07 at level 12 becomes 19. The comparison parses HighScoreTextMesh, which
    /// InitialiseGame filled from PlayerPrefs.
    /// </summary>
    private void FinishedGame()
    {
        if (FinishBallCount != null)
        {
            FinishBallCount.text = (int.Parse(FinishBallCount.text) + currentLevel).ToString("D2");
            if (int.Parse(FinishBallCount.text) > int.Parse(HighScoreTextMesh.text))
            {
                HighScoreTextMesh.text = FinishBallCount.text;
                PlayerPrefs.SetInt("HighScore", int.Parse(HighScoreTextMesh.text));
            }
        }
        
        ballEnteredFinished = true;
        
        
        
    }

    /// <summary>
    /// Same addition as FinishedGame, with no high-score check and without marking the finish
    /// reached.
    /// </summary>
    public  void IncreaseScoreDuringFeverMode()
    {
        FinishBallCount.text = (int.Parse(FinishBallCount.text) + currentLevel).ToString("D2");
    }

    /// <summary>
    /// Each arriving sphere adds perBallCount, 10, to the numerator.
    /// </summary>
    public void SphersReachedFinishLine()
    {
        ResultBallValidationCountNumeratorValue += perBallCount;
        ResultBallValidationCountNumerator.text = ResultBallValidationCountNumeratorValue.ToString();
    }

    /// <summary>
    /// Acts once per run and only when no spheres remain. It reports completion or failure with the
    /// score, or with currentLevel when FinishBallCount is missing. It sets gameFinished, which
    /// moves LateUpdate into its slowing branch, and shows the results as passed when numerator
    /// &gt;= denominator.
    /// </summary>
    public void GameOver()
    {
        if (!gameFinished)
        {
            if (AllSherePlayers.Count <= 0)
            {
                if (FinishBallCount != null)
                {
                    if (ballEnteredFinished)
                    {
                        TelvorixManager.Instance.SetGaLevelCompleted(currentLevel, int.Parse(FinishBallCount.text));
                    }
                    else
                    {
                        TelvorixManager.Instance.SetGaLevelFail(currentLevel, int.Parse(FinishBallCount.text));
                    }
                }
                else
                {
                    if (ballEnteredFinished)
                    {
                        TelvorixManager.Instance.SetGaLevelCompleted(currentLevel, currentLevel);
                    }
                    else
                    {
                        TelvorixManager.Instance.SetGaLevelFail(currentLevel, currentLevel);
                    }
                }
                gameFinished = true;

                if (ResultBallValidationCountDenominatorValue <= ResultBallValidationCountNumeratorValue)
                {
                    ShowResults(true);
                }
                else
                {
                    ShowResults(false);
                }
            }
        }
        
    }

    /// <summary>
    /// Three outcomes: finish reached and passed shows ResutltUI with the celebration (index 0),
    /// finish reached but short shows the game-over menu with one message (index 1), and finish
    /// never reached shows it with another (index 2). Coroutines start only while this object is
    /// active, as StartCoroutine requires.
    /// </summary>
    private void ShowResults(bool isLevelPaased)
    {
        if (StartContentObject != null)
        {
            StartContentObject.SetActive(false);
        }
        if (ballEnteredFinished && isLevelPaased)
        {
            if (ResultBoxMessageUI != null)
            {
                ResultBoxMessageUI.text = "游戏通关";
                AudioManager.Instance.GameFinished();
            }
            if (!Celebration.activeInHierarchy)
            {
                Celebration.SetActive(true);
            }

            if (ResutltUI != null && gameObject.activeSelf)
            {
                StartCoroutine(ShowEndResult(0));
            }
        }
        else if (ballEnteredFinished && !isLevelPaased)
        {
            if (gameObject.activeSelf)
            {
                AudioManager.Instance.GameOver();
                StartCoroutine(ShowEndResult(1));
            }
        }
        else
        {
            if (gameObject.activeSelf)
            {
                AudioManager.Instance.GameOver();
                StartCoroutine(ShowEndResult(2));
            }
        }
    }

    /// <summary>
    /// Shows the chosen panel one second after ShowResults and hides the fever ring.
    /// </summary>
    IEnumerator ShowEndResult(int index)
    {
        yield return new WaitForSeconds(1);
        FeverRingUI.SetActive(false);

        if (index == 0)
        {
            if (ResutltUI != null)
            {
                ResultBoxMessageUI.text = "游戏通关";
                ResutltUI.GetComponent<Animator>().SetBool("Present", true);
                FeverRingUI.SetActive(false);
            }
        }
        else if (index == 1)
        {
            if (ResultGameOverMenuUI != null)
            {
                ResultGameOverMenuUIMessage.text = "跳到下一关";
                ResultGameOverMenuUI.GetComponent<Animator>().SetBool("Present", true);
                ResultGameOverMenuUI.SetActive(true);
            }
        }
        else
        {
            if (ResultGameOverMenuUI != null)
            {
                ResultGameOverMenuUIMessage.text = "游戏继续";
                ResultGameOverMenuUI.GetComponent<Animator>().SetBool("Present", true);
                ResultGameOverMenuUI.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Puts a random power-up at the cursor with x in -3.5 to 3.5, then moves the cursor 3 to 4
    /// units on.
    /// </summary>
    private void SpawnPowerUp()
    {
        GameObject newPowerUpObj = Instantiate(PowerUps[Random.Range(0, PowerUps.Length)]);
        newPowerUpObj.transform.position = new Vector3(Random.Range(-3.5f, 3.5f), newPowerUpObj.transform.position.y, LastSpanPoint);
        AllPowerUps.Add(newPowerUpObj);
        LastSpanPoint += spawnBfferDistance + Random.Range(0f,1f);
    }

    /// <summary>
    /// Prefabs 0 and 3 get the wide x range of 3.5 either side and all others 1.8 either side; the
    /// cursor then moves 3 to 5.5 units.
    /// </summary>
    private void SpawnOrdinaryObstacle()
    {
        int avaialableChoicity = 0;
        if (currentLevel < 10)
        {
            avaialableChoicity = 3;
        }
        else if (currentLevel < 15)
        {
            avaialableChoicity = 4;
        }
        else if (currentLevel < 30)
        {
            avaialableChoicity = 5;
        }
        else if (currentLevel < 45)
        {
            avaialableChoicity = 6;
        }
        else
        {
            avaialableChoicity = 7;
        }
        // Custom based
        if (avaialableChoicity > ObstacleSets.Length)
        {
            avaialableChoicity = VariableObstacleSet.Length - 1;
        }

        avaialableChoicity = VariableObstacleSet.Length - 1;
        int chosenObstacleIndex = Random.Range(0, avaialableChoicity);
        GameObject newObstacleObj = Instantiate(ObstacleSets[chosenObstacleIndex]);
        if (chosenObstacleIndex == 0 || chosenObstacleIndex == 3)
        {
            newObstacleObj.transform.position = new Vector3(Random.Range(-3.5f, 3.5f), newObstacleObj.transform.position.y, LastSpanPoint);
        }
        else
        {
            newObstacleObj.transform.position = new Vector3(Random.Range(-1.8f, 1.8f), newObstacleObj.transform.position.y, LastSpanPoint);
        }
        AllObstacleSets.Add(newObstacleObj);
        LastSpanPoint += spawnBfferDistance + Random.Range(0f, 2.5f);
    }

    /// <summary>
    /// Below level 50, Random.Range(0, 1) always yields 0; from level 50 it yields 0 or 1. The
    /// prefab's minimumDistanceApart is kept clear on both sides: with the cursor at 50 and a
    /// distance of 2, the obstacle sits at 52 and the cursor moves to 57 plus up to 2.5.
    /// </summary>
    private void SpawnAdvancedObst()
    {
        int avaialableChoicity = 0;
        if (currentLevel < 50)
        {
            avaialableChoicity = 1;
        }
        else
        {
            avaialableChoicity = 2;
        }
        if (avaialableChoicity > AdvancedObst.Length)
        {
            avaialableChoicity = AdvancedObst.Length - 1;
        }


        int chosenObstacleIndex = Random.Range(0, avaialableChoicity);
        GameObject newObstacleObj = Instantiate(AdvancedObst[chosenObstacleIndex]);
        newObstacleObj.transform.position = new Vector3(Random.Range(-3.9f, 3.9f), newObstacleObj.transform.position.y, LastSpanPoint + newObstacleObj.GetComponent<ObstacleSpawnDistanceCalculation>().minimumDistanceApart);
        AllObstacleSets.Add(newObstacleObj);
        LastSpanPoint += spawnBfferDistance + Random.Range(0f, 2.5f) + newObstacleObj.GetComponent<ObstacleSpawnDistanceCalculation>().minimumDistanceApart * 2;
    }

    /// <summary>
    /// Centred at x 0 with the same clearance rule as SpawnAdvancedObst, but with at most 0.5 of
    /// random extra gap.
    /// </summary>
    private void SpawnActualObst()
    {
        GameObject newObstacleObj = Instantiate(ActualObstacles[Random.Range(0, ActualObstacles.Length)]);
        newObstacleObj.transform.position = new Vector3(0, newObstacleObj.transform.position.y, LastSpanPoint + newObstacleObj.GetComponent<ObstacleSpawnDistanceCalculation>().minimumDistanceApart);
        AllObstacleSets.Add(newObstacleObj);
        LastSpanPoint += spawnBfferDistance + Random.Range(0f, .5f) + newObstacleObj.GetComponent<ObstacleSpawnDistanceCalculation>().minimumDistanceApart * 2;
    }

    /// <summary>
    /// Places the obstacle with x in -3.9 to 3.9 and moves the cursor 3 to 4 units.
    /// </summary>
    private void SpawnVariableObstacle()
    {
        int avaialableChoicity = 0;
        if (currentLevel < 5)
        {
            avaialableChoicity = 2;
        }
        else
        {
            avaialableChoicity = 3;
        }
        // Custom based
        if (avaialableChoicity > VariableObstacleSet.Length)
        {
            avaialableChoicity = VariableObstacleSet.Length - 1;
        }

        avaialableChoicity = VariableObstacleSet.Length - 1;
        int chosenObstacleIndex = Random.Range(0, avaialableChoicity);
        GameObject newObstacleObj = Instantiate(VariableObstacleSet[chosenObstacleIndex]);
        newObstacleObj.transform.position = new Vector3(Random.Range(-3.9f, 3.9f), newObstacleObj.transform.position.y, LastSpanPoint);
        AllObstacleSets.Add(newObstacleObj);
        LastSpanPoint += spawnBfferDistance + Random.Range(0f, 1f);
    }

    /// <summary>
    /// Spinnable obstacles get 2 extra units before and after: with the cursor at 30 the obstacle
    /// sits at 32 and the cursor moves to between 37 and 38.
    /// </summary>
    private void SpawnSpinableObstacle()
    {
        int avaialableChoicity = 0;
        if (currentLevel < 3)
        {
            avaialableChoicity = 1;
        }
        else if (currentLevel < 20)
        {
            avaialableChoicity = 2;
        }
        else if (currentLevel < 50)
        {
            avaialableChoicity = 3;
        }
        else
        {
            avaialableChoicity = 4;
        }

        // Custom based
        if (avaialableChoicity >= SpinableObstacles.Length)
        {
            avaialableChoicity = VariableObstacleSet.Length - 1;
        }

        avaialableChoicity = VariableObstacleSet.Length - 1;
        LastSpanPoint += 2;
        int chosenObstacleIndex = Random.Range(0, avaialableChoicity);
        GameObject newObstacleObj = Instantiate(SpinableObstacles[chosenObstacleIndex]);
        newObstacleObj.transform.position = new Vector3(Random.Range(-2.2f, 2.2f), newObstacleObj.transform.position.y, LastSpanPoint);
        AllObstacleSets.Add(newObstacleObj);
        LastSpanPoint += spawnBfferDistance + Random.Range(0f, 1f) + 2f;
    }

    /// <summary>
    /// Each physics step handles fever timing, spawning ahead and sphere cleanup, in that order.
    /// </summary>
    void FixedUpdate()
    {
        if (!feverMode)
        {
            // Outside fever the ring eases toward comboValue / 3 (0, 1/3 or 2/3) by deltaTime per
            // step and snaps to it once within 0.1.
            if (FeverInnerRingImg.fillAmount < (comboValue / 3f - .1f))
            {
                FeverInnerRingImg.fillAmount += Time.deltaTime;
            }
            else if (FeverInnerRingImg.fillAmount > (comboValue / 3f + .1f))
            {
                FeverInnerRingImg.fillAmount -= Time.deltaTime;
            }
            else
            {
                FeverInnerRingImg.fillAmount = comboValue / 3f;
            }
        }
        else
        {
            // During fever the ring drains from full to empty over 5 seconds.
            FeverInnerRingImg.fillAmount = (1f- (Time.time-feverModeTimeStarter)/5f);
        }
        // After 5 seconds fever ends: the UI is hidden, the combo reset and every remaining sphere
        // told.
        if (Time.time - feverModeTimeStarter > 5 && feverMode)
        {
            feverMode = false;
            FeverModeUI.SetActive(false);
            comboValue = 0;
            for (int i = 0; i < AllSherePlayers.Count; i++)
            {
                if (AllSherePlayers[i] != null && AllSherePlayers[i].GetComponent<SphereController>() != null)
                {
                    AllSherePlayers[i].GetComponent<SphereController>().FeverModeChange(feverMode);
                }
            }
        }

        // Keeps content spawned 40 units ahead; every pass moves LastSpanPoint forward, so the
        // loop ends once the cursor passes this object's z + 40.
        while (transform.position.z + cameraBuffDistance > LastSpanPoint)
        {
            if (AlreadySpawned < MaxSpawning)
            {
                // Until the count is reached, one item in three is a centred ActualObstacles
                // piece. Otherwise a power-up comes with chance 1/4 (1/6 overall); else a 0-8 roll
                // picks 0 advanced, 1-2 spinnable, 3-4 variable and 5-8 ordinary. Every item
                // advances AlreadySpawned and the progress bar, so 10 of 40 fills 0.25.
                int chances = Random.Range(0, 3);
                if (chances == 0)
                {
                    SpawnActualObst();
                    AlreadySpawned++;
                    StageProgressImage.fillAmount = ((AlreadySpawned*1f) / MaxSpawning);
                }
                else {
                    int chance = Random.Range(0, 4);
                    if (chance == 0)
                    {
                        // Each power-up raises the denominator: with chance 1/3 by 10 to 50,
                        // otherwise by 10 or 20, since the integer Random.Range excludes its upper
                        // bound.
                        if (Random.Range(0, 3) == 0)
                        {
                            ResultBallValidationCountDenominatorValue += perBallCount * Random.Range(1, 2 + 4);
                            
                        }
                        else
                        {
                            ResultBallValidationCountDenominatorValue += perBallCount * Random.Range(1, 3);
                            
                        }
                        ResultBallValidationCountDenominator.text = "/" + ResultBallValidationCountDenominatorValue.ToString("D2");
                        SpawnPowerUp();
                    }
                    else
                    {
                        int obstaclePicakach = Random.Range(0, 9);
                        if (obstaclePicakach == 0)
                        {
                            SpawnAdvancedObst();
                        }
                        else if (obstaclePicakach < 3)
                        {
                            SpawnSpinableObstacle();
                        }
                        else if (obstaclePicakach < 5)
                        {
                            SpawnVariableObstacle();
                        }
                        else
                        {
                            SpawnOrdinaryObstacle();
                        }

                    }
                    AlreadySpawned++;
                    StageProgressImage.fillAmount = (( AlreadySpawned * 1f) / MaxSpawning) ;
                }
            }
            else if (FinishObject.activeSelf == false)
            {
                // Once the count is reached the finish is placed at the cursor a single time;
                // later passes only move the cursor, so the while loop still ends.
                FinishObject.transform.position = new Vector3(0, .25f, LastSpanPoint);
                FinishObject.SetActive(true);
                StageProgressImage.fillAmount = 1;
                LastSpanPoint += spawnBfferDistance + Random.Range(0f, 1f);
            }
            else
            {
                LastSpanPoint += spawnBfferDistance + Random.Range(0f, 1f);
            }
           
        }
        

        if (FinishObject.activeSelf == true)
        {
            // Pins the finish height every step while it is shown.
            FinishObject.transform.position = new Vector3(0, .26f, FinishObject.transform.position.z);
        }

        if (!gameFinished)
        {
            // Drops destroyed spheres and leaves every sphere except the lead with no Rigidbody
            // constraints; the lead keeps the X and Z freeze set elsewhere.
            for (int i = 0; i < AllSherePlayers.Count; i++)
            {
                if (AllSherePlayers[i] == null)
                {
                    AllSherePlayers.RemoveAt(i);
                }
                else
                {
                    if (i != 0)
                    {
                        AllSherePlayers[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        AllSherePlayers[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    }
                }

            }

            // An empty list during play ends the run through GameOver.
            if (AllSherePlayers.Count <= 0)
            {
                GameOver();
            }
        }

    }
}
