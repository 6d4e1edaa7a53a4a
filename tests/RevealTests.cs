/*
 * Tests revealing with the ShowerScript circle around a player. Things inside the circle become
 * opaque and gain a collider, and a CircleGrowScript pickup widens the circle. A revealed enemy
 * wakes and heads for the nearest player, and stops changing speed after some time out of sight. A
 * collectable pulses until a player takes it. The helpers split each object into a visible or
 * physical part carrying the script and a child trigger box given "Show".
 */
using UnityEngine;
using Xunit;

public class RevealTests
{
    // A thing as a level holds it: its shown part first, then the box the circles find.
    static InformShowScript Thing(float x)
    {
        GameObject thing = new GameObject("Thing");
        GameObject shown = Scenes.Box("Shown", x, 1, 1, 0.2f);
        shown.transform.parent = thing.transform;
        shown.AddComponent<SpriteRenderer>();
        GameObject seen = Scenes.Box("Seen", x, 1, 1, 0.2f, "Show");
        seen.GetComponent<BoxCollider2D>().isTrigger = true;
        seen.transform.parent = thing.transform;
        // The script sits on the shown box, so its SpriteRenderer and Collider2D are reached
        // through the returned component.
        return shown.AddComponent<InformShowScript>();
    }

    static void Tap(KeyCode key)
    {
        // One frame held plus one frame free lets consecutive taps count as separate presses.
        Host.Hold(key, 1);
        PlayerLoop.Step();
    }

    [Fact]
    public void CircleRevealsThingsAndGrowsWithAPickup()
    {
        Host.Fresh();
        Scenes.Box("Ground", 0, 0, 40, 1);
        PlayerScript2 p = Scenes.Player(0, 0, 0.95f, Scenes.Keys0);
        InformShowScript thing = Thing(4);
        PlayerLoop.Step(10);
        // At x 4 the thing starts outside the circle: alpha 0 and collider off.
        Assert.Equal(0, thing.GetComponent<SpriteRenderer>().color.a);
        Assert.False(thing.GetComponent<Collider2D>().enabled);

        // After a DownArrow tap and 25 frames, myRadius must be 4 and the player's first child
        // scaled to 1.6. The thing at 4 must then be opaque with its collider on.
        Tap(KeyCode.DownArrow);
        PlayerLoop.Step(25);
        ShowerScript shower = p.GetComponent<ShowerScript>();
        Assert.Equal(4, shower.myRadius);
        Assert.Equal(1.6f, p.transform.GetChild(0).localScale.x, 4);
        Assert.Equal(1, thing.GetComponent<SpriteRenderer>().color.a);
        Assert.True(thing.GetComponent<Collider2D>().enabled);

        // A pickup placed at the player raises myRadius by 0.6, from 4 to 4.6, within two frames
        // and is destroyed.
        GameObject pickup = Scenes.Box("Pickup", 0, 1, 0.3f, 0.3f, "Default");
        pickup.GetComponent<BoxCollider2D>().isTrigger = true;
        pickup.AddComponent<CircleGrowScript>();
        PlayerLoop.Step(2);
        Assert.Equal(4.6f, shower.myRadius, 4);
        Assert.False(pickup);
    }

    [Fact]
    public void OutOfTheCircleAThingFadesOutAndLosesItsCollider()
    {
        Host.Fresh();
        Scenes.Box("Ground", 0, 0, 40, 1);
        // With myRadius set to 4, the thing at 3.5 starts revealed.
        Scenes.Player(0, 0, 0.95f, Scenes.Keys0).GetComponent<ShowerScript>().myRadius = 4;
        InformShowScript thing = Thing(3.5f);
        PlayerLoop.Step(10);
        Assert.True(thing.GetComponent<Collider2D>().enabled);

        // A DownArrow tap makes it fade. After 20 frames it is partly faded but still solid, and
        // after 60 more it is transparent with no collider.
        Tap(KeyCode.DownArrow);
        PlayerLoop.Step(20);
        Assert.True(thing.GetComponent<SpriteRenderer>().color.a < 0.9f);
        Assert.True(thing.GetComponent<Collider2D>().enabled);
        PlayerLoop.Step(60);
        Assert.Equal(0, thing.GetComponent<SpriteRenderer>().color.a);
        Assert.False(thing.GetComponent<Collider2D>().enabled);
    }

