/*
 * Drives the Demo scene through the Play harness. Each test starts the scene on its own fresh data
 * folder, sends command strings through Do and reads results back from Host.Active objects and
 * Engine.Drawn. The tests cover a walker that waits for the up key, a character steered by the
 * arrows along a bounded path, a model spinning at a fixed rate, and a trigger that acts only on
 * nearby objects.
 */
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

public class DemoTests : Play
{
    [Fact]
    public void WalkerWaitsWithItsInfoUntilUpThenStopsAtTheNextPoint()
    {
        Start("Demo");
        Assert.Contains("label Welcome to this customized input example", Engine.Drawn);
        // With no input for a second, the walker is still at x = 0.
        Do("wait 1");
        Assert.Equal(0, Host.Active("Walker").transform.position.x);
        // Pressing UpArrow takes the welcome label away, so nothing is drawn a second later.
        Do("key UpArrow", "wait 1");
        Assert.Empty(Engine.Drawn);
        Do("wait 2");
        // Two more seconds bring the walker to x = 4, compared to three decimals, and the arrival
        // label for waypoint 2 is drawn.
        Assert.Equal(4, Host.Active("Walker").transform.position.x, 3);
        Assert.Contains("label Waypoint 2 reached", Engine.Drawn);
    }

    [Fact]
    public void CharacterWalksWithTheArrowsWithinItsPath()
    {
        Start("Demo");
        Transform character = Host.Active("Character").transform;
        Animator animator = character.GetComponent<Animator>();
        Do("hold right 2");
        // Holding right for 2 s moves z from 0 to 8, which is 4 units a second, the same value the
        // Speed parameter reports.
        Assert.Equal(8, character.position.z, 3);
        Assert.Equal(4, animator.GetFloat("Speed"));
        Do("hold left 1");
        Assert.Equal(4, character.position.z, 3);
        // Holding left for 1 s brings z back from 8 to 4 and turns the character to face 180
        // degrees.
        Assert.Equal(180, character.localEulerAngles.y, 3);
        Do("hold right 5");
        // Five seconds at 4 units a second would reach z = 24, but the path stops it at 10, and
        // Speed drops to 0 once it is held there.
        Assert.Equal(10, character.position.z, 3);
        Assert.Equal(0, animator.GetFloat("Speed"));
    }

    [Fact]
    public void ModelTurnsEvenlyAboutItsLocalX()
    {
        Start("Demo");
        Transform model = Host.Active("Model").transform;
        float start = model.localEulerAngles.x;
        Do("wait 1");
        // The model turns 90 degrees a second: +90 after 1 s and +135 after 1.5 s in all.
        Assert.Equal(start + 90, model.localEulerAngles.x, 2);
        Do("wait 0.5");
        Assert.Equal(start + 135, model.localEulerAngles.x, 2);
    }

    [Fact]
    public void TriggerStopsNearWalkersAndPushesNearBodiesOnly()
    {
        Start("Demo");
        Do("touch Trigger");
        Assert.True(Host.Active("Buggy").GetComponent<navMove>().stopped);
        Assert.False(Host.Active("Buggy").GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
        Assert.False(Host.Active("Buggy").GetComponent<Collider>().isTrigger);
        Vector3 pushed = Host.Active("Crate").GetComponent<Rigidbody>().velocity;
        // The near crate is pushed along +x and harder upward, while FarCrate stays at rest.
        Assert.True(pushed.x > 0 && pushed.y > pushed.x);
        Assert.Equal(0, Host.Active("FarCrate").GetComponent<Rigidbody>().velocity.magnitude);

        // Starting the scene again resets it, so this run sees an untouched buggy with the
        // trigger's onTrigger turned off.
        Start("Demo");
        Host.Active("Trigger").GetComponent<EventCollisionTrigger>().onTrigger = false;
        Do("touch Trigger");
        Assert.False(Host.Active("Buggy").GetComponent<navMove>().stopped);
    }
}
