/*
 * Runs a one-time startup flash of two player lights. From 2 s to 5 s of play, the Flash coroutine
 * is started whenever it is not already running, turning both lights on for 0.2 s and then off.
 * From 5.2 s the lights are left on and Update stops doing work. The Turn methods change only the
 * color and can be called at any time.
 */
using UnityEngine;
using System.Collections;

public class LightController : MonoBehaviour {

    public GameObject playerLight1;
    public GameObject playerLight2;

    private float flashTime;
    private bool stopFlash;
    private bool coRunning;
    private bool doneRunning;

    void Update() {
        if (!doneRunning) {
            flashTime += Time.deltaTime;
            FlashLights();
        }
	}

    public void TurnYellow() {
        playerLight1.GetComponent<Light>().color = new Color32(255, 237, 0, 0);
        playerLight2.GetComponent<Light>().color = new Color32(255, 237, 0, 0);
    }

    public void TurnOrange() {
        playerLight1.GetComponent<Light>().color = new Color32(255, 131, 51, 0);
        playerLight2.GetComponent<Light>().color = new Color32(255, 131, 51, 0);
    }

    public void TurnRed() {
        playerLight1.GetComponent<Light>().color = Color.red;
        playerLight2.GetComponent<Light>().color = Color.red;
    }

    private void FlashLights() {

        // coRunning blocks a second Flash while one is waiting, so the lights blink on for 0.2 s,
        // go off, and restart on the next frame.
        if (flashTime >= 2.0f && flashTime < 5.0f && !coRunning) {
            StartCoroutine("Flash", 0.2f);
        }

        ActivateLights();
    }

    private void ActivateLights() {
        if (flashTime >= 5.2f) {
            playerLight1.GetComponent<Light>().enabled = true;
            playerLight2.GetComponent<Light>().enabled = true;
            doneRunning = true;
        }
    }

    IEnumerator Flash(float waitTime) {
        coRunning = true;
        playerLight1.GetComponent<Light>().enabled = true;
        playerLight2.GetComponent<Light>().enabled = true;
        yield return new WaitForSeconds(waitTime);
        playerLight1.GetComponent<Light>().enabled = false;
        playerLight2.GetComponent<Light>().enabled = false;
        coRunning = false;
    }
}
