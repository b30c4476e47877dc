using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, through the example's scenes and commands, then the rules the jobs rest on.
/// </summary>
public class JobTests
{
    static List<string> Play(params string[] commands)
    {
        Game.Start();
        foreach (string command in commands) Game.Command(command);
        return Host.Log;
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponentInChildren<T>();

    static float Hand(string name) => GameObject.Find(name).transform.localEulerAngles.z;

    /// <summary>Degrees between two angles, across 360.</summary>
    static float Off(float a, float b) => System.Math.Abs(((a - b) % 360 + 540) % 360 - 180);

    [Fact]
    public void DoorOpensAndClosesWithItsPromptAndRefusalsLeaveDoorsShut()
    {
        List<string> log = Play("use RoomDoor", "use RoomDoor", "wait 1", "use RoomDoor", "use RoomDoor", "wait 1",
            "use KeyDoor", "use LockedDoor", "use SecretDoor");
        Assert.Equal(new[] { "message HUDTextGrab: Close the door", "message HUDTextGrab: Open the door" },
            log.Where(l => l.StartsWith("message HUDTextGrab")).Take(2));
        Assert.Single(log, "RoomDoor animation DoorOpen");
        Assert.Single(log, "RoomDoor animation DoorClose");
        Assert.Contains("message HUDTextPickupUsed: You need four keys to open this door", log);
        Assert.Equal(3, log.Count(l => l == "message HUDTextGrab: Locked"));
        Assert.All(new[] { "RoomDoor", "KeyDoor", "LockedDoor", "SecretDoor" }, d => Assert.False(Get<Doors>(d).OpenDoor));
    }

    [Fact]
    public void DoorEffectsRun()
    {
        List<string> log = Play("use RoomDoor", "use ScareDoor", "wait 7");
        Assert.Contains("message Wind: True", log);
        Assert.Contains("Doll hidden", log);
        Assert.Equal(10f, vp_LocalPlayer.Camera.ShakeAmplitude.x);
        Assert.Contains("Player sound heartbeat", log);
        Assert.False(Get<EvilnessaAI>("Player").sourceHeartbeat.isPlaying);
        Play("use ScreamDoor", "wait 1");
        Assert.DoesNotContain("Evilnessa shown", log);
        Game.Command("wait 0.3");
        Assert.Contains("Evilnessa shown", log);
        Assert.Equal(0.5f, Get<UnityStandardAssets.ImageEffects.NoiseAndScratches>("CameraEvilnessa").grainIntensityMax);
    }

    [Fact]
    public void CampfireIsLitOnlyWithTheLighter()
    {
        List<string> log = Play("use Chest", "wait 2", "use Book", "use Axe", "wait 1.5", "enter TriggerEnd", "use Campfire");
        Assert.Contains("message HUDTextPickupUsed: I have nothing to light it with", log);
        Assert.DoesNotContain("Fire shown", log);
        Play("use Chest", "wait 2", "use Book", "use Axe", "wait 1.5", "enter TriggerEnd", "use Lighter", "use Campfire");
        Assert.Contains("Fire shown", log);
        Assert.Contains("CollFinal shown", log);
        Assert.Contains("Campfire sound fire", log);
        Assert.Contains("message HUDTextPickupUsed: The fire is burning. Throw her book into it.", log);
        Assert.NotNull(GameObject.Find("Campfire"));
        Game.Command("wait 2");
        Assert.Null(GameObject.Find("Campfire"));
    }

    [Fact]
    public void ClockShowsTheTimeAndTicksWhileActive()
    {
        List<string> log = Play();
        System.DateTime now = System.DateTime.Now;
        Assert.InRange(Off(Hand("ArrowHour"), now.Hour * 30 + now.Minute / 2f), 0, 0.5f);
        Assert.InRange(Off(Hand("ArrowMin"), now.Minute * 6), 0, 6);
        Assert.InRange(Off(Hand("ArrowSec"), now.Second * 6), 0, 6);
        Game.Command("wait 3");
        Assert.Equal(4, log.Count(l => l.StartsWith("Clock sound tick")));
        Get<Clock>("Clock").ActiveClock = false;
        Game.Command("wait 3");
        Assert.Equal(4, log.Count(l => l.StartsWith("Clock sound tick")));
        Get<Clock>("Clock").ActiveClock = true;
        Game.Command("wait 1");
        Assert.Equal(6, log.Count(l => l.StartsWith("Clock sound tick")));
    }
}
