/*
 * Drives the player: Update moves horizontally, turns the model to face the direction of travel,
 * sets the Moving animator flag, jumps when grounded and buffers the interact key; FixedUpdate
 * hands that press to the physics step so OnTriggerStay can call Activate on an overlapping
 * InteractableScript. When not starting inside a memory, the player is placed at GameManager's
 * saved position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


    public class PlayerScript : MonoBehaviour
    {

	public float moveSpeed;
	public float jumpPower;
	[SerializeField] public int pocketedItem = 0;
	float distToGround;
	private Rigidbody rb;
	Animator PCAnimator;
	GameObject MC;
	bool interactPressed, interactThisStep;

	void Start()
	{
		if (!GameManager.instance.isMemory) {
		    transform.position = GameManager.instance.lastPosition;

		}
		rb = GetComponent<Rigidbody>();
		// Half the collider's height; Jump subtracts 0.7 from it to get the ground-check ray
		// length.
		distToGround = GetComponent<BoxCollider>().bounds.extents.y;
		PCAnimator = GetComponent<Animator>();
		MC = this.gameObject;
	}

	void Update()
	{
		Move();
		Jump();
		if (Input.GetKeyDown("e")) interactPressed = true;
	}

	void FixedUpdate()
	{
		// Copying and then clearing means one key press counts for only one physics step.
		interactThisStep = interactPressed;
		interactPressed = false;
	}


	void Move()
	{

		var horizontalInput = Input.GetAxis("Horizontal");
		var movement = horizontalInput * moveSpeed * Time.deltaTime;
		transform.position += new Vector3(movement, 0, 0);
		if(movement < 0) {
			MC.transform.eulerAngles = new Vector3(0, -90, 0);
		}
		if(movement > 0) {
			MC.transform.eulerAngles = new Vector3(0, 90, 0);
		}

		if (movement != 0.0f)
		{
			PCAnimator.SetBool("Moving", true);
		}
		else if (movement == 0.0f)
		{
			PCAnimator.SetBool("Moving", false);
		}

	}

	void Jump()
	{
		if (Input.GetKeyDown(KeyCode.Space) && Physics.Raycast(transform.position, -Vector3.up, distToGround - 0.7f))
		{
			Debug.Log(distToGround);
			rb.AddForce(0, jumpPower, 0, ForceMode.Impulse);
		}
	}

	void OnTriggerStay(Collider collider)
	{

		InteractableScript interactable = collider.gameObject.GetComponent<InteractableScript>();

		if (interactable != null)
		{
			// A press of "e" seen in Update is kept for the next physics step, whose OnTriggerStay
			// uses it.
			if(interactThisStep){
			interactable.Activate(this);
			}
		}
	}

	public GameObject getMC() {
		return MC;
	}
}
