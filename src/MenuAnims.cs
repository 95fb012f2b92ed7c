using UnityEngine;

/// <summary>
/// Puts a menu character into one fixed pose when it wakes, chosen from inspector flags.
/// </summary>
public class MenuAnims : MonoBehaviour {
    private Animator myAnimator;
    public bool pushing;
    public bool lay1;
    public bool lay2;
    public bool dance;
    public bool strangled;

    private void Awake() {
        myAnimator = GetComponent<Animator>();
        SetAnimation();
    }

    /// <summary>
    /// Flags are checked in order and the first true one wins, so at most one animator bool is set;
    /// with every flag false the character still gets "Strangle".
    /// </summary>
    private void SetAnimation() {
        if (pushing) {
            myAnimator.SetBool("Pushing", true);
        } else if (lay1) {
            myAnimator.SetBool("Lay1", true);
        } else if (lay2) {
            myAnimator.SetBool("Lay2", true);
        } else if (dance) {
            myAnimator.SetBool("Dance", true);
        } else {
            myAnimator.SetBool("Strangle", true);
        }

    }
}
