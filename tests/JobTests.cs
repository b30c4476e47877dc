/*
 * Plays the example through text commands and checks each job by the lines it adds to Host.Log and
 * by the state of scene objects afterwards. Play calls Game.Start, runs its commands in order and
 * returns Host.Log. Later Game.Command and Play calls in the same test are read through that same
 * returned list, so the tests rely on the log staying one list object. Test parallelization is
 * switched off for the assembly, because the game and the log are shared by every test. Small
 * helpers find components by object name, read clock-hand angles and compare angles across the 360
 * wrap.
 */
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
    /// <summary>
    /// Each command is a string such as "use X", "wait 2", "enter X", "leave X", "click X" or "load
    /// X", handed unchanged to Game.Command.
    /// </summary>
    static List<string> Play(params string[] commands)
    {
        // Called on every Play, so a test that calls Play twice starts its second run over, not
        // continuing the first.
        Game.Start();
        foreach (string command in commands) Game.Command(command);
        return Host.Log;
    }

    /// <summary>Chest, book and axe, then into the end trigger.</summary>
    static readonly string[] ToEndTrigger = { "use Chest", "wait 2", "use Book", "use Axe", "wait 1.5", "enter TriggerEnd" };

    /// <summary>
    /// Finds the object by exact name and takes the component from it or from any child, so a name
    /// can point at a parent.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponentInChildren<T>();

    /// <summary>
    /// Reads the z angle, the axis the clock hands turn around in the clock test.
    /// </summary>
    static float Hand(string name) => GameObject.Find(name).transform.localEulerAngles.z;

    /// <summary>Degrees between two angles, across 360.</summary>
    static float Off(float a, float b) => System.Math.Abs(((a - b) % 360 + 540) % 360 - 180);

    [Fact]
    public void DoorOpensAndClosesWithItsPromptAndRefusalsLeaveDoorsShut()
    {
        // The second use of each pair comes before the door's one-second swing ends, and only one
        // open and one close line are expected, so a use during the swing is refused.
        List<string> log = Play("use RoomDoor", "use RoomDoor", "wait 1", "use RoomDoor", "use RoomDoor", "wait 1",
            "use KeyDoor", "use LockedDoor", "use SecretDoor");
        // The first prompt after opening is the close text, so the prompt flips with the door
        // state.
        Assert.Equal(new[] { "message HUDTextGrab: Close the door", "message HUDTextGrab: Open the door" },
            log.Where(l => l.StartsWith("message HUDTextGrab")).Take(2));
        Assert.Single(log, "RoomDoor animation DoorOpen");
        Assert.Single(log, "RoomDoor animation DoorClose");
        Assert.Contains("message HUDTextPickupUsed: You need four keys to open this door", log);
        // Three refusals are expected from the three doors tried without keys.
        Assert.Equal(3, log.Count(l => l == "message HUDTextGrab: Locked"));
        Assert.All(new[] { "RoomDoor", "KeyDoor", "LockedDoor", "SecretDoor" }, d => Assert.False(Get<Doors>(d).OpenDoor));
    }

    [Fact]
    public void DoorEffectsRun()
    {
        // The seven-second wait lets the scare door's timed effects run: wind, hidden doll, camera
        // shake and the heartbeat whose volume is back at zero by the end.
        List<string> log = Play("use RoomDoor", "use ScareDoor", "wait 7");
        Assert.Contains("message Wind: True", log);
        Assert.Contains("Doll hidden", log);
        Assert.Equal(10f, vp_LocalPlayer.Camera.ShakeAmplitude.x);
        Assert.Contains("Player sound heartbeat", log);
        Assert.Equal(0, Get<EvilnessaAI>("Player").sourceHeartbeat.volume);
        // The scream door's screamer must appear between 1 and 1.3 seconds after use.
        Play("use ScreamDoor", "wait 1");
        Assert.DoesNotContain("Evilnessa shown", log);
        Game.Command("wait 0.3");
        Assert.Contains("Evilnessa shown", log);
        Assert.Equal(0.5f, Get<UnityStandardAssets.ImageEffects.NoiseAndScratches>("CameraEvilnessa").grainIntensityMax);
    }

    [Fact]
    public void CampfireIsLitOnlyWithTheLighter()
    {
        // Without the lighter in hand, the campfire gives a refusal and the fire stays hidden.
        List<string> log = Play(ToEndTrigger.Append("use Campfire").ToArray());
        Assert.Contains("message HUDTextPickupUsed: I have nothing to light it with", log);
        Assert.DoesNotContain("Fire shown", log);
        Play(ToEndTrigger.Concat(new[] { "use Lighter", "use Campfire" }).ToArray());
        Assert.Contains("Fire shown", log);
        Assert.Contains("CollFinal shown", log);
        Assert.Contains("Campfire sound fire", log);
        Assert.Contains("message HUDTextPickupUsed: The fire is burning. Throw her book into it.", log);
        Assert.NotNull(GameObject.Find("Campfire"));
        // The campfire object must be gone within two seconds of being lit.
        Game.Command("wait 2");
        Assert.Null(GameObject.Find("Campfire"));
    }

    [Fact]
    public void ClockShowsTheTimeAndTicksWhileActive()
    {
        List<string> log = Play();
        System.DateTime now = System.DateTime.Now;
        // Off folds the difference into 0 to 180. At 14:30, for example, the hour hand is expected
        // at 14*30+15 = 435; a hand at 75 gives ((75-435)%360+540)%360-180 = 0. The hour hand gets
        // one degree of slack; the others get six, one tick.
        Assert.InRange(Off(Hand("ArrowHour"), now.Hour * 30 + now.Minute / 2f), 0, 1);
        Assert.InRange(Off(Hand("ArrowMin"), now.Minute * 6), 0, 6);
        Assert.InRange(Off(Hand("ArrowSec"), now.Second * 6), 0, 6);
        Game.Command("wait 3");
        // The tick count is cumulative over the log: four ticks in the first three seconds, none
        // more while ActiveClock is false, and two more within one second of switching it back on.
        Assert.Equal(4, log.Count(l => l.StartsWith("Clock sound tick")));
        Get<Clock>("Clock").ActiveClock = false;
        Game.Command("wait 3");
        Assert.Equal(4, log.Count(l => l.StartsWith("Clock sound tick")));
        Get<Clock>("Clock").ActiveClock = true;
        Game.Command("wait 1");
        Assert.Equal(6, log.Count(l => l.StartsWith("Clock sound tick")));
    }

    [Fact]
    public void KeysAreSpreadOverTheSpawnPointsAndCollected()
    {
        List<string> log = Play();
        GameObject[] keys = GameObject.FindGameObjectsWithTag("Key");
        // Each key's parent is a transformKey spawn point, and four distinct parents mean no two
        // keys share a point.
        Assert.Equal(4, keys.Select(k => k.transform.parent).Where(p => p.CompareTag("transformKey")).Distinct().Count());
        Assert.Contains("KeyMarkers hidden", log);
        // Four keys open the key door, and the extra KeyPashalka key opens the secret door.
        Play("enter Key", "enter Key", "enter Key", "enter Key", "enter KeyPashalka", "use KeyDoor", "use SecretDoor", "wait 1");
        Assert.Equal(4, Get<KeysInventory>("Player").Key);
        Assert.Equal(1, Get<KeysInventory>("Player").KeyPashalka);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Key"));
        Assert.True(Get<Doors>("KeyDoor").OpenDoor && Get<Doors>("SecretDoor").OpenDoor);
        // The radio's spatial blend is zero once the secret door is open.
        Assert.Equal(0, Get<AudioSource>("Radio").spatialBlend);
    }

    [Fact]
    public void HideRoomFreezesTheCountdownOnlyWhileShutInside()
    {
        Play();
        EvilnessaAI ai = Get<EvilnessaAI>("Player");
        // The game starts inside the hide room with its door shut, so the countdown must not move.
        float timer = ai.timer;
        Game.Command("wait 1");
        Assert.Equal(timer, ai.timer);
        Game.Command("use RoomDoor");
        Game.Command("wait 1");
        Assert.True(ai.timer < timer);
        Game.Command("use RoomDoor");
        // The extra 0.1 second lets the closing swing finish before the freeze is checked again.
        Game.Command("wait 1.1");
        timer = ai.timer;
        Game.Command("wait 1");
        Assert.Equal(timer, ai.timer);
        Game.Command("leave Room");
        Game.Command("wait 1");
        Assert.True(ai.timer < timer);
    }

    [Fact]
    public void NotesShowTheirTextsAndCloseUndoesTheirEffects()
    {
        List<string> log = Play("use Note2");
        // Substring(15) strips the 15-character "TextDocs text: " prefix, leaving the note text.
        string Text() => log.Last(l => l.StartsWith("TextDocs text: ")).Substring(15);
        Assert.Equal(Localization.getLocalizedString("docs1"), Text());
        Assert.True(vp_LocalPlayer.EventHandler.Pause.Get());
        Assert.Contains("HUD_UI hidden", log);
        Assert.True(Get<UnityStandardAssets.ImageEffects.BlurOptimized>("CameraEvilnessa").enabled);
        Assert.Contains("Note2 sound paper", log);
        Assert.Contains("DocsUI shown", log);
        Game.Command("click ButtonDocsClose");
        Assert.False(vp_LocalPlayer.EventHandler.Pause.Get());
        Assert.NotNull(GameObject.Find("HUD_UI"));
        Assert.False(Get<UnityStandardAssets.ImageEffects.BlurOptimized>("CameraEvilnessa").enabled);
        Assert.Null(GameObject.Find("DocsUI"));
        Game.Command("use Note1");
        string second = Text();
        // Note1 takes docs2 or docs3 at random; docsNum keeps the one left unused, which must
        // differ from the one shown.
        Assert.Contains(second, new[] { "docs2", "docs3" }.Select(Localization.getLocalizedString));
        List<int> unused = Object.FindObjectOfType<DocsCount>().docsNum;
        Assert.NotEqual(second, Localization.getLocalizedString("docs" + unused.Single()));
        foreach (string command in new[] { "click ButtonDocsClose", "use Note1", "click ButtonDocsClose", "use Note2" })
        {
            Game.Command(command);
        }
        // The third text line is Note1's reopening, so a note keeps the text it first drew.
        Assert.Equal(second, log.Where(l => l.StartsWith("TextDocs text: ")).ElementAt(2).Substring(15));
        Assert.Equal(Localization.getLocalizedString("docs1"), Text());
        Game.Command("click ButtonDocsClose");
        Game.Command("use Note3");
        Assert.Equal(Localization.getLocalizedString("docsdiary"), Text());
    }

    [Fact]
    public void CabinetTogglesAndRefusesWhileOpening()
    {
        // The second use comes while the cabinet is still opening and adds neither animation nor
        // sound, so exactly four lines appear, in order.
        List<string> log = Play("use Cabinet", "use Cabinet", "wait 1", "use Cabinet");
        Assert.Equal(new[] { "Cabinet animation open", "Cabinet sound cabinet-open", "Cabinet animation close", "Cabinet sound cabinet-close" },
            log.Where(l => l.StartsWith("Cabinet animation") || l.StartsWith("Cabinet sound")));
    }

    [Fact]
    public void ChestOpensAndTheBookIsUsableTwoSecondsLater()
    {
        // vp_FPInput.Use prints the prompt only when the book's collider is enabled, so a missing
        // prompt at 1.9 seconds means the book is not yet usable.
        List<string> log = Play("use Chest", "use Book", "wait 1.9");
        Assert.Contains("Chest animation", log);
        Assert.DoesNotContain("Book: Take the book", log);
        Play("use Chest", "wait 2", "use Book");
        Assert.Contains("Book: Take the book", log);
    }

    [Fact]
    public void BookMakesTheAxeUsableAndSpeaksAfterItsClip()
    {
        // The book's dialog message comes at three seconds, not 2.9, while the axe is already
        // usable.
        List<string> log = Play("use Chest", "wait 2", "use Book", "wait 2.9");
        Assert.True(Get<Collider>("Axe").enabled);
        Assert.DoesNotContain("message TimeDialog: 20", log);
        Game.Command("wait 0.1");
        Assert.Contains("message TimeDialog: 20", log);
        Assert.Contains("message HUDTextPickupUsed: " + Localization.getLocalizedString("dialoggrabbook"), log);
        Assert.Null(GameObject.Find("Book"));
    }

    [Fact]
    public void AxeSpinsAndTakingItSwapsTheMainDoorForTheEnd()
    {
        List<string> log = Play("use Chest", "wait 2", "use Book");
        float x = GameObject.Find("Axe").transform.localEulerAngles.x;
        Game.Command("wait 1");
        // The axe turns 50 degrees a second about its local x axis, checked to three decimal
        // places.
        Assert.Equal(0, Off(GameObject.Find("Axe").transform.localEulerAngles.x, x + 50), 3);
        Game.Command("use Axe");
        Assert.Contains("ButtonAttack shown", log);
        Assert.Equal("Axe", vp_LocalPlayer.Inventory.items.Single().name);
        Assert.Contains("MainDoor hidden", log);
        Assert.Contains("MainDoorEnd shown", log);
        // TriggerEnd appears 1.5 seconds after the axe is taken, and the axe object later removes
        // itself.
        Assert.DoesNotContain("TriggerEnd shown", log);
        Game.Command("wait 1.5");
        Assert.Contains("TriggerEnd shown", log);
        Game.Command("wait 1");
        Assert.Contains("message HUDTextPickupUsed: " + Localization.getLocalizedString("axused"), log);
        Assert.Null(GameObject.Find("Axe"));
    }

    [Fact]
    public void EndTriggerRunsOnce()
    {
        // Leaving and re-entering the end trigger must not repeat its work: one hidden attack
        // button, one dialog line and an empty inventory.
        List<string> log = Play(ToEndTrigger.Concat(new[] { "wait 2", "leave TriggerEnd", "enter TriggerEnd", "wait 2" }).ToArray());
        Assert.Single(log, "ButtonAttack hidden");
        Assert.Empty(vp_LocalPlayer.Inventory.items);
        Assert.True(Get<Collider>("Lighter").enabled && Get<Collider>("Campfire").enabled);
        Assert.Single(log, "message HUDTextPickupUsed: " + Localization.getLocalizedString("ulicadialog"));
    }

    [Fact]
    public void FireBookPlaysTheEndingToItsButtons()
    {
        // The 25-second wait covers the ending after the book is burned.
        List<string> log = Play(ToEndTrigger.Concat(new[] { "use Lighter", "use Campfire", "use FireBook", "wait 25" }).ToArray());
        Assert.True(Get<EvilnessaAI>("Player").ScrimTimeOff);
        Assert.Contains("TextEnd text: " + Localization.getLocalizedString("endText2"), log);
        Assert.Contains("ButtonsEnd shown", log);
        // The end screen pauses time at zero, and the main-menu button restores it to one.
        Assert.Equal(0, Time.timeScale);
        Game.Command("click ButtonFaceBook");
        Assert.Equal("link https://www.facebook.com/examplestudio/", log.Last());
        Game.Command("click ButtonMainMenu");
        Assert.Equal("scene menu", log.Last());
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>Out of the hide room with the given seconds left on the ghost's countdown.</summary>
    static EvilnessaAI Ghost(float timer)
    {
        // Leaving the room lets the countdown run; timer is then set directly so a test can start
        // near a given moment.
        Play("leave Room");
        EvilnessaAI ai = Get<EvilnessaAI>("Player");
        ai.timer = timer;
        return ai;
    }

    [Fact]
    public void GhostWarnsScreamsAndClosingTheEyesInTimeEndsIt()
    {
        // With 21 seconds left, white noise is expected by 1.1 seconds, before any screamer.
        EvilnessaAI ai = Ghost(21);
        Game.Command("wait 1.1");
        Assert.Contains("CameraEvilnessa sound white-noise", Host.Log);
        Assert.DoesNotContain("Evilnessa shown", Host.Log);
        Game.Command("wait 21");
        Assert.Contains("Evilnessa shown", Host.Log);
        // Closing the eyes after the screamer hides the ghost and resets the countdown into the
        // asserted range of 115 to 180 without ending the game.
        Game.Command("click ButtonCloseEyes");
        Game.Command("wait 3");
        Assert.Contains("Evilnessa hidden", Host.Log);
        Assert.DoesNotContain("GameOver", Host.Log);
        Assert.InRange(ai.timer, 115, 180);
    }

    [Fact]
    public void GhostEndsTheGameThreeSecondsAfterTheScreamer()
    {
        // Half a second of countdown plus three seconds after the screamer puts game over at 3.5
        // seconds, between the 3.4 and 3.6 checks.
        Ghost(0.5f);
        Game.Command("wait 3.4");
        Assert.DoesNotContain("GameOver", Host.Log);
        Game.Command("wait 0.2");
        Assert.Contains("GameOver", Host.Log);
        Game.Command("wait 3");
        Assert.Contains("Player dies", Host.Log);
        Assert.Contains("GameOver shown", Host.Log);
        Assert.True(Get<UnityStandardAssets.ImageEffects.BlurOptimized>("CameraEvilnessa").enabled);
        Assert.Equal(0, Time.timeScale);
        Game.Command("click ButtonGameOverMenu");
        Assert.Equal("scene menu", Host.Log.Last());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GhostCountsDownTwiceAsFastAtLevelTwo()
    {
        // At level two the countdown loses two seconds per second: 100 becomes about 98 after one
        // second.
        EvilnessaAI ai = Ghost(100);
        ai.evilnessaLevel2 = true;
        Game.Command("wait 1");
        Assert.Equal(98, ai.timer, 0.1f);
    }

    [Fact]
    public void FlashlightButtonTogglesTheLight()
    {
        // The first click turns the light off, so the flashlight starts on.
        Play("click ButtonFlashlight");
        Assert.False(Get<Light>("Flashlight").enabled);
        Game.Command("click ButtonFlashlight");
        Assert.True(Get<Light>("Flashlight").enabled);
    }

    [Fact]
    public void MenuCameraOrbitsItsTarget()
    {
        // The menu camera turns 7.5 degrees a second about the target at distance 10: after 4
        // seconds that is 30 degrees, with x = -10*sin 30° = -5 and z = -10*cos 30° ≈ -8.66.
        Play("load menu", "wait 4");
        Transform camera = GameObject.Find("MenuCamera").transform;
        double angle = camera.eulerAngles.y * System.Math.PI / 180;
        Assert.Equal(7.5f * 4, camera.eulerAngles.y, 0.2f);
        Assert.Equal(-10 * System.Math.Sin(angle), camera.position.x, 0.01);
        Assert.Equal(-10 * System.Math.Cos(angle), camera.position.z, 0.01);
    }

    [Fact]
    public void RemoveAdsHidesTheBuyButtonAndSavesIt()
    {
        // The save file is deleted first, so the noads line must come from this run's RemoveAds.
        string file = System.IO.Path.Combine(System.AppContext.BaseDirectory, "data", "sav.e");
        if (System.IO.File.Exists(file)) System.IO.File.Delete(file);
        List<string> log = Play("load menu");
        Object.FindObjectOfType<AdsOff>().RemoveAds();
        Assert.Contains("BuyButton hidden", log);
        Assert.Contains("noads=True", System.IO.File.ReadAllLines(file));
    }
}
