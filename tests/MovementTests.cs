/*
 * Checks movement by adding controllers to zero-gravity bodies, setting axes and buttons, running
 * frames of 0.02 s and then reading velocity, position, scale, rotation, animator values, the
 * loaded scene and printed lines. Cab and Runner build the bodies the controllers expect, and
 * Crossing builds a Scene4 traffic light whose fields are set while its object is inactive.
 * Several checks turn frame counts into seconds, at fifty frames a second.
 */
using System.Text.RegularExpressions;
using UnityEditor;
using UnityEngine;
using Xunit;

/// <summary>The players' controllers, the camera, the goal and the traffic crossing.</summary>
public class MovementTests : SceneTest
{
    /// <summary>
    /// Gravity scale 0 leaves velocity to the controller alone; the Animator and the child named
    /// Sprite give it an animation target and an object to rotate.
    /// </summary>
    static T Cab<T>() where T : PlayerController
    {
        var cab = new GameObject("Player");
        cab.AddComponent<Rigidbody2D>().gravityScale = 0f;
        cab.AddComponent<Animator>();
        new GameObject("Sprite").transform.parent = cab.transform;
        return cab.AddComponent<T>();
    }

    /// <summary>A runner standing with its second ground check on the ground; the first one misses it.</summary>
    static SideScrollerPlayerController Runner()
    {
        // The ground circle sits on layer 8 at y = -1; with the default radius of 0.5 its top is
        // at -0.5, where the second check at x = 0 lies, while the first at x = -2 is far off.
        var ground = Add<CircleCollider2D>("Ground");
        ground.gameObject.layer = 8;
        ground.transform.position = new Vector3(0f, -1f);
        var runner = new GameObject("Runner");
        runner.AddComponent<Rigidbody2D>().gravityScale = 0f;
        runner.AddComponent<Animator>();
        foreach (var (name, x) in new[] { ("groundFirstCheck", -2f), ("groundSecondCheck", 0f) })
        {
            var check = new GameObject(name).transform;
            check.parent = runner.transform;
            check.localPosition = new Vector3(x, -0.5f);
        }
        var controller = runner.AddComponent<SideScrollerPlayerController>();
        // Only layer 8 counts as ground.
        controller.whatIsGround = 1 << 8;
        controller.groundRadius = 0.1f;
        // 1000 × 0.02 s with the default mass of 1 gives the 20 units a second the jump checks
        // expect.
        controller.jumpForce = 1000f;
        controller.jumpSound = new AudioClip { name = "jump" };
        return controller;
    }

    [Fact]
    public void PlayerControllerMovesClampedAndTheSpriteFacesTheVelocity()
    {
        var player = Cab<PlayerController>();
        var body = player.GetComponent<Rigidbody2D>();
        Input.SetAxis("Horizontal", 1f);
        Input.SetAxis("Vertical", 1f);
        // Both axes at 1 are clamped to length 1, 0.7071 each; two frames move x by 2 × 0.02 ×
        // 0.7071 ≈ 0.0283, and the sprite's up vector must point along the velocity with animator
        // Speed 1.
        Engine.Frame(2);
        Assert.Equal(0.7071f, body.velocity.x, 3);
        Assert.Equal(0.7071f, body.velocity.y, 3);
        Assert.Equal(2 * 0.02f * 0.7071f, player.transform.position.x, 4);
        var facing = player.transform.Find("Sprite").rotation * Vector3.up;
        Assert.Equal(0.7071f, facing.x, 3);
        Assert.Equal(0.7071f, facing.y, 3);
        Assert.Equal(1f, player.GetComponent<Animator>().GetFloat("Speed"), 3);
    }

    [Fact]
    public void Scene4ControllerReversesTheControlsEveryFlipTime()
    {
        var player = Cab<Scene4Controller>();
        // With flipTime 0.5, 10 frames (0.2 s) still give +1 and turn the map 72°, which is 36° a
        // second; by 30 frames (0.6 s) the control is reversed to -1 and by 60 frames (1.2 s) it
        // is back to +1.
        player.flipTime = 0.5f;
        player.rotator = Add<Rotator>("Map");
        var body = player.GetComponent<Rigidbody2D>();
        Input.SetAxis("Horizontal", 1f);
        Engine.Frame(10);
        Assert.Equal(1f, body.velocity.x);
        Assert.Equal(72f, Quaternion.Angle(Quaternion.identity, player.rotator.transform.rotation), 1);
        Engine.Frame(20);
        Assert.Equal(-1f, body.velocity.x);
        Engine.Frame(30);
        Assert.Equal(1f, body.velocity.x);
    }

