/*
 * Runner player: Update reads input and ground state, FixedUpdate applies jumps, and contact with
 * spikes, lasers or the fall trigger drives a three-hit health system that ends in ragdoll and a
 * GameManager death coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour {
	private LightController lightController;
	private Transform myTransform;
	private Rigidbody myRigidbody;
	private Ragdoll myRagdoll;
	private Animator myAnimator;
	private AudioSource myAudioSource;
	private GameManager gameManager;

	/// <summary>
	/// Three hits: 3 to 2 yellow, 2 to 1 orange, 1 to 0 red and death.
	/// </summary>
	private int health = 3;
	private bool jump;
	private bool grounded;
	private bool doubleJump;
	private int blinkCount = 10;
	private float blinkDelay = 0.2f;
	private bool cantTakeDamage;
	public LayerMask nonPlayerLMask;
	public SkinnedMeshRenderer mySkinnedMesh;
	public AudioClip hurtSound;
	public GameObject robotLight;
	public float jumpForce = 1;

	void Awake(){
		myTransform = transform;
		myRigidbody = GetComponent<Rigidbody>();
		myRagdoll = GetComponent<Ragdoll> ();
		lightController = GetComponent<LightController>();
		myAnimator = GetComponent<Animator> ();
		myAudioSource = GetComponent<AudioSource>();
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();
	}

	void Update(){
		// Caps the speed at 4.5 in any direction, including falls.
		myRigidbody.velocity = Vector3.ClampMagnitude (myRigidbody.velocity, 4.5f);

		// Ray starts 1 unit above the pivot and reaches 1.5 down, so ground within 0.5 below the
		// feet counts; landing also re-arms the double jump.
		if(Physics.Raycast( new Vector3(myTransform.position.x, myTransform.position.y + 1, myTransform.position.z), -Vector3.up, 1.5f, nonPlayerLMask) ){
			grounded = true;
			doubleJump = false;
		}else{
			grounded = false;
		}

		// Input is latched here and consumed in FixedUpdate, where forces are applied.
		if(Input.GetButtonDown("Jump")){
			jump = true;
		}

		if(Input.GetButtonDown("Slide")){
			Slide ();
		}
	}

	void FixedUpdate(){
		if(jump){
			AttemptJump();
		}
	}

	void OnCollisionEnter(Collision otherObject){
		if (otherObject.gameObject.tag == "Spikes") {
			takeDamage ();
		}
	}
		
	void OnTriggerEnter(Collider otherObject){
		if(otherObject.tag == "Lasers"){
			takeDamage ();
		}else if(otherObject.tag == "Fall Trigger"){
			PlayerDied ();
		}

	}

	/// <summary>
	/// Grounded gives a normal jump; in the air, one extra jump is allowed until the ray hits
	/// ground again. The latch is cleared either way.
	/// </summary>
	void AttemptJump(){
		if(grounded){
			myAnimator.SetTrigger ("Jump");
			Jump ();
		}else if(!doubleJump){
			doubleJump = true;
			myAnimator.SetTrigger ("Double Jump");
			Jump ();
		}

		jump = false;
	}

	void Jump(){
		myRigidbody.AddForce(Vector3.up * jumpForce, ForceMode.VelocityChange);
	}

	void Slide(){
		if(grounded){
			myAnimator.SetTrigger ("Slide");
		}
	}

	void takeDamage(){
		// While blinking, hits are ignored, giving about 2 s (10 × 0.2 s) of invulnerability.
		if (!cantTakeDamage) {
			health--;
			myAudioSource.PlayOneShot (hurtSound);

			if (health == 2) {
				lightController.TurnYellow ();
				StartCoroutine ("blinkPlayer");
			} else if (health == 1) {
				lightController.TurnOrange ();
				StartCoroutine ("blinkPlayer");
			} else {
				lightController.TurnRed ();
				PlayerDied ();
			}
		}
	}

	void PlayerDied(){
		myRagdoll.SetRagdoll ();
		// Disabling this component stops Update, so no more input is read after death.
		this.enabled = false;
		gameManager.StartCoroutine ("PlayerDied");
	}

	IEnumerator blinkPlayer(){
		cantTakeDamage = true;

		// An even count leaves mesh and light in their starting state; they are forced back on
		// afterwards anyway.
		for(int i = 0; i < blinkCount; i++){
			mySkinnedMesh.enabled = !mySkinnedMesh.enabled;
			robotLight.SetActive (!robotLight.activeSelf);
			yield return new WaitForSeconds (blinkDelay);
		}

		mySkinnedMesh.enabled = true;
		robotLight.SetActive (true);
		cantTakeDamage = false;
	}
}
