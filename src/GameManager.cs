/*
 * Runs the level loop: a level ends when the Disabler's removal count reaches the spawner's total.
 * After a delay, a setup step raises speeds, picks a spawn mix, grows the spawn total and
 * re-enables the spawner. Update switches phases through the levelComplete and setupInProgress
 * flags: LevelDelay waits and then sets setupInProgress, and on the next frame LevelSetup runs
 * once and clears it. Start sets levelComplete, so the first level is set up after one second and
 * later gaps last three seconds. PlayerDied, Restart and MainMenu stop the timer, show the
 * game-over menu and reload scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

    private HUDManager hudManager;
    private Spawner trashSpawner;
    private bool setupInProgress;
    private float runSpeedMultiplier = 0.9f;
    private float slideSpeedMultiplier = 0.7f;
    private float trackSpeed = 0.035f;
    private bool initialSetup = true;
    private float levelSetupDelay = 1.0f;
    private float levelSetupTime;
    private int levelCount = 0;

    public Disabler disablerScript;
    public int trashSpawnTotal = 10;
    public int trashSpawnMax = 50;
    public float alarmDelay = 0.5f;
    public Material trackMaterial;
    public bool levelComplete;
    public Animator playerAnimController;
    public GameObject alarmObj;
    public List<GameObject> normalLights;

    void Awake() {
        hudManager = GameObject.Find("Canvas").GetComponent<HUDManager>();
        trashSpawner = GameObject.Find("Main Trash Spawner").GetComponent<Spawner>();
        trackMaterial.SetFloat("_ScrollSpeed", trackSpeed);
        playerAnimController.SetFloat("RunSpeed", runSpeedMultiplier);
        // MoveForward.speed is static, so this value is shared by every MoveForward and is set
        // again here each time the scene loads.
        MoveForward.speed = 1.585f;
        trashSpawner.spawnTotal = trashSpawnTotal;
        trashSpawner.spawnDelay = 2.0f;
    }

    void Start() {
        levelComplete = true;
    }

    void Update() {

        // Using >= means a count that overshoots the total still ends the level. The count is
        // reset here, not in Disabler.
        if (disablerScript.trashCount >= trashSpawner.spawnTotal) {
            disablerScript.trashCount = 0;
            levelComplete = true;
        }

        if (levelComplete) {
            LevelDelay();            
        }else if (setupInProgress) {
            LevelSetup();            
        }

    }

    public IEnumerator PlayerDied() {
        hudManager.stopTimer();
        // Waits two seconds of scaled time before showing the menu. The caller has to run this
        // with StartCoroutine for anything to happen.
        yield return new WaitForSeconds(2.0f);
        GameOver();        
    }

    private void GameOver() {
        hudManager.gameOverMenu.SetActive(true);
    }

    public void Restart() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void MainMenu() {
        SceneManager.LoadScene(1);
    }

    private void LevelDelay() {
        levelSetupTime += Time.deltaTime;
        if (levelSetupTime >= levelSetupDelay) {
            levelSetupTime = 0;

            // After the first wait of 1 s, the delay becomes 3 s for every later gap between
            // levels.
            if (initialSetup) {
                levelSetupDelay = 3.0f;
                initialSetup = false;
            }
           
            setupInProgress = true;
            levelComplete = false;
        }
    }

    private void LevelSetup() {
        // Started by name, so Alarms runs alongside the rest of setup for seven alarmDelay waits,
        // which is 3.5 s at the default 0.5.
        StartCoroutine("Alarms");
        IncreaseSpeed();
        levelCount++;
        LevelDesign();
        //Increase spawns
        if (trashSpawnTotal + 5 < trashSpawnMax) {
            trashSpawnTotal += 5;
            trashSpawner.spawnTotal = trashSpawnTotal;
        }
        setupInProgress = false;
        trashSpawner.enabled = true;
    }

    private void IncreaseSpeed() {
        //Increase Speed
        if (trackSpeed < 0.085f) {
            trackSpeed += 0.01f;
            runSpeedMultiplier += 0.1f;
            slideSpeedMultiplier += 0.3f;
            MoveForward.speed += 0.415f;
            trashSpawner.spawnDelay -= 0.2f;
            trashSpawner.lastItemNum = 0;
            trackMaterial.SetFloat("_ScrollSpeed", trackSpeed);
            playerAnimController.SetFloat("RunSpeed", runSpeedMultiplier);
            playerAnimController.SetFloat("SlideSpeed", slideSpeedMultiplier);
        }
    }

    private IEnumerator Alarms() {
        alarmObj.SetActive(true);

        for (int i = 0; i < normalLights.Count; i++) {
            normalLights[i].GetComponent<Light>().color = new Color32(203, 0, 0, 255);
        }
        
        // Seven toggles, an odd count, leave each light in the opposite active state from where it
        // started, which is why the loop below turns every light back on.
        for (int i = 0; i < 7; i++) {
            yield return new WaitForSeconds(alarmDelay);
            for (int j = 0; j < normalLights.Count; j++) {
                normalLights[j].SetActive(!normalLights[j].activeSelf);
            }
        }
        
        alarmObj.SetActive(false);

        for (int i = 0; i < normalLights.Count; i++) {
            normalLights[i].GetComponent<Light>().color = Color.white;
            normalLights[i].SetActive(true);
        }
        
    }

    /// <summary>
    /// levelCount is 1 on the first setup, so case 1 covers the first level and every level after
    /// the fifth uses the default mix.
    /// </summary>
    private void LevelDesign() {
        switch (levelCount) {
            case 1:
                trashSpawner.spike = 8;
                trashSpawner.box1 = 5;
                trashSpawner.box2 = 1;
                trashSpawner.box3 = 11;
                break;
            case 2:
                trashSpawner.spike = 9;
                trashSpawner.box1 = 7;
                trashSpawner.box2 = 3;
                trashSpawner.box3 = 1;
                break;
            case 3:
                trashSpawner.spike = 8;
                trashSpawner.box1 = 7;
                trashSpawner.box2 = 4;
                trashSpawner.box3 = 3;
                break;
            case 4:
                trashSpawner.spike = 8;
                trashSpawner.box1 = 8;
                trashSpawner.box2 = 6;
                trashSpawner.box3 = 4;
                break;
            case 5:
                trashSpawner.spike = 9;
                trashSpawner.box1 = 9;
                trashSpawner.box2 = 7;
                trashSpawner.box3 = 5;
                break;
            default:
                trashSpawner.spike = 8;
                trashSpawner.box1 = 8;
                trashSpawner.box2 = 6;
                trashSpawner.box3 = 3;
                break;
        }
    }

}
