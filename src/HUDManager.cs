/*
 * Shows elapsed play time in the "Timer" text as minutes:seconds:milliseconds. Each Update adds
 * frame time until stopTimer halts it for good. PauseMenu toggles the pause panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HUDManager : MonoBehaviour {

    private Text timerText;
    private bool runTimer = true;
    private float timerTime;
    private float timerMin;
    private float timerSec;
    private float timerMili;

    public GameObject pauseMenu;
    public GameObject gameOverMenu;
    
    void Awake() {
        timerText = GameObject.Find("Timer").GetComponent<Text>();
    }

    void Update() {
        if (runTimer) {
            updateTimer();            
        }        
    }

    void updateTimer() {
        timerTime += Time.deltaTime;
        formatTimerTime();

        timerText.text = string.Format("{0:00}:{1:00}:{2:000}", timerMin, timerSec, timerMili);
        
    }

    /// <summary>
    /// Splits the total seconds into parts; for example, 75.4321 gives 432 ms, 15 s and 1 min,
    /// displayed as 01:15:432.
    /// </summary>
    void formatTimerTime () {
        int intTime = Mathf.FloorToInt(timerTime);
        timerMili = (timerTime - intTime) * 1000.0f;
        timerMili = Mathf.FloorToInt(timerMili);
        timerSec = Mathf.FloorToInt(timerTime % 60);
        timerMin = Mathf.FloorToInt(timerTime / 60);

    }

    public void stopTimer() {
        runTimer = false;
    }

    public void PauseMenu() {
        pauseMenu.SetActive(!pauseMenu.activeSelf);
    }
}
