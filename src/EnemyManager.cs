using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyManager : MonoBehaviour
{
    [SerializeField] public int enemyLives = 10; 
    // Start is called before the first frame update
    void Start()
    {        

    }

    // Update is called once per frame
    void Update()
    {
        // With 10 lives the boss disappears on the 10th hit.
        if(enemyLives<=0)
        {
            gameObject.SetActive(false);            
        }
    }

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "PlayerBullet")
		{
			enemyLives -= 1;
		}
	}
}
