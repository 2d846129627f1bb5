using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

[AddComponentMenu("Radial Bullet - Pattern/Release/Spiral And Circular Pattern")]
public class RadialBulletPattern : MonoBehaviour
{
    [Header("General Properties")]
    public int numberOfProjectiles;
    public GameObject ProjectilePrefab;
    public Pool BulletPool;
    private Vector3 currentPoint;
    GameObject player;
    float fixedTimer;
    public float time;
    public float time2;

    [Header("Bullet Settings")]
    public bool useArcSingleShot = false;
    public bool targetToPlayer = false;
    public bool useCircularShot = false;

    [Header("Use Single Bullet Settings")]
    public float fireRate_SingleBullet;
    public float timeBtwBullets_SingleBullet;

    [Header("Use Circular Bullet Settings")]
    public int Factor;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        fixedTimer = time;
        time2 = 0;
    }

    void Update()
    { //spawns the circular bullets to spiral    
        // With useCircularShot, a full circle of bullets fires every 0.75 seconds, independent of
        // the arc pattern.
        if (useCircularShot && time2 >= 0.75f)
        {
            CirclePatternBullet();
            time2 = 0;
        }
        else
        { 
            time2 += Time.deltaTime;
        }
    }


    void FixedUpdate()
    {   //spawns the angled bullet to form an arc
        if (useArcSingleShot)
        {
            // Setting useArcSingleShot restarts the arc from the beginning rather than stacking a
            // second one.
            StopAllCoroutines();
            StartCoroutine(ArcSingleBullet());
            useArcSingleShot = false;
        }
    }

    public float XPosition(float _angle, float _radius)
    {   //angled position of the x
        return transform.position.x + Mathf.Cos(_angle * Mathf.PI / 180) * _radius;
    }

    public float YPosition(float _angle, float _radius)
    {   //angled position of the y
        return transform.position.y + Mathf.Sin(_angle * Mathf.PI / 180) * _radius;
    }

    IEnumerator ArcSingleBullet()
    {   //bullet arc behavior
        bool reverse = false;
        // Integer division: with 12 projectiles this is 15 degrees between shots;
        // numberOfProjectiles must not be zero.
        float angleBetweenBullets = 180 / numberOfProjectiles;
        //spawns bullets relative to its position while adding an angle towards it to form an arc
        if (!reverse)
        {
            float angleForLoop = 180;
            while (angleForLoop <= 360)
            {
                // The arc is an ellipse, 1.5 wide and 1 high, swept across the lower half from 180
                // to 360 degrees.
                float projectileDirXPosition = XPosition(angleForLoop, 1.5f);
                float projectileDirYPosition = YPosition(angleForLoop, 1f);
                CreateShot(new Vector3(projectileDirXPosition, projectileDirYPosition, 0),
                    new Vector3(0, 0, -90 - Factor));
                // Integer division again: with 7 projectiles, (-7 + 1) / 2 = -3 and 90 / -3 = -30,
                // so Factor changes by 30 degrees per shot; 1 or 2 projectiles give a zero
                // divisor.
                Factor += 90 / ((-numberOfProjectiles + 1) / 2);
                yield return new WaitForSeconds(timeBtwBullets_SingleBullet);
                angleForLoop += angleBetweenBullets;
            }
            Factor = 0;
            reverse = true;
        }

        if (reverse)
        {
            float angleForLoop = 360;
            //spawns bullets relative to its position while adding an angle away from it to form arcs
            while (angleForLoop >= 180)
            {
                float projectileDirXPosition = XPosition(angleForLoop, 1.5f);
                float projectileDirYPosition = YPosition(angleForLoop, 1f);
                CreateShot(new Vector3(projectileDirXPosition, projectileDirYPosition, 0),
                    new Vector3(0, 0, 90 - Factor));
                Factor -= 90 / ((-numberOfProjectiles + 1) / 2);
                yield return new WaitForSeconds(timeBtwBullets_SingleBullet);
                angleForLoop -= angleBetweenBullets;
            }
            Factor = 0;
            reverse = false;
        }

        // The coroutine starts itself again, so the arc sweeps back and forth forever until
        // StopAllCoroutines.
        StartCoroutine(ArcSingleBullet());
        yield return new WaitForSeconds(fireRate_SingleBullet);
    }

    void CirclePatternBullet()
    {   //bullet circle behavior
        float angleBetweenBullets = 360 / numberOfProjectiles;
        float angleForLoop = 0;

        //spawns bullets relative to its position to a certain degree then adding an angle towards it to form a circle
        while (angleForLoop < 360)
        {
            CreateShot(new Vector3(transform.position.x, transform.position.y, 0),
                new Vector3(0, 0, angleForLoop));
            angleForLoop += angleBetweenBullets;
        }
    }

    void CreateShot(Vector3 _position, Vector3 _rotation)
    {   //instantiates the bullets in the bullet pool
        GameObject enemyBullet = BulletPool.GetPooledObject();
        enemyBullet.transform.position = _position;
        // The spawner's own rotation is applied first, then the pattern angle is added on top.
        enemyBullet.transform.rotation = transform.rotation;
        enemyBullet.SetActive(true);
        enemyBullet.transform.Rotate(_rotation);
    }
}
