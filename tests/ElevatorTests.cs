using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ElevatorTests
{
    static ElevatorScript Elevator(float delay, params float[] xs)
    {
        GameObject g = Scenes.Box("Elevator", xs[0], 0, 2, 0.5f);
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
        for (int i = 0; i < 300 && e.transform.position.x < 1.9f; i++) PlayerLoop.Step();
        PlayerLoop.Step();
        float x = e.transform.position.x;
        for (int i = 0; i < 45; i++)
        {
            PlayerLoop.Step();
            Assert.Equal(x, e.transform.position.x);
            Assert.Equal(0, e.GetVelocity().x);
        }
        PlayerLoop.Step(20);
        Assert.True(e.transform.position.x < x - 0.1f);
        Assert.Equal(-0.02f, e.GetVelocity().x, 4);
    }
}
