using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerBulletMove : MonoBehaviour
{   
    public Transform spawn;//front of the player
    public float speed; 
    private Rigidbody rb;  
        
    // Start is called before the first frame update
    void Start()
    {   
        // Needs a scene object named "Source"; its forward direction sets the bullet's travel
        // direction.
        spawn = GameObject.Find("Source").transform;            
        rb = GetComponent<Rigidbody>();
        //sets the bullet's velocity from the spawn point
        rb.velocity = spawn.forward * speed;
    }

    // Update is called once per frame
    void Update()
    {
   
    }

    void OnTriggerEnter(Collider other)
    {   
        //hits the enemy
        if(other.gameObject.tag == "Enemy")
        {   
            gameObject.SetActive(false);
            Debug.Log(other.gameObject);
        }//goes thru the player
        else if(other.gameObject.tag == "Player")
        {
            gameObject.SetActive(true);
            Debug.Log(other.gameObject);
        }//goes thru other bullets
        else if(other.gameObject.tag == "PlayerBullet")
        {
            gameObject.SetActive(true);
            Debug.Log(other.gameObject);
        }//any other collision
        else
        {
            gameObject.SetActive(false);
            Debug.Log(other.gameObject);
        }
        
    }
}
