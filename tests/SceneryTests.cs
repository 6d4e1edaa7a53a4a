/*
 * Covers scene helpers. FollowScript eases the camera toward the average of its targets, and
 * ParallaxController shifts child layers by a slack for each layer. ClutterRandomizer picks
 * sprites from Perlin noise, and DiscretePositioning snaps to a grid only in the editor when not
 * playing. AnimationTerster steps animator parameters when a key is released and prints each
 * change. Host.Fresh sets a non-editor, playing state, so the snapping tests switch both flags
 * after calling it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SceneryTests
{
    [Fact]
    public void CameraEasesToThePlayersAverage()
    {
        Host.Fresh();
        GameObject cam = new GameObject("Camera");
        cam.AddComponent<FollowScript>().followeds = new[] { new GameObject("A"), new GameObject("B") };
        cam.GetComponent<FollowScript>().followeds[0].transform.position = new Vector3(2, 0, 0);
        cam.GetComponent<FollowScript>().followeds[1].transform.position = new Vector3(4, 2, 0);
        PlayerLoop.Step();
        // After one frame the camera has covered only part of the way. After 400 more frames it
        // must sit at the average (3, 1), with z at -1.
        Assert.InRange(cam.transform.position.x, 0.01f, 1);
        PlayerLoop.Step(400);
        Assert.Equal(new Vector3(3, 1, -1), cam.transform.position);
    }

    /// <summary>
    /// Two child layers, the second at local (5, 1, 0), each expecting one entry in slacks.
    /// </summary>
    static GameObject ParallaxCamera(params float[] slacks)
    {
        GameObject cam = new GameObject("Camera");
        cam.AddComponent<Camera>();
        for (int i = 0; i < 2; i++) new GameObject("Layer").transform.parent = cam.transform;
        cam.transform.GetChild(1).localPosition = new Vector3(5, 1, 0);
        ParallaxController p = cam.AddComponent<ParallaxController>();
        p.horizontalBound = 10;
        p.layerHorizontalSlack = slacks;
        return cam;
    }

    [Fact]
    public void ParallaxLayersShiftByTheirSlack()
    {
        Host.Fresh();
        GameObject cam = ParallaxCamera(1, 2);
        // With the camera at x 5, each layer moves by -0.5 times its slack. Layer 0 with slack 1
        // goes from 0 to -0.5, and layer 1 with slack 2 goes from 5 to 4.
        cam.transform.position = new Vector3(5, 0, 0);
        PlayerLoop.Step();
        Assert.Equal(new Vector3(-0.5f, 0, 0), cam.transform.GetChild(0).localPosition);
        Assert.Equal(new Vector3(4, 1, 0), cam.transform.GetChild(1).localPosition);
    }

    [Fact]
    public void ParallaxWithASlackCountUnlikeItsChildCountThrows()
    {
        Host.Fresh();
        ParallaxCamera(1);
        // One slack for two layers must throw on the first frame.
        Assert.Throws<Exception>(() => PlayerLoop.Step());
    }

    [Fact]
    public void ClutterTakesARandomSpriteWhereTheNoiseIsHigh()
    {
        Host.Fresh();
        Sprite plain = new Sprite();
        Sprite[] clutters = { new Sprite(), new Sprite() };
        SpriteRenderer[] pieces = new SpriteRenderer[40];
        // Forty pieces 0.13 apart along y 0.37 spread the noise values, so both outcomes turn up.
        for (int i = 0; i < pieces.Length; i++)
        {
            GameObject g = new GameObject("Clutter");
            g.transform.position = new Vector3(i * 0.13f, 0.37f, 0);
            pieces[i] = g.AddComponent<SpriteRenderer>();
            pieces[i].sprite = plain;
            g.AddComponent<ClutterRandomizer>().clutters = clutters;
        }
        PlayerLoop.Step();

        foreach (SpriteRenderer r in pieces)
        {
            // The expected outcome is recomputed: noise at five times the position above 0.5 means
            // a clutter sprite, otherwise the plain sprite stays.
            bool high = Mathf.PerlinNoise(r.transform.position.x * 5, r.transform.position.y * 5) > 0.5f;
            Assert.Equal(high, Array.IndexOf(clutters, r.sprite) >= 0);
            Assert.Equal(!high, r.sprite == plain);
        }
        Assert.Contains(pieces, r => r.sprite == plain);
        Assert.Contains(pieces, r => r.sprite != plain);
    }

    static DiscretePositioning Snapped(float modX)
    {
        GameObject g = new GameObject("Tile");
        g.transform.position = new Vector3(0.42f, 1.13f, 2);
        DiscretePositioning d = g.AddComponent<DiscretePositioning>();
        d.mod = new Vector2(modX, 0.5f);
        d.phase = new Vector2(0.1f, 0.1f);
        return d;
    }

    [Fact]
    public void EditorSnapsToTheGrid()
    {
        Host.Fresh();
        Application.isEditor = true;
        Application.isPlaying = false;
        // With mod 0.5 and phase 0.1 the grid lines fall at 0.1, 0.6, 1.1 and so on. So x 0.42
        // snaps to 0.6, y 1.13 snaps to 1.1, and z 2 is left alone.
        DiscretePositioning d = Snapped(0.5f);
        PlayerLoop.Step();
        Assert.Equal(0.6f, d.transform.position.x, 4);
        Assert.Equal(1.1f, d.transform.position.y, 4);
        Assert.Equal(2, d.transform.position.z);
    }

    [Fact]
    public void NothingSnapsWhilePlayingOrWithAZeroStep()
    {
        Host.Fresh();
        Application.isEditor = true;
        Application.isPlaying = false;
        // A zero step on x leaves the position unchanged, and so does a playing editor with a
        // normal step.
        DiscretePositioning zero = Snapped(0);
        PlayerLoop.Step();
        Assert.Equal(new Vector3(0.42f, 1.13f, 2), zero.transform.position);
        Application.isPlaying = true;
        DiscretePositioning playing = Snapped(0.5f);
        PlayerLoop.Step();
        Assert.Equal(new Vector3(0.42f, 1.13f, 2), playing.transform.position);
    }

    [Fact]
    public void AnimationTesterStepsTheParametersOnKeyRelease()
    {
        Host.Fresh();
        GameObject g = new GameObject("Tester");
        Animator animator = g.AddComponent<Animator>();
        g.AddComponent<AnimationTerster>();
        PlayerLoop.Step();
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        // Console output is captured to check the printed lines. It is restored in finally, even
        // when an assert fails.
        Console.SetOut(printed);
        try
        {
            Input.Press(KeyCode.A);
            PlayerLoop.Step();
            // While A is held nothing changes yet; the change is expected only on release.
            Assert.False(animator.GetBool("inAir"));
            Input.Release(KeyCode.A);
            PlayerLoop.Step();
            // After the A release, the W, W, Q and X taps and 25 Z taps, inAir must be true,
            // xSpeed 0.05 and ySpeed -1. The output must start with the falling line followed by
            // the walk line.
            foreach (KeyCode k in new[] { KeyCode.W, KeyCode.W, KeyCode.Q, KeyCode.X })
            {
                Host.Hold(k, 1);
                PlayerLoop.Step();
            }
            for (int i = 0; i < 25; i++)
            {
                Host.Hold(KeyCode.Z, 1);
                PlayerLoop.Step();
            }
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.True(animator.GetBool("inAir"));
        Assert.Equal(0.05f, animator.GetFloat("xSpeed"), 4);
        Assert.Equal(-1, animator.GetFloat("ySpeed"));
        Assert.StartsWith("Adjusted falling to True" + Environment.NewLine + "Adjusted walk to 0.05", printed.ToString());
    }
}
