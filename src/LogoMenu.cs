/*
 * Shows the logo scene for a fixed time, then loads the scene at build index 1.
 */
using UnityEngine;

public class LogoMenu : MonoBehaviour {
    /// <summary>
    /// In seconds; read once when the coroutine starts.
    /// </summary>
    private float displayLogoTime = 3;

    void Start() {
        StartCoroutine(WaitAndExit());
    }

    private System.Collections.IEnumerator WaitAndExit() {
        yield return new WaitForSeconds(displayLogoTime);
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
}
