/*
 * Counts down five seconds while its object is active in the hierarchy, then deactivates that
 * object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DrawingScript : MonoBehaviour
{
    float drawTime = 5f;

    void Update() {

        if (gameObject.activeInHierarchy && drawTime <= 0f) {
            gameObject.SetActive(false);
        } else if (gameObject.activeInHierarchy) {
            drawTime -= Time.deltaTime;
        }
    }
}