    [Fact]
    public void PlayerControllerScene6TurnsTheInputByTheSource()
    {
        var player = Cab<PlayerControllerScene6>();
        player.extraRotationSource = new GameObject("Map");
        // A 90° turn about z makes the Horizontal input (1, 0) move the player along y, so one
        // frame gives (0, 0.02).
        player.extraRotationSource.transform.Rotate(new Vector3(0f, 0f, 90f));
        Input.SetAxis("Horizontal", 1f);
        Engine.Frame();
        Assert.Equal(0f, player.transform.position.x, 4);
        Assert.Equal(0.02f, player.transform.position.y, 4);
    }

    [Fact]
    public void SideScrollerRunsJumpsOnlyFromTheGroundAndFacesItsWay()
    {
        var runner = Runner();
        var body = runner.GetComponent<Rigidbody2D>();
        var animator = runner.GetComponent<Animator>();
        Input.SetAxis("Horizontal", 1f);
        Input.SetButton("Jump", true);
        // Holding Jump for two frames must add 20 once, not twice, and running right sets
        // localScale.x to -1.
        Engine.Frame(2);
        Assert.Equal(1f, body.velocity.x);
        Assert.Equal(-1f, runner.transform.localScale.x);
        Assert.Equal(20f, body.velocity.y, 3);
        Assert.True(animator.GetBool("Jump"));
        Input.SetButton("Jump", false);
        Engine.Frame();
        // A fresh press in the air must not add force: velocity stays 20, IsJumping is set and the
        // jump clip is printed only once.
        Input.SetButton("Jump", true);
        Engine.Frame(2);
        Assert.Equal(20f, body.velocity.y, 3);
        Assert.True(animator.GetBool("IsJumping"));
        Assert.Single(Regex.Matches(output.ToString(), "Runner plays jump"));
        // Vertical speed 0 in the air means IsHanging and -20 means IsFalling, and IsJumping is
        // cleared in both.
        foreach (var (speed, state) in new[] { (0f, "IsHanging"), (-20f, "IsFalling") })
        {
            body.velocity = new Vector2(0f, speed);
            Engine.Frame();
            Assert.True(animator.GetBool(state));
            Assert.False(animator.GetBool("IsJumping"));
        }
        // Back at the origin above the ground and at rest, all three air flags clear, and running
        // left restores localScale.x to 1.
        runner.transform.position = new Vector3();
        body.velocity = new Vector2();
        Input.SetAxis("Horizontal", -1f);
        Engine.Frame();
        Assert.False(animator.GetBool("IsFalling") || animator.GetBool("IsHanging") || animator.GetBool("IsJumping"));
        Assert.Equal(1f, runner.transform.localScale.x);
    }

    [Fact]
    public void CameraFollowsTheRunnerMirroredWhenItFacesLeftAndShakes()
    {
        var runner = Runner();
        var camera = Add<CameraControl>("Camera");
        camera.target = runner.transform;
        camera.camOffSet = new Vector3(2f, 0f, 15f);
        // After the first frame the camera must be at x 0.6 and z -4.5.
        Engine.Frame();
        Assert.Equal(0.6f, camera.transform.position.x, 3);
        Assert.Equal(-4.5f, camera.transform.position.z, 3);
        Input.SetAxis("Horizontal", 1f);
        Engine.Frame();
        Input.SetAxis("Horizontal", 0f);
        // Stopping the runner after it has turned right gives the camera a fixed target; after 100
        // frames it sits 2 units left of the runner, the x offset mirrored.
        runner.GetComponent<Rigidbody2D>().velocity = new Vector2();
        Engine.Frame(100);
        Assert.Equal(runner.transform.position.x - 2f, camera.transform.position.x, 3);
        var before = camera.transform.position;
        // ScreenShake moves the camera at once, by more than 0 and at most the given 0.5.
        camera.ScreenShake(0.5f);
        float moved = (camera.transform.position - before).magnitude;
        Assert.True(moved > 0f && moved <= 0.5f);
    }

    [Fact]
    public void GoalLoadsItsLevelWhenThePlayerEntersIt()
    {
        var goal = Add<CircleCollider2D>("Goal");
        goal.isTrigger = true;
        goal.transform.position = new Vector3(2f, 0f);
        goal.gameObject.AddComponent<GoalScript>().levelToLoad = "Scene3";
        // Both walkers move right at 1 unit a second; with radii of 0.5 the untagged one touches
        // the goal at about 1 s and the player at about 3 s, so Scene0 remains after 100 frames (2
        // s) and Scene3 is loaded by 200 frames (4 s).
        foreach (var (tag, x) in new[] { ("Untagged", 0f), ("Player", -2f) })
        {
            var walker = Add<CircleCollider2D>(tag);
            walker.gameObject.tag = tag;
            walker.transform.position = new Vector3(x, 0f);
            walker.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
            walker.GetComponent<Rigidbody2D>().velocity = new Vector2(1f, 0f);
        }
        Engine.Frame(100);
        Assert.Equal("Scene0", Application.loadedLevelName);
        Engine.Frame(100);
        Assert.Equal("Scene3", Application.loadedLevelName);
    }

