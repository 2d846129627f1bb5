using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyBulletMove : MonoBehaviour
{   
    public float speed;
    public float spawnTime;
    float time;
    // Start is called before the first frame update
    void Start()
    {       
        time = 0;
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        //bullet movement
        transform.Translate(Vector3.right * speed * Time.deltaTime);
        //despawn after a certain time
        if(time >= spawnTime)
        {
            gameObject.SetActive(false);
            time = 0;
        }
    }

    void OnTriggerEnter(Collider other)
    {   
        //collides with the wall of boss enemies
        if(other.gameObject.tag == "Enemy")
        {   
            gameObject.SetActive(true);
            Debug.Log(other.gameObject);
        }//collides with the player to take its lives
        else if(other.gameObject.tag == "Player")
        {   
            gameObject.SetActive(false);
            Debug.Log(other.gameObject);
            time = 0;
        }else if(other.gameObject.tag == "EnemyBullet")
        {   
	        gameObject.SetActive(true);
            Debug.Log(other.gameObject);
        }else
        {   //collides with anything else and despawns
            gameObject.SetActive(false);
            Debug.Log(other.gameObject);	
            time = 0;
        }    
    }
}