    static VihuScript Enemy(float x)
    {
        GameObject enemy = Scenes.Box("Enemy", x, 0.75f, 0.5f, 0.5f, "Default");
        // Gravity is 0 until the enemy wakes; afterwards gravityScale must be 1.
        enemy.AddComponent<Rigidbody2D>().gravityScale = 0;
        GameObject trigger = Scenes.Box("Trigger", x, 0.75f, 0.5f, 0.5f, "Show");
        trigger.GetComponent<BoxCollider2D>().isTrigger = true;
        trigger.transform.parent = enemy.transform;
        trigger.AddComponent<VihuTriggerScript>();
        return enemy.AddComponent<VihuScript>();
    }

    [Fact]
    public void RevealedEnemyWakesAndGoesForTheNearestPlayer()
    {
        Host.Fresh();
        // Seeding Random makes any random choices the same on every run.
        Random.InitState(1);
        Scenes.Box("Ground", 0, 0, 40, 1);
        Scenes.Player(0, 0, 0.95f, Scenes.Keys0);
        // Player 1 at x 10 is nearer to the enemy at 8.5 than player 0 at 0. So the enemy must
        // move right and turn localScale.x negative. It must also rise above 0.8 at some point and
        // end near 0.75.
        Scenes.Player(1, 10, 0.95f, Scenes.Keys1);
        VihuScript enemy = Enemy(8.5f);
        Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
        float maxY = 0;
        for (int i = 0; i < 40; i++)
        {
            PlayerLoop.Step();
            maxY = Mathf.Max(maxY, enemy.transform.position.y);
        }

        Assert.Equal(1, body.gravityScale);
        Assert.True(enemy.transform.position.x > 8.6f);
        Assert.True(enemy.transform.localScale.x < 0);
        Assert.True(maxY > 0.8f);
        Assert.Equal(0.75f, enemy.transform.position.y, 1);
    }

    [Fact]
    public void EnemyUnrevealedForThreeSecondsStops()
    {
        Host.Fresh();
        Scenes.Box("Ground", 0, 0, 400, 1);
        PlayerScript2 p = Scenes.Player(0, 0, 0.95f, Scenes.Keys0);
        VihuScript enemy = Enemy(1.5f);
        Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
        PlayerLoop.Step(10);
        // Sending the player 100 units away leaves the enemy unrevealed. After 140 frames its
        // velocity still changes from one frame to the next.
        p.transform.position = new Vector3(-100, 0.95f, 0);
        PlayerLoop.Step(140);
        float vx = body.velocity.x;
        PlayerLoop.Step();
        Assert.NotEqual(vx, body.velocity.x);

        // From 20 frames later, its velocity must stay fixed for 50 frames.
        PlayerLoop.Step(20);
        vx = body.velocity.x;
        PlayerLoop.Step(50);
        Assert.Equal(vx, body.velocity.x);
    }

    [Fact]
    public void CollectablePulsesAndAPlayerTakesIt()
    {
        Host.Fresh();
        Scenes.Box("Ground", 0, 0, 40, 1);
        GameObject item = Scenes.Box("Collectable", 3, 1, 0.5f, 0.5f, "Default");
        item.tag = "Collectable";
        item.GetComponent<BoxCollider2D>().isTrigger = true;
        SpriteRenderer look = item.AddComponent<SpriteRenderer>();
        item.AddComponent<CollectableScript>();
        SpriteRenderer glow = new GameObject("Glow").AddComponent<SpriteRenderer>();
        glow.transform.parent = item.transform;
        Scenes.Player(0, 0, 0.95f, Scenes.Keys0);
        float min = 1;
        // Tracks the lowest alpha over 150 frames. The pulse must dip below 0.15 and end at least
        // 0.05 above that dip, with the renderer still on.
        for (int i = 0; i < 150; i++)
        {
            PlayerLoop.Step();
            min = Mathf.Min(min, look.color.a);
        }
        Assert.True(min < 0.15f);
        Assert.True(look.color.a > min + 0.05f);
        Assert.True(look.enabled);

        // Walking right for 80 frames reaches the item at x 3. Taking it turns off both renderers
        // and sets the tag to Untagged.
        Host.Hold(KeyCode.RightArrow, 80);
        Assert.False(look.enabled);
        Assert.False(glow.enabled);
        Assert.Equal("Untagged", item.tag);
    }
}

