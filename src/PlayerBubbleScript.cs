/*
 * Moves the object each frame, drifting up at verticalSpeed and steered sideways by horizontal
 * input. A collision hides the object named "Bubbleride", turns on gravity and starts a deathTime
 * countdown, then clears two GameManager flags and loads "Main".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerBubbleScript : MonoBehaviour
{
    public float horizontalSpeed;
    public float verticalSpeed;
    private bool doneFlag = false;
    private Rigidbody rb;
    public float deathTime;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        Move();
        // Scene loading waits for both a collision and the countdown; with deathTime 2 the object
        // falls for about two seconds first.
        if(doneFlag && deathTime <= 0)
        {
            GameManager.instance.isMemory = false;
            GameManager.instance.isGoodMemory[2] = false;
            SceneManager.LoadScene("Main");
        } else if(doneFlag)
        {
            deathTime -= Time.deltaTime;
        }
    }

    void Move()
    {
        // Both axes are scaled by deltaTime, so the speeds are units per second.
        float x = Input.GetAxis("Horizontal") * horizontalSpeed*Time.deltaTime;
        float y = verticalSpeed*Time.deltaTime;
        transform.position += new Vector3(x, y, 0);
    }

    private void OnCollisionEnter(Collision collision)
    {
        GameObject bubble = GameObject.Find("Bubbleride");
        if (bubble != null)
        {
            bubble.SetActive(false);
        }
        // Move keeps adding the upward drift, so gravity must outweigh verticalSpeed for the
        // object to fall.
        rb.useGravity = true;
        doneFlag = true;
    }


}
