/*
 * Drives an ElevatorScript frame by frame with PlayerLoop.Step and checks its position and
 * GetVelocity. The tests cover three cases: a pause at each stop, a button trigger that switches
 * the elevator on, and the order in which it visits three points. Each test starts with
 * Host.Fresh, so the scene is empty and no key is held, and then builds the elevator with the
 * Elevator helper.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ElevatorTests
{
    /// <summary>
    /// The elevator's own object is the first stop, so positions[0] is the moving body itself, and
    /// each further value in xs becomes a separate point object. xs must hold at least one value,
    /// or reading xs[0] throws.
    /// </summary>
    static ElevatorScript Elevator(float delay, params float[] xs)
    {
        GameObject g = Scenes.Box("Elevator", xs[0], 0, 2, 0.5f);
        // A kinematic body is not moved by gravity or collisions, so only the script moves it.
        g.AddComponent<Rigidbody2D>().isKinematic = true;
        ElevatorScript e = g.AddComponent<ElevatorScript>();
        e.positions = new List<GameObject> { g };
        for (int i = 1; i < xs.Length; i++) e.positions.Add(Scenes.Box("Point" + i, xs[i], 0, 0, 0, "Default"));
        e.delayBeforeMove = delay;
        return e;
    }

    [Fact]
    public void WaitsAtEachPointWithNoVelocity()
    {
        Host.Fresh();
        ElevatorScript e = Elevator(1, 0, 2);
        e.enab = true;
        // Steps until the elevator nears the far point at 2, giving up after 300 frames. One extra
        // step is taken before x is sampled, and for the next 45 frames x must stay exactly the
        // same with a velocity of 0.
        for (int i = 0; i < 300 && e.transform.position.x < 1.9f; i++) PlayerLoop.Step();
        PlayerLoop.Step();
        float x = e.transform.position.x;
        for (int i = 0; i < 45; i++)
        {
            PlayerLoop.Step();
            Assert.Equal(x, e.transform.position.x);
            Assert.Equal(0, e.GetVelocity().x);
        }
        // Twenty frames later the elevator must be heading back toward 0, with GetVelocity().x
        // equal to -0.02 to four decimals.
        PlayerLoop.Step(20);
        Assert.True(e.transform.position.x < x - 0.1f);
        Assert.Equal(-0.02f, e.GetVelocity().x, 4);
    }

    [Fact]
    public void ButtonPressedByAPlayerSwitchesItsElevatorsOn()
    {
        Host.Fresh();
        // enab is left false here, so only the button can start this elevator.
        ElevatorScript e = Elevator(0, 0, 2);
        GameObject button = Scenes.Box("Button", 5, 1, 0.5f, 0.5f, "Default");
        button.GetComponent<BoxCollider2D>().isTrigger = true;
        button.AddComponent<SpriteRenderer>();
        EnableElevatorsScript b = button.AddComponent<EnableElevatorsScript>();
        b.pressed = new Sprite();
        b.elevators = new[] { e.gameObject };
        Scenes.Box("Ground", 5, 0, 4, 1);
        Scenes.Player(0, 4, 0.95f, Scenes.Keys0);
        PlayerLoop.Step(20);
        Assert.Equal(0, e.transform.position.x);

        // Holding RightArrow for 40 frames must carry the player into the button's trigger. That
        // swaps the button sprite to pressed and sets the elevator moving toward 2.
        Host.Hold(KeyCode.RightArrow, 40);
        PlayerLoop.Step(10);
        Assert.Same(b.pressed, button.GetComponent<SpriteRenderer>().sprite);
        Assert.True(e.transform.position.x > 0.1f);
        Assert.Equal(0.02f, e.GetVelocity().x, 4);
    }

    [Fact]
    public void ThreePointsRunThereAndBackAndRoundAgain()
    {
        Host.Fresh();
        ElevatorScript e = Elevator(0.1f, 0, 2, 4);
        e.enab = true;
        List<float> stops = new List<float>();
        float last = float.NaN;
        for (int i = 0; i < 700; i++)
        {
            PlayerLoop.Step();
            float x = e.transform.position.x;
            // A stop is recorded when x repeats exactly between two frames, rounded to a whole
            // number. A repeat of the last recorded stop is skipped, so x at 2.0, 2.0, 2.0 adds a
            // single 2.
            if (x == last && (stops.Count == 0 || stops[^1] != Mathf.Round(x))) stops.Add(Mathf.Round(x));
            last = x;
        }

        // The elevator must go 0, 2, 4, come back through 2 to 0, and then go round again.
        Assert.Equal(new float[] { 0, 2, 4, 2, 0, 2, 4 }, stops.Take(7));
    }
}
