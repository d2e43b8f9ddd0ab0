/*
 * Checks display components one at a time by setting input, running a number of Engine.Frame calls
 * and then reading a renderer's colour or sprite, a light's intensity, a rotation, physics
 * gravity, a text mesh or printed lines. Each case adds its component to a fresh object, so
 * nothing carries over between cases. Frames advance 0.02 s each, the step the position checks in
 * MovementTests rely on, so fifty frames are one second.
 */
using System;
using UnityEditor;
using UnityEngine;
using Xunit;

/// <summary>What reads the keyboard, counts time, or sets what a renderer, light or text shows.</summary>
public class DisplayTests : SceneTest
{
    /// <summary>
    /// Starts the renderer white with alpha 0, so any later alpha can only come from the added
    /// component T.
    /// </summary>
    static SpriteRenderer Screen<T>() where T : Component
    {
        var screen = Add<SpriteRenderer>("Screen");
        screen.color = new Color(1f, 1f, 1f, 0f);
        screen.gameObject.AddComponent<T>();
        return screen;
    }

    [Fact]
    public void BlackOutScriptIsBlackWhileAnyDirectionIsHeld()
    {
        var screen = Screen<BlackOutScript>();
        // Holding left alone must give alpha 10; Horizontal is zeroed before Vertical is set so
        // the second check sees the vertical axis on its own.
        Input.SetAxis("Horizontal", -1f);
        Engine.Frame();
        Assert.Equal(10f, screen.color.a);
        Input.SetAxis("Horizontal", 0f);
        Input.SetAxis("Vertical", 1f);
        Engine.Frame();
        Assert.Equal(10f, screen.color.a);
        // With both axes back at zero the alpha must return to 0.
        Input.SetAxis("Vertical", 0f);
        Engine.Frame();
        Assert.Equal(0f, screen.color.a);
    }

    [Fact]
    public void BlackOutSpaceTogglesOncePerPress()
    {
        var screen = Screen<BlackOutSpace>();
        Input.SetButton("Jump", true);
        // Two frames with Jump held must leave alpha 10, so holding the button toggles only once.
        Engine.Frame(2);
        Assert.Equal(10f, screen.color.a);
        // One released frame lets the next press count as a new one, which toggles back to 0.
        Input.SetButton("Jump", false);
        Engine.Frame();
        Input.SetButton("Jump", true);
        Engine.Frame();
        Assert.Equal(0f, screen.color.a);
    }

    [Fact]
    public void BlackOutTimedRepeatsClearThenBlack()
    {
        var screen = Screen<BlackOutTimed>();
        // At 0.02 s a frame the checks fall at 1 s (clear), 2.2 s (black), 4.2 s (clear) and 6.2 s
        // (black).
        Engine.Frame(50);
        Assert.Equal(0f, screen.color.a);
        Engine.Frame(60);
        Assert.Equal(10f, screen.color.a);
        Engine.Frame(100);
        Assert.Equal(0f, screen.color.a);
        Engine.Frame(100);
        Assert.Equal(10f, screen.color.a);
    }

    [Fact]
    public void BlackOutUpLeftIsClearOnlyMovingRightOrDown()
    {
        var screen = Screen<BlackOutUpLeft>();
        // Right and down each leave alpha 0 and up gives 10; both axes are zeroed each round so
        // only one of them is non-zero.
        foreach (var (axis, value, alpha) in new[] { ("Horizontal", 1f, 0f), ("Vertical", -1f, 0f), ("Vertical", 1f, 10f) })
        {
            Input.SetAxis("Horizontal", 0f);
            Input.SetAxis("Vertical", 0f);
            Input.SetAxis(axis, value);
            Engine.Frame();
            Assert.Equal(alpha, screen.color.a);
        }
    }