    /// <summary>A crossing in Scene4 with a 3 s green; trucks go 3 units a second, the first spawn far to the left.</summary>
    static PedestrianScript Crossing(out Transform player)
    {
        EditorApplication.OpenScene("Assets/Scene4.unity");
        player = Add<CircleCollider2D>("Player").transform;
        player.gameObject.tag = "Player";
        player.position = new Vector3(0f, 1f);
        var truck = new GameObject("Truck");
        truck.AddComponent<Rigidbody2D>().gravityScale = 0f;
        truck.AddComponent<CircleCollider2D>().isTrigger = true;
        truck.AddComponent<TruckScript>();
        var light = new GameObject("Light");
        light.SetActive(false);
        light.AddComponent<SpriteRenderer>();
        var crossing = light.AddComponent<PedestrianScript>();
        crossing.greenSprite = new Sprite();
        crossing.blackSprite = new Sprite();
        crossing.redSprite = new Sprite();
        crossing.truckPrefab = PrefabUtility.CreatePrefab("Assets/Truck.prefab", truck);
        crossing.truckSpawnPos = new GameObject("Spawn").transform;
        crossing.truckSpawnPos.position = new Vector3(-50f, 5f);
        crossing.truckSpawnPos2 = new GameObject("Spawn2").transform;
        crossing.truckSpawnPos2.position = new Vector3(3f, 6f);
        crossing.truckSound = new AudioClip { name = "truck" };
        crossing.trafficLightSound = new AudioClip { name = "tick" };
        crossing.timeBetweenRed = 3f;
        // 150 × 0.02 gives the 3 units a second the trucks are expected to move.
        crossing.truckSpeed = 150f;
        // Activating only after every field is set lets the light's start-up code find them
        // filled.
        light.SetActive(true);
        return crossing;
    }

    [Fact]
    public void PedestrianLightCyclesAndSendsTrucks()
    {
        var crossing = Crossing(out var player);
        var light = crossing.GetComponent<SpriteRenderer>();
        Engine.Frame();
        Assert.Same(crossing.greenSprite, light.sprite);
        Assert.Contains("Light plays tick", output.ToString());
        // 165 frames (3.3 s) pass the 3 s green and show black; holding Vertical for 100 more
        // frames turns the light red and prints the truck clip.
        Engine.Frame(164);
        Assert.Same(crossing.blackSprite, light.sprite);
        Input.SetAxis("Vertical", 1f);
        Engine.Frame(100);
        Assert.Same(crossing.redSprite, light.sprite);
        Assert.Contains("Light plays truck", output.ToString());
        Engine.Frame(10);
        var truck = GameObject.Find("Truck(Clone)");
        // Renaming the first clone keeps the later Find from returning it; this truck spawns at
        // the player's height and moves right from x -50.
        truck.name = "First";
        Assert.Equal(player.position.y, truck.transform.position.y);
        Assert.True(truck.rigidbody2D.velocity.x > 0f && truck.transform.position.x > -50f);
        Input.SetAxis("Vertical", 0f);
        // After release, 200 frames bring green back, and 175 more spawn a truck at the second
        // point, x 3, moving down from y 6.
        Engine.Frame(200);
        Assert.Same(crossing.greenSprite, light.sprite);
        Engine.Frame(175);
        var second = GameObject.Find("Truck(Clone)");
        Assert.Equal(3f, second.transform.position.x);
        Assert.True(second.rigidbody2D.velocity.y < 0f && second.transform.position.y < 6f);
    }

    [Fact]
    public void TruckRemovesThePlayerAndReloadsTheLevelLater()
    {
        var crossing = Crossing(out var player);
        // Spawning at x -5 brings the truck to the player sooner: the player is still there after
        // 300 frames and gone by 400, and Scene4 is reloaded within the next 20 frames, leaving no
        // truck clone.
        crossing.truckSpawnPos.position = new Vector3(-5f, 5f);
        Input.SetAxis("Horizontal", 1f);
        Engine.Frame(300);
        Assert.True(player.gameObject);
        Engine.Frame(100);
        Assert.False(player.gameObject);
        Assert.DoesNotContain("Loaded", output.ToString());
        Engine.Frame(20);
        Assert.Contains("Loaded Scene4", output.ToString());
        Assert.Null(GameObject.Find("Truck(Clone)"));
    }
}
