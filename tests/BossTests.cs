using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BossTests : World
{
    /// <summary>
    /// Reads the pool's private pooledObjects list by reflection, so renaming that field breaks
    /// these tests.
    /// </summary>
    static List<GameObject> Pooled(Pool pool) =>
        (List<GameObject>)typeof(Pool).GetField("pooledObjects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pool);

    /// <summary>
    /// A 0.2 trigger cube without gravity; the fourth test expects it to fly at speed along its
    /// local right and go inactive once spawnTime seconds have passed.
    /// </summary>
    static GameObject EnemyBullet(float speed, float spawnTime)
    {
        var bullet = Box("EnemyBullet", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), true);
        bullet.tag = "EnemyBullet";
        bullet.AddComponent<Rigidbody>().useGravity = false;
        (bullet.AddComponent<EnemyBulletMove>().speed, bullet.GetComponent<EnemyBulletMove>().spawnTime) = (speed, spawnTime);
        return bullet;
    }

    /// <summary>The boss at (2, 3, 0) with its pool of still bullets and its pattern of 12.</summary>
    static RadialBulletPattern Boss(int pooledAmount)
    {
        var holder = new GameObject("Bullets") { tag = "BulletPool" };
        // Speed 0 keeps fired bullets where the pattern puts them, and spawnTime 100 keeps them
        // alive through every test.
        var bullet = EnemyBullet(0, 100);
        Engine.Prefab(bullet);
        var boss = new GameObject("Boss");
        boss.transform.position = new Vector3(2, 3, 0);
        var pool = boss.AddComponent<Pool>();
        (pool.pooledObject, pool.pooledAmount) = (bullet, pooledAmount);
        var pattern = boss.AddComponent<RadialBulletPattern>();
        (pattern.BulletPool, pattern.numberOfProjectiles, pattern.timeBtwBullets_SingleBullet) = (pool, 12, 0.05f);
        return pattern;
    }

    [Fact]
    public void PoolHandsOutInactiveBulletsAndGrows()
    {
        var pool = Boss(3).BulletPool;
        // Stopped so the pattern takes nothing from the pool while it is counted.
        pool.GetComponent<RadialBulletPattern>().enabled = false;
        Engine.Step(Frame);
        var pooled = Pooled(pool);
        Assert.Equal(3, pooled.Count);
        Assert.All(pooled, b => Assert.False(b.activeSelf));
        Assert.All(pooled, b => Assert.Same(GameObject.Find("Bullets").transform, b.transform.parent));
        // Each bullet is activated, so the next call must hand out a different inactive one.
        for (int i = 0; i < 3; i++)
        {
            var bullet = pool.GetPooledObject();
            Assert.False(bullet.activeSelf);
            bullet.SetActive(true);
        }
        // With all three active, the pool grows by one and hands out the new bullet already
        // active.
        var extra = pool.GetPooledObject();
        Assert.True(extra.activeSelf);
        Assert.Equal(4, pooled.Count);
        Assert.Contains(extra, pooled);
    }

    [Fact]
    public void PatternFiresACircleEvery075Seconds()
    {
        var pool = Boss(10).BulletPool;
        pool.GetComponent<RadialBulletPattern>().useCircularShot = true;
        // No circle by 0.7 s and a full one by 0.8 s; 12 bullets are spaced 360 / 12 = 30 degrees
        // apart.
        Run(0.7f);
        Assert.DoesNotContain(Pooled(pool), b => b.activeSelf);
        Run(0.1f);
        var fired = Pooled(pool).Where(b => b.activeSelf).ToList();
        Assert.Equal(12, fired.Count);
        Assert.All(fired, b => Assert.Equal((2f, 3f), (b.transform.position.x, b.transform.position.y)));
        // The % 360 folds an angle that rounds up to 360 back to 0.
        var angles = fired.Select(b => (int)System.Math.Round(b.transform.eulerAngles.z) % 360).OrderBy(a => a);
        Assert.Equal(Enumerable.Range(0, 12).Select(i => i * 30), angles);
        // At 1.6 s a second circle has fired, making 24 active, so the pool of 10 has grown.
        Run(0.8f);
        Assert.Equal(24, Pooled(pool).Count(b => b.activeSelf));
    }

    [Fact]
    public void ArcShotSweepsTheLowerHalfEllipseThereAndBack()
    {
        // The pool starts empty, so every shot grows it.
        var pattern = Boss(0);
        pattern.useArcSingleShot = true;
        var shots = new List<Vector3>();
        var seen = new HashSet<GameObject>();
        for (int frame = 0; frame < 40; frame++)
        {
            // 40 steps of 0.05 s cover 2 s.
            Engine.Step(0.05f);
            foreach (var bullet in Pooled(pattern.BulletPool).Where(b => b.activeSelf && seen.Add(b)))
                if (bullet.transform.position.x != 2 || bullet.transform.position.y != 3) shots.Add(bullet.transform.position);
        }
        Assert.False(pattern.useArcSingleShot);
        // 13 angles run from 180 to 360 in 15-degree steps and then back, 26 shots with 360 twice
        // at the turn; for example, 270 gives (2, 2) on an ellipse 1.5 wide and 1 high.
        var sweep = Enumerable.Range(0, 13).Select(i => 180 + 15 * i).ToList();
        sweep.AddRange(Enumerable.Reverse(sweep));
        for (int i = 0; i < sweep.Count; i++)
        {
            Assert.Equal(2 + 1.5f * Mathf.Cos(sweep[i] * Mathf.PI / 180), shots[i].x, 3);
            Assert.Equal(3 + Mathf.Sin(sweep[i] * Mathf.PI / 180), shots[i].y, 3);
        }
    }

    [Fact]
    public void EnemyBulletFliesRightAndStopsOnThePlayerOrAnythingElse()
    {
        var bullet = EnemyBullet(2, 1);
        // A z turn of 90 points the local right up, so speed 2 for 0.5 s gives (0, 1).
        bullet.transform.eulerAngles = new Vector3(0, 0, 90);
        Run(0.5f);
        Assert.Equal(0f, bullet.transform.position.x, 4);
        Assert.Equal(1f, bullet.transform.position.y, 4);
        // At 1.1 s the spawnTime of 1 has passed.
        Run(0.6f);
        Assert.False(bullet.activeSelf);

        foreach (var (tag, passes) in new[] { ("Enemy", true), ("EnemyBullet", true), ("Player", false), ("Untagged", false) })
        {
            // The bullet sits inside each box for one frame; it stays active only over the Enemy
            // and EnemyBullet tags.
            var target = Box(tag, new Vector3(10, 0, 0), new Vector3(1, 1, 1));
            target.tag = tag;
            bullet.transform.position = target.transform.position;
            bullet.SetActive(true);
            Engine.Step(Frame);
            Assert.Equal(passes, bullet.activeSelf);
            // Hidden so the next pass overlaps only the new target.
            target.SetActive(false);
        }
    }

    [Fact]
    public void EnemyMoveSwingsTheBossBetweenMinusAndPlus90()
    {
        var boss = new GameObject("Boss");
        boss.AddComponent<EnemyMove>();
        var angles = new List<float>();
        for (int frame = 0; frame < 16 * 60; frame++)
        {
            Engine.Step(Frame);
            float z = boss.transform.eulerAngles.z;
            // Angles above 180 are read as negative, so the swing runs from -90 to 90.
            angles.Add(z > 180 ? z - 360 : z);
        }
        Assert.InRange(angles.Max(), 89.5f, 90.6f);
        Assert.InRange(angles.Min(), -90.6f, -89.5f);
        // Counts samples where the step between frames changes sign; three reversals are expected
        // over the 960 frames.
        var turns = angles.Skip(2).Where((z, i) => (z - angles[i + 1]) * (angles[i + 1] - angles[i]) < 0);
        Assert.Equal(3, turns.Count());
    }

    [Fact]
    public void PlayerShootsTheBossAndEnemyBulletsHitThePlayer()
    {
        // A yaw of 90 turns forward (0, 0, 1) into (1, 0, 0), the direction of the expected shot
        // velocity.
        new GameObject("Source").transform.eulerAngles = new Vector3(0, 90, 0);
        var projectile = Box("PlayerBullet", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), true);
        projectile.tag = "PlayerBullet";
        projectile.AddComponent<Rigidbody>().useGravity = false;
        projectile.AddComponent<PlayerBulletMove>().speed = 10;
        Engine.Prefab(projectile);
        var ship = Box("Ship", new Vector3(1, -5, 0), new Vector3(1, 1, 1));
        ship.tag = "Player";
        var player = ship.AddComponent<PlayerManager>();
        (player.projectile, player.spawnPoint, player.playerLives) = (projectile, new GameObject("Spawn"), 2);
        player.spawnPoint.transform.position = new Vector3(1, 2, 5);
        var boss = Box("Boss", new Vector3(6, 2, 0), new Vector3(1, 1, 1));
        boss.tag = "Enemy";
        var enemy = boss.AddComponent<EnemyManager>();
        enemy.enemyLives = 2;
        var bullet = EnemyBullet(10, 100);
        bullet.transform.eulerAngles = new Vector3(0, 0, -90);

        foreach (int lives in new[] { 1, 0 })
        {
            // Held back so the enemy bullet cannot reach the ship while the shot is tested.
            bullet.SetActive(false);
            Press("e");
            var shot = GameObject.Find("PlayerBullet");
            // The shot starts at the spawn point but with z 0, not 5.
            Assert.Equal((1f, 2f, 0f), (shot.transform.position.x, shot.transform.position.y, shot.transform.position.z));
            Engine.Step(Frame);
            Assert.Equal(10f, shot.GetComponent<Rigidbody>().velocity.x, 4);
            Assert.Equal(0f, shot.GetComponent<Rigidbody>().velocity.z, 4);
            // From x 1 at 10 per second, the shot's box meets the boss box at x 5.4 after about
            // 0.44 s.
            Run(0.6f);
            Assert.False(shot.activeSelf);
            Assert.Equal(lives, enemy.enemyLives);
            Assert.Equal(lives > 0, boss.activeSelf);

            // A z turn of -90 sends it down at 10 per second; from its bottom at y -3.1 to the
            // ship's top at -4.5 takes about 0.14 s.
            bullet.transform.position = new Vector3(1, -3, 0);
            bullet.SetActive(true);
            Run(0.3f);
            Assert.False(bullet.activeSelf);
            Assert.Equal(lives, player.playerLives);
            Assert.Equal(lives > 0, ship.activeSelf);
        }
    }
}
