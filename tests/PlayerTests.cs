/*
 * Exercises the two player controllers in small scenes. PlayerScript2 is tested walking, jumping,
 * using coyote time, stopping at walls and ceilings, riding an elevator and falling out of Level1.
 * The simpler PlayerScript is tested walking, jumping and landing. Positions are checked after
 * fixed frame counts, and 0.95 is the resting height on the ground box used here. The animator on
 * each player's second child holds inAir, xSpeed and ySpeed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    static float Y(PlayerScript2 p) => p.transform.position.y;

    [Fact]
    public void PlayersWalkJumpAndLand()
    {
        Host.Fresh();
        Scenes.Box("Ground", 0, 0, 40, 1);
        PlayerScript2 walker = Scenes.Player(0, 0, 0.95f, Scenes.Keys0);
        PlayerScript2 jumper = Scenes.Player(1, 3, 0.95f, Scenes.Keys1);
        // Animator parameters are read from the player's second child.
        Animator animator = jumper.transform.GetChild(1).GetComponent<Animator>();
        PlayerLoop.Step(5);

        Input.Press(KeyCode.RightArrow);
        // RightArrow moves player 0 and W jumps player 1, so one only walks and the other only
        // jumps. After 10 frames the walker must still be below x 0.2.
        Input.Press(KeyCode.W);
        PlayerLoop.Step(10);
        Assert.True(Y(jumper) > 1.5f);
        Assert.True(animator.GetBool("inAir"));
        Assert.Equal(1, animator.GetFloat("ySpeed"));
        Assert.True(walker.transform.position.x < 0.2f);
        float top = Y(jumper);
        // Letting go of W must cut the rise short: three frames later the jumper is at most 0.1
        // above its height at release.
        Input.Release(KeyCode.W);
        PlayerLoop.Step(3);
        Assert.True(Y(jumper) < top + 0.1f);
        PlayerLoop.Step(37);
        Input.Release(KeyCode.RightArrow);
        PlayerLoop.Step(50);

        Assert.True(walker.transform.position.x > 1);
        // Both players must end on the ground at 0.95. The jumper, never given a sideways key,
        // must still be at x 3.
        Assert.Equal(0.95f, Y(walker), 2);
        Assert.Equal(0.95f, Y(jumper), 2);
        Assert.Equal(3, jumper.transform.position.x, 2);
        Assert.False(animator.GetBool("inAir"));
        Assert.NotEmpty(jumper.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void JumpAfterWalkingOffAnEdgeGoesOnlyWithinCoyoteTime()
    {
        Host.Fresh();
        Scenes.Box("Ledge", -1, 0, 4, 1);
        Scenes.Box("Other ledge", -1, -10, 4, 1);
        // Both players start at x 0.5 on ledges ten units apart and walk off the edge together.
        // The loop stops as soon as the early player dips below 0.94.
        PlayerScript2 early = Scenes.Player(0, 0.5f, 0.95f, Scenes.Keys0);
        PlayerScript2 late = Scenes.Player(1, 0.5f, -9.05f, Scenes.Keys1);
        Input.Press(KeyCode.RightArrow);
        Input.Press(KeyCode.D);
        for (int i = 0; i < 200 && Y(early) > 0.94f; i++) PlayerLoop.Step();
        float earlyY = Y(early), lateY = Y(late);
        // The early player jumps with UpArrow at once. The late player's W comes 15 frames after
        // leaving the edge. The early player must rise by more than 0.5, while the late player
        // must keep falling.
        Input.Press(KeyCode.UpArrow);
        PlayerLoop.Step(15);
        Input.Press(KeyCode.W);
        PlayerLoop.Step(5);

        Assert.True(Y(early) > earlyY + 0.5f);
        Assert.True(Y(late) < lateY - 0.5f);
        // Ten frames on, the late player must drop 0.07 per frame, checked to three decimals.
        PlayerLoop.Step(10);
        lateY = Y(late);
        PlayerLoop.Step();
        Assert.Equal(0.07f, lateY - Y(late), 3);
    }

    [Fact]
    public void WallStopsMovementInTheAir()
    {
        Host.Fresh();
        Scenes.Box("Ground", 0, 0, 40, 1);
        Scenes.Box("Wall", 2, 3, 0.5f, 5);
        PlayerScript2 p = Scenes.Player(0, 1, 0.95f, Scenes.Keys0);
        Animator animator = p.transform.GetChild(1).GetComponent<Animator>();
        PlayerLoop.Step(5);
        Input.Press(KeyCode.RightArrow);
        Input.Press(KeyCode.UpArrow);
        // Pushing right while jumping for 40 frames must leave the player at x 1.51 or less, with
        // xSpeed 0.
        PlayerLoop.Step(40);

        Assert.True(p.transform.position.x < 1.5f + 0.01f);
        Assert.Equal(0, animator.GetFloat("xSpeed"));
    }

    [Fact]
    public void CeilingEndsTheRise()
    {
        Host.Fresh();
        Scenes.Box("Ground", 0, 0, 40, 1);
        Scenes.Box("Ceiling", 0, 1.6f, 2, 0.5f);
        PlayerScript2 p = Scenes.Player(0, 0, 0.95f, Scenes.Keys0);
        PlayerLoop.Step(5);
        Input.Press(KeyCode.UpArrow);
        List<float> ys = new List<float>();
        // Samples the height for 22 frames. With the ceiling box above, the peak must not pass
        // 1.26, and by the last frame the player must be back at 0.95.
        for (int i = 0; i < 22; i++)
        {
            PlayerLoop.Step();
            ys.Add(Y(p));
        }

        Assert.True(ys.Max() <= 1.25f + 0.01f);
        Assert.Equal(0.95f, ys[^1], 2);
    }

    [Fact]
    public void PlayerRidesAMovingPlatform()
    {
        Host.Fresh();
        GameObject lift = Scenes.Box("Lift", 0, 0, 2, 0.5f);
        lift.AddComponent<Rigidbody2D>().isKinematic = true;
        ElevatorScript e = lift.AddComponent<ElevatorScript>();
        // The lift is its own first stop and Far is its second, and enab starts it moving straight
        // away.
        e.positions = new List<GameObject> { lift, Scenes.Box("Far", 3, 0, 0, 0, "Default") };
        e.enab = true;
        PlayerScript2 p = Scenes.Player(0, 0, 0.7f, Scenes.Keys0);
        PlayerLoop.Step(60);

        Assert.True(lift.transform.position.x > 1);
        // A player placed at y 0.7 must be carried along the lift, with matching x when both are
        // rounded to one decimal, and must keep its height.
        Assert.Equal(lift.transform.position.x, p.transform.position.x, 1);
        Assert.Equal(0.7f, Y(p), 2);
    }

    [Fact]
    public void FallingBelowTheBoundPlaysTheFallThenReloads()
    {
        Host.Load("Level1");
        GameObject bound = GameObject.Find("FreeFallBound");
        // Gives the fall clip the name "fall" so the played sound can be recognised later.
        bound.GetComponent<FreeFallPlayer>().myclip = AudioClip.Create("fall", 22050, 1, 44100, false);
        AudioSource music = Camera.main.GetComponent<AudioSource>();
        Input.Press(KeyCode.LeftArrow);
        // Holding LeftArrow walks player 0 off Level1. The loop waits for the bound's first sound,
        // then runs 20 more frames.
        for (int i = 0; i < 500 && bound.GetComponent<AudioSource>().played.Count == 0; i++) PlayerLoop.Step();
        PlayerLoop.Step(20);

        Assert.Equal("fall", bound.GetComponent<AudioSource>().played[0].name);
        Assert.True(music.volume < 1);
        // The bound must still exist 20 frames after the sound but be destroyed 10 frames later.
        // By then Level1 has been reloaded with a new FreeFallBound.
        Assert.True(bound);
        PlayerLoop.Step(10);
        Assert.False(bound);
        Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("FreeFallBound"));
    }

    [Fact]
    public void SimpleControllerWalksJumpsAndFalls()
    {
        Host.Fresh();
        Scenes.Box("Ground", 0, 0, 40, 1);
        GameObject g = Scenes.Box("Simple", 0, 0.75f, 0.5f, 0.5f, "Default");
        Rigidbody2D body = g.AddComponent<Rigidbody2D>();
        g.AddComponent<PlayerScript>().keys = Scenes.Keys0;
        PlayerLoop.Step(5);
        Input.Press(KeyCode.RightArrow);
        PlayerLoop.Step(20);
        Assert.True(g.transform.position.x > 0.5f);

        Input.Press(KeyCode.UpArrow);
        PlayerLoop.Step(10);
        // While rising, gravityScale must be 0. It must be back to 1 twenty frames later, with
        // sideways velocity still above 0.4.
        Assert.Equal(0, body.gravityScale);
        Assert.True(g.transform.position.y > 1.5f);
        PlayerLoop.Step(20);
        Assert.Equal(1, body.gravityScale);
        Assert.True(body.velocity.x > 0.4f);
        PlayerLoop.Step(100);
        // After 100 more frames the body must rest at its starting height of 0.75.
        Assert.Equal(0.75f, g.transform.position.y, 2);

        Input.Release(KeyCode.UpArrow);
        Input.Release(KeyCode.RightArrow);
        PlayerLoop.Step(5);
        // With both keys released and five frames to settle, a three-frame UpArrow hold must lift
        // it above 1.
        Host.Hold(KeyCode.UpArrow, 3);
        Assert.True(g.transform.position.y > 1);
    }
}
