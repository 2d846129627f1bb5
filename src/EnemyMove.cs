using UnityEngine;


public class EnemyMove : MonoBehaviour
{   [SerializeField] private int count = 18;
    [SerializeField] private int degree;
    // Start is called before the first frame update
    void Start()
    {   
        degree = 30;
    }

    // Update is called once per frame
    void FixedUpdate()
    {   //changes the angle of the boss enemies to oscillate back and forth  
        // Rotation speed is 30 degrees per second; the sign flips once z enters the 90 to 270
        // range, making it swing back.
        transform.Rotate(0, 0, degree * Time.deltaTime);

        if(transform.eulerAngles.z >= 90 & transform.eulerAngles.z <= 270 )
            degree *= -1;
 
    }
}