    [Fact]
    public void KeyToSpriteTogglerShowsPressedWhileTheKeyIsHeld()
    {
        var renderer = Add<SpriteRenderer>("Key");
        var toggler = renderer.gameObject.AddComponent<KeyToSpriteToggler>();
        toggler.keyCode = KeyCode.Space;
        // Two separate Sprite instances let Assert.Same tell which one the renderer shows.
        toggler.pressed = new Sprite();
        toggler.notPressed = new Sprite();
        Input.SetKey(KeyCode.Space, true);
        // Two frames with Space held must show pressed, and one released frame must switch back to
        // notPressed.
        Engine.Frame(2);
        Assert.Same(toggler.pressed, renderer.sprite);
        Input.SetKey(KeyCode.Space, false);
        Engine.Frame();
        Assert.Same(toggler.notPressed, renderer.sprite);
    }

    [Fact]
    public void FadeWaitsThenLowersTheChildrensAlphaToZero()
    {
        var fade = Add<Fade>("Text");
        fade.wait = 0.1f;
        fade.delta = 0.3f;
        var letters = new MeshRenderer[2];
        for (int i = 0; i < letters.Length; i++)
        {
            letters[i] = Add<MeshRenderer>("Letter");
            // Letters start disabled and become children of the Fade object; the first check needs
            // them enabled again at full alpha.
            letters[i].enabled = false;
            letters[i].transform.parent = fade.transform;
        }
        // Five frames reach the 0.1 s wait; two more (0.14 s) must give 0.7 to three places, and
        // three more (0.2 s) exactly 0, so the alpha stops at zero.
        Engine.Frame(5);
        Assert.All(letters, l => Assert.True(l.enabled && l.material.color.a == 1f));
        Engine.Frame(2);
        Assert.All(letters, l => Assert.Equal(0.7f, l.material.color.a, 3));
        Engine.Frame(3);
        Assert.All(letters, l => Assert.Equal(0f, l.material.color.a));
    }

    [Fact]
    public void LightControllerSharesIntensityByTheSourceAngle()
    {
        var day = Add<Light>("Day");
        var night = Add<Light>("Night");
        var controller = Add<LightController>("Lights");
        controller.dayLights = new[] { day };
        controller.nightLights = new[] { night };
        controller.source = new GameObject("Sun").transform;
        // With the source unrotated the day light has 1 and the night light 0; a 90° turn about z
        // splits them 0.5 and 0.5, so both checks sum to 1.
        Engine.Frame();
        Assert.Equal(1f, day.intensity, 3);
        Assert.Equal(0f, night.intensity, 3);
        controller.source.Rotate(new Vector3(0f, 0f, 90f));
        Engine.Frame();
        Assert.Equal(0.5f, day.intensity, 3);
        Assert.Equal(0.5f, night.intensity, 3);
    }

    [Fact]
    public void RotatorTurnsAFullTurnEachRotationTime()
    {
        var rotator = Add<Rotator>("Map");
        // Fifty frames are 1 s, so 36° means a full turn takes 10 s.
        Engine.Frame(50);
        Assert.Equal(36f, Quaternion.Angle(Quaternion.identity, rotator.transform.rotation), 1);
    }

    [Fact]
    public void Scene5SetupSetsGravityUntilTheSceneIsLeft()
    {
        var before = Physics2D.gravity;
        Add<Scene5Setup>("Map");
        // Gravity is already -60 with no frame run, and loading level 1 plus one frame restores
        // the earlier value.
        Assert.Equal(-60f, Physics2D.gravity.y);
        Application.LoadLevel(1);
        Engine.Frame();
        Assert.Equal(before.y, Physics2D.gravity.y);
    }

    [Fact]
    public void SceneNumberShowsTheScenesNumber()
    {
        EditorApplication.OpenScene("Assets/Scene4.unity");
        var text = Add<TextMesh>("Number");
        text.gameObject.AddComponent<SceneNumber>();
        // The text must read "4" for Scene4 without any frame being run.
        Assert.Equal("4", text.text);
    }

    [Fact]
    public void WalkerSoundPlaysEachFootstep()
    {
        var walker = Add<WalkerSound>("Walker");
        walker.leftFoot = new AudioClip { name = "left" };
        walker.rightFoot = new AudioClip { name = "right" };
        // Left and Right are called directly; each prints the object's name, "plays" and the clip
        // name on its own line, in call order.
        walker.Left();
        walker.Right();
        Assert.Equal($"Walker plays left{Environment.NewLine}Walker plays right{Environment.NewLine}", output.ToString());
    }
}
