/*
 * Click handlers for main menu buttons: each plays the shared click sound, then swaps which panel
 * is visible or starts loading the game scene.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
    public GameObject mainMenuObj;
    public GameObject creditsMenuObj;
    public GameObject loadingScreenObj;
    public AudioSource audioSource;
    public AudioClip uiClick;

    public void ViewCredits() {
        audioSource.PlayOneShot(uiClick);
        mainMenuObj.SetActive(false);
        creditsMenuObj.SetActive(true);
    }

    public void ViewMainMenu() {
        audioSource.PlayOneShot(uiClick);
        mainMenuObj.SetActive(true);
        creditsMenuObj.SetActive(false);
    }
    public void StartGame() {
        audioSource.PlayOneShot(uiClick);
        // The loading panel is shown first so it is visible while the synchronous load of build
        // index 2 runs.
        loadingScreenObj.SetActive(true);
        UnityEngine.SceneManagement.SceneManager.LoadScene(2);
    }
}
