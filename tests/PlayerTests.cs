using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void PlayersWalkJumpAndLand()
    {
        Host.Fresh();
        Scenes.Box("Ground", 0, 0, 40, 1);
        PlayerScript2 walker = Scenes.Player(0, 0, 0.95f, Scenes.Keys0);
        PlayerScript2 jumper = Scenes.Player(1, 3, 0.95f, Scenes.Keys1);
        PlayerLoop.Step(5);

        Input.Press(KeyCode.RightArrow);
        Input.Press(KeyCode.W);
        PlayerLoop.Step(10);
        Assert.True(jumper.transform.position.y > 1.5f);
        Input.Release(KeyCode.W);
        PlayerLoop.Step(40);
        Input.Release(KeyCode.RightArrow);
        PlayerLoop.Step(50);

        Assert.True(walker.transform.position.x > 1);
        Assert.Equal(0.95f, walker.transform.position.y, 2);
        Assert.Equal(0.95f, jumper.transform.position.y, 2);
        Assert.Equal(3, jumper.transform.position.x, 2);
    }
}
