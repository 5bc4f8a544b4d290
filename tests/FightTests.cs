/*
 * Drives combat through PlayerController.Fire against hand-built targets and checks how each
 * tagged target reacts. The cases cover head and body kills, civilian ragdolls, car blasts,
 * banners, reload timing, crosshair and zoom, starting guns, glass shards and enemy fire at the
 * player. Each test builds a fresh level through Level, which clears PlayerPrefs and the Constants
 * flags. It then runs one frame so start-of-level setup is done before any shot. Shoot aims the
 * player camera, fires and lets 0.3 s of game time pass before returning.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    /// <summary>
    /// One frame is enough for the player to be set up before a test fires or reads its guns.
    /// </summary>
    static PlayerController Ready()
    {
        PlayerController player = Level.Player(1);
        Host.Frame(0.02f);
        return player;
    }

    static void Shoot(PlayerController player, GameObject target)
    {
        // Fire takes no target, so the camera's facing is the only way the test chooses what gets
        // hit.
        player.playerCam.transform.LookAt(target.transform);
        player.Fire();
        // The 0.3 s outlasts the quarter-second wait between shots, so back-to-back Shoot calls
        // are not blocked. It is far shorter than the 3 s reload that follows every sixth shot.
        Game.Run(0.3f);
    }

    static GameObject Target(string name, string tag, Vector3 position)
    {
        // The tag picks the reaction under test, and the BoxCollider gives the shot something to
        // hit.
        GameObject target = Game.Make(name, null, tag);
        target.transform.position = position;
        target.AddComponent<BoxCollider>();
        return target;
    }

    [Fact]
    public void HeadShotKillsAtOnceAndTheLastKillCompletesTheLevel()
    {
        PlayerController player = Ready();
        // With one enemy per level, this single kill is also the last one, so it is expected to
        // set gamecomplete.
        Constants.enemyPerLevel = 1;
        GameObject enemy = Level.Enemy("enemy", new Vector3(0f, 0f, 10f));
        // The head is a tagged child collider one unit above the body; aiming at it rather than at
        // the body is what makes the hit count as a head shot.
        GameObject head = Game.Make("Head", enemy.transform, "enemyHead");
        head.transform.localPosition = new Vector3(0f, 1f, 0f);
        head.AddComponent<BoxCollider>();
        Shoot(player, head);
        Assert.True(enemy.GetComponent<EnemyAi>().enemyKill && enemy.animation.IsPlaying("Death"));
        Assert.Equal(1, Constants.headShotsCounter);
        Assert.Equal(1, Constants.enemyCounter);
        Assert.Equal("Head Shot", player.messageText.text);
        Assert.True(Constants.gamecomplete);
        // A second shot at the dead enemy must not count it again, so enemyCounter stays at 1.
        Shoot(player, head);
        Assert.Equal(1, Constants.enemyCounter);
        // 2 s is 100 frames of 0.02 s; by then the dead enemy, named Enemy by Level.Enemy, is
        // expected to be destroyed.
        Game.Run(2f);
        Assert.Null(GameObject.Find("Enemy"));
    }

    [Fact]
    public void BodyShotKillsOnTheSecondHitStopsTheWalkerAndFailsWithoutTheHeadShots()
    {
        PlayerController player = Ready();
        Constants.enemyPerLevel = 1;
        // Requiring one head shot while the only kill is a body kill makes the level fail instead
        // of complete.
        Constants.headShots = 1;
        GameObject enemy = Level.Enemy("movingEnemy", new Vector3(0f, 0f, 10f));
        // A single waypoint 90 units past the enemy keeps the walker moving, so an unchanged
        // position after death shows that the kill stopped it.
        hoMove walker = enemy.AddComponent<hoMove>();
        walker.waypoints = new[] { Game.Make("Waypoint").transform };
        walker.waypoints[0].position = new Vector3(0f, 0f, 100f);
        Shoot(player, enemy);
        // A first body hit is only counted; the kill comes on the second.
        Assert.Equal(1, enemy.GetComponent<EnemyAi>().enemyHitCounter);
        Assert.False(enemy.GetComponent<EnemyAi>().enemyKill);
        Shoot(player, enemy);
        Assert.True(enemy.GetComponent<EnemyAi>().enemyKill);
        Assert.Equal(1, Constants.enemyCounter);
        Vector3 stopped = enemy.transform.position;
        Game.Run(1f);
        // The position is compared before and after 50 frames.
        Assert.Equal(stopped, enemy.transform.position);
        Assert.True(Constants.gameover && !Constants.gamecomplete);
    }

    [Fact]
    public void CivilianStaysAnimatedUntilShotThenRagdollsAndTheLevelFails()
    {
        PlayerController player = Ready();
        GameObject civilian = Target("Civilian", "civilian", new Vector3(0f, 0f, 10f));
        civilian.AddComponent<Animation>().Play("Walk");
        civilian.AddComponent<CivilianMovement>();
        // A child Rigidbody plays a ragdoll bone; after one frame CivilianMovement is expected to
        // have made it kinematic while the walk animation plays.
        Rigidbody bone = Game.Make("Bone", civilian.transform).AddComponent<Rigidbody>();
        Host.Frame(0.02f);
        Assert.True(bone.isKinematic);
        Shoot(player, civilian);
        // The hit is expected to switch the bone to physics, kinematic off and gravity on, and to
        // stop the walk.
        Assert.True(!bone.isKinematic && bone.useGravity && !civilian.animation.IsPlaying("Walk"));
        Assert.Equal("You Shot the Civilian", player.messageText.text);
        Assert.True(Constants.gameover);
    }

    [Fact]
    public void FifthHitOnACarBlastsItAndKillsTheEnemiesWithin10()
    {
        PlayerController player = Ready();
        GameObject car = Target("Car", "car", new Vector3(0f, 0f, 20f));
        car.AddComponent<CarExplosion>();
        car.AddComponent<Rigidbody>().isKinematic = true;
        // The car sits at z 20. near is 4 units to its side and far 30 units, so only near lies
        // inside the 10-unit blast. shot is killed first by gunfire.
        GameObject near = Level.Enemy("enemy", new Vector3(4f, 0f, 20f)), far = Level.Enemy("enemy", new Vector3(30f, 0f, 20f)), shot = Level.Enemy("enemy", new Vector3(-4f, 0f, 20f));
        // Two body shots kill this enemy, so enemyCounter is already 1 before the blast.
        Shoot(player, shot);
        Shoot(player, shot);
        player.playerCam.transform.LookAt(car.transform);
        // First hit on the car: four of the five hits remain, as the message reads.
        player.Fire();
        Assert.Equal("Hit more 4 bullets to car for blast", player.messageText.text);
        // Hits two to four are fired without waiting, and the explosion must not show yet.
        for (int i = 0; i < 3; i++) player.Fire();
        Assert.False(player.fireExplosion.activeSelf);
        // The fifth hit blasts the car. enemyCounter goes from 1 to 2 through near alone, because
        // far is outside the 10-unit reach.
        player.Fire();
        Assert.True(player.fireExplosion.activeSelf && player.fireExplosion.transform.parent == car.transform);
        Assert.Equal(2, Constants.enemyCounter);
        // GetChild(4) is Part4 of the seven parts that Level.Enemy adds, and the blast is expected
        // to switch it off.
        Assert.True(near.GetComponent<EnemyAi>().enemyKillByBlast && !near.GetComponent<BoxCollider>().enabled && !near.transform.GetChild(4).gameObject.activeSelf);
        Assert.True(far.GetComponent<BoxCollider>().enabled);
        // A destroyed Unity object compares equal to null, so 2.6 s later near is gone and far
        // remains.
        Game.Run(2.6f);
        Assert.True(near == null && far != null);
    }

    [Fact]
    public void BannerGetsABodyAndOtherHitsLeaveAGroundHit()
    {
        PlayerController player = Ready();
        GameObject banner = Target("Banner", "Banner", new Vector3(0f, 0f, 10f));
        Shoot(player, banner);
        // A banner hit is expected to add a Rigidbody to the banner.
        Assert.NotNull(banner.GetComponent<Rigidbody>());
        // Level.Player makes groundHitPrefab a scene object with that name, so the clone
        // Instantiate makes from it is named groundHitPrefab(Clone).
        Shoot(player, Target("Wall", "Untagged", new Vector3(10f, 0f, 10f)));
        Assert.NotNull(GameObject.Find("groundHitPrefab(Clone)"));
    }

    [Fact]
    public void EverySixthShotReloadsFor3SecondsAndOthersWaitAQuarterSecond()
    {
        PlayerController player = Ready();
        // Each of the first five shots disables the fire button, and 15 frames (0.3 s) later it is
        // back.
        for (int i = 0; i < 5; i++)
        {
            player.Fire();
            Assert.False(player.fireButton.enabled);
            Game.Run(0.3f);
            Assert.True(player.fireButton.enabled);
        }
        // The sixth shot starts the gun's Reload animation. The button is still off at 2.9 s and
        // on again by 3.1 s.
        player.Fire();
        Assert.True(GameObject.FindWithTag("gun").animation.IsPlaying("Reload"));
        Game.Run(2.9f);
        Assert.False(player.fireButton.enabled);
        Game.Run(0.2f);
        Assert.True(player.fireButton.enabled);
    }

    [Fact]
    public void CrosshairZoomAndPistolRange()
    {
        PlayerController player = Ready();
        // Cleared prefs give the default sensitivity of 1. The 0.8 set next is read when zoom is
        // used.
        Assert.Equal(1f, Constants.senstivity);
        PlayerPrefs.SetFloat("Senstivity", 0.8f);
        // The enemy is 60 units straight ahead, and the wall is 20 units off to the side.
        GameObject enemy = Level.Enemy("enemy", new Vector3(0f, 0f, 60f)), wall = Target("Wall", "Untagged", new Vector3(20f, 0f, 0f));
        Color normal = player.crossAir.GetComponent<Image>().color;
        player.playerCam.transform.LookAt(enemy.transform);
        Host.Frame(0.02f);
        // Looking at an enemy turns the crosshair to this red; looking back at the wall restores
        // the colour it had.
        Assert.Equal((Color)new Color32(231, 4, 4, 255), player.crossAir.GetComponent<Image>().color);
        player.playerCam.transform.LookAt(wall.transform);
        Host.Frame(0.02f);
        Assert.Equal(normal, player.crossAir.GetComponent<Image>().color);
        player.ZoomPressed();
        Game.Run(1f);
        // One second of zoom reaches a field of view of 10 and halves the saved 0.8 to 0.4.
        // Unzooming goes back to 60 and 0.8.
        Assert.Equal(10f, player.NormalCamera.fieldOfView, 1);
        Assert.Equal(0.4f, Constants.senstivity);
        player.ZoomUnPressed();
        Game.Run(1f);
        Assert.Equal(60f, player.NormalCamera.fieldOfView, 1);
        Assert.Equal(0.8f, Constants.senstivity);
        // From 60 units the pistol does not register a hit, leaving the counter at 0, while the
        // rifle does.
        player.GunChange();
        Assert.True(player.pistol.activeSelf && !player.rifle.activeSelf);
        Shoot(player, enemy);
        Assert.Equal(0, enemy.GetComponent<EnemyAi>().enemyHitCounter);
        player.GunChange();
        Assert.True(player.rifle.activeSelf && !player.pistol.activeSelf);
        Shoot(player, enemy);
        Assert.Equal(1, enemy.GetComponent<EnemyAi>().enemyHitCounter);
    }

    [Fact]
    public void StartShowsTheRifleOrTheSniperByTheChosenGun()
    {
        // Build clears PlayerPrefs, so the chosen gun is set after it but before the first frame,
        // which is when start-up reads it.
        for (int gun = 0; gun < 2; gun++)
        {
            PlayerController player = Level.Player(1);
            PlayerPrefs.SetInt("gun", gun);
            Host.Frame(0.02f);
            Assert.Equal(gun == 0, player.rifle.activeSelf);
            // Gun 1 shows the sniper together with the zoom-pressed image. Neither choice shows
            // the pistol or the zoom-unpressed image.
            Assert.Equal(gun == 1, player.sniper.activeSelf && player.zoomPressed.activeSelf);
            Assert.False(player.pistol.activeSelf || player.zoomUnpressed.activeSelf);
        }
    }

    [Fact]
    public void GlassShattersIntoAShardPerTriangleInSlowMotionThenGoes()
    {
        PlayerController player = Ready();
        GameObject glass = Target("Glass", "glass", new Vector3(0f, 0f, 10f));
        // A quad of two triangles, 0-1-2 and 2-1-3; the test expects a shard named Triangle 1 and
        // none named Triangle 2.
        glass.AddComponent<MeshFilter>().mesh = new Mesh
        {
            vertices = new[] { new Vector3(-1f, -1f, 0f), new Vector3(1f, -1f, 0f), new Vector3(-1f, 1f, 0f), new Vector3(1f, 1f, 0f) },
            normals = new[] { Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward },
            uv = new Vector2[4],
            triangles = new[] { 0, 1, 2, 2, 1, 3 },
        };
        glass.AddComponent<MeshRenderer>();
        glass.AddComponent<SplitMeshIntoTriangles>();
        player.playerCam.transform.LookAt(glass.transform);
        player.Fire();
        // Shattering is expected to drop timeScale to 0.2 at once and hide the original renderer.
        Assert.Equal(0.2f, Time.timeScale);
        Assert.False(glass.GetComponent<MeshRenderer>().enabled);
        GameObject shard = GameObject.Find("Triangle 1");
        Assert.True(shard != null && GameObject.Find("Triangle 2") == null);
        // After 3.9 s the glass still exists and the shard has fallen below y 0. By 4.1 s the
        // glass is destroyed and timeScale is back to 1.
        Game.Run(3.9f);
        Assert.True(glass != null && shard.transform.position.y < 0f);
        Game.Run(0.2f);
        Assert.True(glass == null);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SoldierTurnsToThePlayerAndFiresOnceEach3Seconds()
    {
        GameController game = Level.Build(1);
        game.Player.AddComponent<BoxCollider>();
        Game.Make("Cube1");
        Game.Make("PlayerTarget", null, "FireToPlayer");
        // The slider starts at 10, and startingHealth is read after each enemy shot.
        PlayerHealth health = Level.Health(10);
        GameObject bullet = Game.Make("Bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BulletDestroyer>();
        // Registers the bullet object with Host under the name Bullet. The soldier's shot is then
        // expected to produce a Bullet(Clone).
        Host.Resource("Bullet", bullet);
        GameObject soldier = Level.Enemy("enemy", new Vector3(0f, 0f, 20f)), other = Level.Enemy("enemy", new Vector3(50f, 0f, 20f));
        foreach (EnemyAi ai in new[] { soldier.GetComponent<EnemyAi>(), other.GetComponent<EnemyAi>() })
        {
            // Each AI gets an Idle clip and a muzzle object. Part5, its sixth child, serves as
            // both muzzle transform and fire position.
            ai.anim = new AnimationClip { name = "Idle" };
            ai.fireParticles = Game.Make("Muzzle");
            ai.muzzleTransform = ai.transform.GetChild(5);
            ai.firePosition = ai.muzzleTransform.gameObject;
        }
        // Only the soldier is enabled. Any shot from other can therefore come only from the direct
        // EnemyAttacksOnCar call below.
        soldier.GetComponent<EnemyAi>().enabled = true;
        Game.Run(0.1f);
        // The soldier is at z 20 and the player at the origin, so turning to the player gives a
        // forward z of -1.
        Assert.Equal(-1f, soldier.transform.forward.z, 3);
        Assert.Equal(9, health.startingHealth);
        Assert.True(soldier.animation.IsPlaying("Shot_Rifle"));
        // The shot adds one child, taking the seven parts to 8, and its bullet heads toward -z
        // faster than 490.
        Assert.Equal(8, soldier.transform.GetChildCount());
        Assert.True(GameObject.Find("Bullet(Clone)").rigidbody.velocity.z < -490f);
        // The next hit comes 3 s after the first: health is still 9 at 2.9 s and 8 at 3.1 s.
        Game.Run(2.8f);
        Assert.Equal(9, health.startingHealth);
        Game.Run(0.2f);
        Assert.Equal(8, health.startingHealth);
        // Attacking the car plays Shot_Rifle and adds a child but leaves the player's health at 8.
        other.GetComponent<EnemyAi>().EnemyAttacksOnCar();
        Assert.True(other.animation.IsPlaying("Shot_Rifle"));
        Assert.Equal(8, other.transform.GetChildCount());
        Assert.Equal(8, health.startingHealth);
    }

    [Fact]
    public void WalkingSoldierRunsOnceThePlayerFiresAndShootsAtItsLastWaypoint()
    {
        GameController game = Level.Build(1);
        game.Player.AddComponent<BoxCollider>();
        PlayerHealth health = Level.Health(10);
        GameObject walker = Game.Make("Walker");
        // The walker starts at x 10, with waypoints at x 8 and then x 5.
        walker.transform.position = new Vector3(10f, 0f, 5f);
        walker.AddComponent<Animation>();
        walker.AddComponent<AudioSource>();
        hoMove move = walker.AddComponent<hoMove>();
        move.waypoints = new[] { Game.Make("Waypoint1").transform, Game.Make("Waypoint2").transform };
        move.waypoints[0].position = new Vector3(8f, 0f, 5f);
        move.waypoints[1].position = new Vector3(5f, 0f, 5f);
        move.walkAnim = new AnimationClip { name = "Walk" };
        EnemyAiRayCast ai = walker.AddComponent<EnemyAiRayCast>();
        ai.run = new AnimationClip { name = "Run" };
        ai.fireParticles = Game.Make("Muzzle");
        ai.firePosition = Game.Make("Gun", walker.transform);
        Game.Run(1f);
        // About x 9 after 1 s means the walk covers about one unit per second.
        Assert.Equal(9f, walker.transform.position.x, 1);
        Assert.True(walker.animation.IsPlaying("Walk"));
        // Once the player is firing, the walker is expected to switch to Run at speed 3.
        Constants.firing = true;
        Game.Run(0.5f);
        Assert.Equal(3f, move.speed);
        Assert.True(walker.animation.IsPlaying("Run"));
        Assert.Equal(10, health.startingHealth);
        // Two seconds after running began at speed 3, it can have covered the 4 units from x 9 to
        // the last waypoint at x 5. It should be firing there, taking health from 10 to 9.
        Game.Run(1.5f);
        Assert.True(move.isFiringState && walker.animation.IsPlaying("Shot_Rifle"));
        Assert.Equal(9, health.startingHealth);
        walker.AddComponent<BoxCollider>();
        // Moving the walker and its last waypoint together to z 25, now with a collider, leads to
        // another hit within 3 s: 9 to 8.
        walker.transform.position = move.waypoints[1].position = new Vector3(0f, 0f, 25f);
        Game.Run(3f);
        Assert.Equal(8, health.startingHealth);
    }

    [Fact]
    public void GangsterFiresWithin45AimsTo60IdlesBeyondAndDiesOnTheSecondHit()
    {
        PlayerController player = Ready();
        Game.Make("Sphere");
        PlayerHealth health = Level.Health(10);
        // At 70 units the gangster idles. At 50 units, inside 60, it aims. At 40 units, inside 45,
        // it fires and health drops from 10 to 9.
        GameObject gangster = Target("Gangster", "Gangster", new Vector3(0f, 0f, 70f));
        gangster.AddComponent<Animation>();
        gangster.AddComponent<AudioSource>();
        GangsterAI ai = gangster.AddComponent<GangsterAI>();
        ai.fireParticles = Game.Make("Muzzle");
        ai.firePosition = gangster;
        Game.Run(0.1f);
        Assert.True(gangster.animation.IsPlaying("Idle"));
        gangster.transform.position = new Vector3(0f, 0f, 50f);
        Game.Run(0.1f);
        Assert.True(gangster.animation.IsPlaying("aim"));
        Assert.Equal(10, health.startingHealth);
        gangster.transform.position = new Vector3(0f, 0f, 40f);
        Game.Run(0.1f);
        Assert.True(gangster.animation.IsPlaying("Firing"));
        Assert.Equal(9, health.startingHealth);
        // The first hit only counts; the second kills, turns off the collider and plays Death.
        Shoot(player, gangster);
        Assert.False(ai.enemyKill);
        Shoot(player, gangster);
        Assert.True(ai.enemyKill && !gangster.GetComponent<BoxCollider>().enabled && gangster.animation.IsPlaying("Death"));
    }
}
