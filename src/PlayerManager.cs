using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerManager : MonoBehaviour
{   
    [SerializeField] public int playerLives = 3; 
    public GameObject spawnPoint;
    public GameObject projectile;
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {   //if hit by the enemy's bullet it looses lives 
        // Like the boss, the player is removed when no lives are left, so 3 lives survive 2 hits.
        if(playerLives <= 0)
        {
            gameObject.SetActive(false);
        }
        //shooting
        if(Input.GetKeyDown("e")){
            // The bullet spawns at z = 0 so it shares the plane the enemy bullets move in.
            Instantiate(projectile, new Vector3 (spawnPoint.transform.position.x, spawnPoint.transform.position.y, 0), Quaternion.identity);
        }
    }
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "EnemyBullet")
		{
			playerLives -= 1;
		}
	}
}
