/*
 * Any collision records a good result in isGoodMemory slot 1 and ends the memory; Update then
 * shows the good drawing and loads Main five seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LavaWinScript : MonoBehaviour
{
    bool done = false;
    float drawTime = 5f;
    public Image goodD;

    // Update is called once per frame
    void Update()
    {
        if (done) {
            goodD.gameObject.SetActive(true);
            if (drawTime <= 0f) {
                SceneManager.LoadScene("Main");
            } else {
                drawTime -= Time.deltaTime;
            }
        }
    }

    void OnCollisionEnter(Collision collision) {
	    GameManager.instance.isMemory = false;
	    GameManager.instance.isGoodMemory[1] = true;
        done = true;
    }
}
