/*
 * Any collision records a failed result in isGoodMemory slot 1 and ends the memory; Update then
 * shows the bad drawing and loads Main five seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LavaLoseScript : MonoBehaviour
{
    bool done = false;
    float drawTime = 5f;
    public Image badD;

    // Update is called once per frame
    void Update()
    {
        if (done) {
            badD.gameObject.SetActive(true);
            if (drawTime <= 0f) {
                SceneManager.LoadScene("Main");
            } else {
                drawTime -= Time.deltaTime;
            }
        }
    }


    void OnCollisionEnter(Collision collision) {
	    GameManager.instance.isMemory = false;
	    GameManager.instance.isGoodMemory[1] = false;
        done = true;
    }
}
