/*
 * Keeps the player's capsule collider height in step with the Animator: in the base-layer slide
 * state the height follows the animator's "ColliderHeight" float, and in any other state it is
 * reset to 2. Start calls SetRagdoll on the Ragdoll component before enabling the Animator.
 * IsRunning reads the state cached by the last Update.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

    private float timerCount;
    private Animator myAnimator;
    private Ragdoll myRagdoll;
    private CapsuleCollider myCapCollider;
    private AnimatorStateInfo currentBaseState;
    int slideState = Animator.StringToHash("Base Layer.Slide");
    int runState = Animator.StringToHash("Base Layer.Run");

    void Awake () {
        myAnimator = GetComponent<Animator>();
        myRagdoll = GetComponent<Ragdoll>();
        myCapCollider = GetComponent<CapsuleCollider>();
    }
	
	void Start () {
        myRagdoll.SetRagdoll();
        myAnimator.enabled = true;
    }
	
	void Update () {

        currentBaseState = myAnimator.GetCurrentAnimatorStateInfo(0);

        if (currentBaseState.fullPathHash == slideState){
            // During a transition into or out of the slide, the height keeps its last value
            // instead of following the blended curve.
            if (!myAnimator.IsInTransition(0)) {
                myCapCollider.height = myAnimator.GetFloat("ColliderHeight");
            }

        }else {
            myCapCollider.height = 2.0f;
        }

    }

    public void GetUpAnim() {
        myAnimator.SetTrigger("Get Up");
    }

    public bool IsRunning() {

        if (currentBaseState.fullPathHash == runState) {
            return true;
        }
        return false;
    }
}
