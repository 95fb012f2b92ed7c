/*
 * Plays a looping "loading dots" sequence, triggering one animator at a time and advancing to the
 * next once it has returned to its idle state.
 */
using UnityEngine;

public class LoadingScreenManager : MonoBehaviour {

    public Animator[] dotsArray;
    public int currentAnim;
    public bool isRunning;


	void Update () {
		// Each dot runs in two phases: fire "Run" once, then poll the same animator's base layer
		// every frame until it reports "Empty State".
		if (!isRunning)
        {
            dotsArray[currentAnim].SetTrigger("Run");
            isRunning = true;
        }
        else if (dotsArray[currentAnim].GetCurrentAnimatorStateInfo(0).IsName("Empty State"))
        {
            // Wraps after index 3, so only the first four animators in the array are ever used.
            if (currentAnim == 3)
            {
                currentAnim = 0;
            }
            else
            {
                currentAnim++;
            }
            isRunning = false;
        }
		
	}
}
