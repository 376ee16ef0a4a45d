/*
 * Checks the moving and physical obstacles of Level1 by playing frames and sampling positions,
 * rotations and velocities: the spinner, the movers, the wave and explosion blocks, the blender,
 * the traps, the road cleaner and the colour gate. Range gives the least and greatest of a value
 * over a span of play, and Angle tells whether two rotations differ.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The obstacles of the levels, as they stand in Level1.
public class ObstacleTests
{
    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// q and −q are one rotation, so the absolute dot product is compared: near 1 gives 0 (same
    /// rotation), below 0.99999 gives 1 (it turned).
    /// </summary>
    static float Angle(Quaternion a, Quaternion b) => Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) < 0.99999f ? 1 : 0;

    // The least and greatest value over that many seconds of play.
    static (float min, float max) Range(Func<float> value, float seconds)
    {
        float min = float.MaxValue, max = float.MinValue;
        // Frames are counted at 60 a second, so 3.2 s gives 192 frames, each sampled after it is
        // played.
        for (int i = 0; i < seconds * 60; i++) { PlayerLoop.Frame(); min = Math.Min(min, value()); max = Math.Max(max, value()); }
        return (min, max);
    }

    [Fact]
    public void Rotate_spins_as_the_ball_nears_and_stops_on_contact()
    {
        Game.StartRun();
        var spinner = Find<rotate>().transform;
        var start = spinner.rotation;
        Host.Wait(0.5f);
        // The spinner stays still for the first half second of the run and has turned by 1.5 s.
        Assert.Equal(start, spinner.rotation);
        Host.Wait(1);
        Assert.Equal(1, Angle(start, spinner.rotation));
        // A block one unit ahead of it stops the spin within 0.05 s.
        Game.Child("Block").transform.position = spinner.position + Vector3.forward;
        Host.Wait(0.05f);
        var stopped = spinner.rotation;
        Host.Wait(0.5f);
        Assert.Equal(stopped, spinner.rotation);
    }

    [Fact]
    public void MakeMeMove_sways_around_its_start_and_turns()
    {
        Game.Launch();
        var mover = Find<MakeMeMove>();
        var (min, max) = Range(() => mover.transform.localPosition.x, 3.2f);
        // About 3 units from one side to the other over 3.2 s, to one decimal; setting Rotate
        // turns it within one frame.
        Assert.Equal(3, max - min, 1);
        var rotation = mover.transform.rotation;
        mover.Rotate = true;
        PlayerLoop.Frame();
        Assert.Equal(1, Angle(rotation, mover.transform.rotation));
    }

    [Fact]
    public void Translate_LR_moves_between_zero_and_its_reach()
    {
        Game.Launch();
        var mover = Find<tranlate_LR>();
        var (min, max) = Range(() => mover.transform.position.x, 4.1f);
        // Over 4.1 s x runs from 0 to 4, to one decimal; with LeftRight off it runs from −4 to 0.
        Assert.Equal(0, min, 1);
        Assert.Equal(4, max, 1);
        mover.LeftRight = false;
        (min, max) = Range(() => mover.transform.position.x, 4.1f);
        Assert.Equal(-4, min, 1);
        Assert.Equal(0, max, 1);
    }

    [Fact]
    public void AddWaveMove_bounces_after_it_touches_the_road()
    {
        Game.Launch();
        var block = Find<AddWaveMove>().transform;
        var (min, max) = Range(() => block.localPosition.z, 1);
        // Within a second its local z reaches both about −5 and about 0.
        Assert.InRange(min, -5, -4.8f);
        Assert.InRange(max, -0.3f, 0);
    }

    [Fact]
    public void AddExplosion_pushes_the_bodies_near_it_each_time_it_is_enabled()
    {
        Game.Launch();
        var crate = Game.Child("Crate").GetComponent<Rigidbody>();
        Assert.False(crate.isKinematic);
        // The enabling during launch has already pushed the crate forward and up, with no sideways
        // speed.
        Assert.True(crate.velocity.z > 0 && crate.velocity.y > 0 && crate.velocity.x == 0);
        float speed = crate.velocity.magnitude;
        var explosion = Find<AddExplosion>().gameObject;
        explosion.SetActive(false);
        explosion.SetActive(true);
        // Enabling it again pushes the crate past 1.5 times its speed, while Block's body stays
        // still.
        Assert.True(crate.velocity.magnitude > speed * 1.5f);
        Assert.False(Game.Child("Block").GetComponent<Rigidbody>().velocity.magnitude > 0);
    }

    [Fact]
    public void BlendObject_splits_the_first_body_that_hits_it()
    {
        Game.Launch();
        var crate = Game.Child("Crate");
        var blender = Find<blendObject>().transform;
        crate.transform.position = blender.position;
        Host.Wait(0.05f);
        var copies = UnityEngine.Object.FindObjectsOfType<GameObject>().Where(o => o.name == "Crate(Clone)").ToArray();
        // The crate splits into 10 copies of half its scale under the level and is switched off.
        Assert.Equal(10, copies.Length);
        Assert.All(copies, c => Assert.Equal(crate.transform.localScale / 2, c.transform.localScale));
        Assert.All(copies, c => Assert.Same(Game.Level, c.transform.parent));
        Assert.False(crate.activeSelf);
        Game.Child("Block").transform.position = blender.position;
        Host.Wait(0.05f);
        Assert.True(Game.Child("Block").activeSelf);
        // Only the first body splits: Block stays active and the clones still number 10.
        Assert.Equal(10, UnityEngine.Object.FindObjectsOfType<GameObject>().Count(o => o.name.EndsWith("(Clone)")));
    }

    [Fact]
    public void Carryboxsett_freezes_rotation_about_x_and_y()
    {
        Game.Launch();
        Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY, Find<carryboxsett>().GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void TrapManager_pushes_the_traps_out_when_the_ball_enters()
    {
        Game.StartRun();
        var traps = Game.Children.Where(t => t.name == "Trap").Select(t => t.GetComponent<Rigidbody>()).OrderBy(t => t.transform.position.x).ToArray();
        Game.Until(() => !GameObject.Find("TrapTrigger"), 8);
        // Sorted by x, index 0 is the left trap: once the trigger is gone it moves to −x, the
        // right one to +x, both on layer 2.
        Assert.True(traps[0].velocity.x < 0 && traps[1].velocity.x > 0);
        Assert.All(traps, t => Assert.Equal(2, t.gameObject.layer));
    }

    [Fact]
    public void CleanTheRoad_switches_off_the_blocks_that_pass_the_ball()
    {
        Game.StartRun();
        Host.Wait(6);
        // Six seconds in, AgainstBlock has passed the ball and is off, while the mover and the
        // ball stay active.
        Assert.False(Game.Child("AgainstBlock").activeSelf);
        Assert.True(Find<MakeMeMove>().gameObject.activeSelf);
        Assert.True(Game.Ball.activeSelf);
    }

    [Fact]
    public void GateOfColor_changes_colour_and_paints_the_ball_and_blocks()
    {
        Game.StartRun();
        var gate = Find<GateOfColor>();
        var white = Color.white;
        // The wall leaves white within 2.1 s for one of gate_color; painted white again, it
        // changes again 1.9 to 2.1 s later.
        Game.Until(() => !gate.wall.material.color.Equals(white), 2.1f);
        Assert.Contains(gate.wall.material.color, gate.gate_color);
        gate.wall.material.color = white;
        Host.Wait(1.9f);
        Game.Until(() => !gate.wall.material.color.Equals(white), 0.2f);

        var ball = Game.Ball.GetComponent<Renderer>().material;
        var before = ball.color;
        // With the gate 1.5 units ahead, once it plays CloseTheGate the ball, its first part and
        // Block take the new colour and AgainstBlock keeps its own.
        gate.transform.parent.position = Game.Ball.transform.position + Vector3.forward * 1.5f;
        Game.Until(() => gate.transform.parent.GetComponent<Animator>().state == "CloseTheGate", 1);
        Assert.NotEqual(before, ball.color);
        Assert.Equal(ball.color, Game.Menu.Player.GetChild(0).GetChild(0).GetComponent<Renderer>().material.color);
        Assert.Equal(ball.color, Game.Child("Block").GetComponent<Renderer>().material.color);
        Assert.Equal(before, Game.Child("AgainstBlock").GetComponent<Renderer>().material.color);
    }
}
