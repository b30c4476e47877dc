// The two scenes as the editor would have made them: objects, components and inspector links, with
// placeholder clips that have a length and no art, and the UI buttons wired as the scenes wire them.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Scene builders for Host: Game.Start registers Level and Menu, and Host.Load runs one with
/// printing held back, then wakes the active objects, so the Awake and OnEnable of the scripts
/// added here run only after all their links below are set.
/// </summary>
public static class Scenes
{
    public static void Level()
    {
        // One locked-door clip is shared by every door that Door builds below.
        AudioClip locked = Clip("door-locked", 0.5f), heartbeat = Clip("heartbeat", 1);

        GameObject hud = Obj("HUD_UI");
        // The HUD buttons are children of HUD_UI, so hiding HUD_UI also takes them out of Find and
        // out of frame updates.
        GameObject buttonPause = Obj("ButtonPause", hud), keysUI = Obj("KeysUI", hud), buttonFlashlight = Obj("ButtonFlashlight", hud);
        // Attack and close-eyes start hidden; they count as active only once both they and HUD_UI
        // are shown.
        GameObject buttonAttack = Obj("ButtonAttack", hud, false), buttonCloseEyes = Obj("ButtonCloseEyes", hud, false);

        // Tagged Player because Game.Command looks the player up by that tag and
        // TriggerPlayerInRoom checks it; the collider is needed because Host.Trigger reads the
        // colliders of both objects.
        GameObject player = Obj("Player", tag: "Player");
        Coll(player);
        player.AddComponent<vp_FPPlayerEventHandler>();
        player.AddComponent<vp_PlayerInventory>();
        vp_FPInput input = player.AddComponent<vp_FPInput>();
        player.AddComponent<vp_FPPlayerDamageHandler>();
        player.AddComponent<KeysInventory>();
        // The camera is a child of the player, so its position adds to the player's; it carries
        // the image effects and the flashlight's light.
        GameObject camera = Obj("CameraEvilnessa", player, tag: "MainCamera");
        vp_FPCamera fpCamera = camera.AddComponent<vp_FPCamera>();
        BlurOptimized blur = camera.AddComponent<BlurOptimized>();
        NoiseAndScratches noise = camera.AddComponent<NoiseAndScratches>();
        // Both effects start off; while building, the enabled setter neither prints nor calls
        // OnDisable.
        blur.enabled = noise.enabled = false;
        Flashlight flashlight = buttonFlashlight.AddComponent<Flashlight>();
        flashlight.flashlight = Obj("Flashlight", camera).AddComponent<Light>();
        Click(buttonFlashlight, flashlight.FlashlightTurn);

        // The ghost hangs under the camera and, like the game-over screen, starts hidden.
        GameObject ghost = Obj("Evilnessa", camera, false);
        GameObject gameOver = Obj("GameOver", null, false);
        // EvilnessaAI sits on the player itself and is linked to the sounds, effects and UI
        // objects below; its heartbeat source is later shared with ScareDoor.
        EvilnessaAI ai = player.AddComponent<EvilnessaAI>();
        ai.evilnessaGO = ghost;
        ai.animEv = ghost.AddComponent<Animator>();
        ai.sourceScrim = Sound(ghost);
        ai.sourceHeartbeat = Sound(player, heartbeat);
        ai.scrimDeadSource = Sound(player);
        ai.scrimDead = Clip("death-scream", 2);
        ai.sourceNoise = Sound(camera);
        ai.audioClipNoise = Clip("white-noise", 0.7f);
        ai.buttonPause = buttonPause;
        ai.KeysUI = keysUI;
        ai.buttonCloseEyes = buttonCloseEyes;
        ai.noise = noise;
        ai.blur = blur;
        ai.gameOverGO = gameOver;
        ai.animGameOver = gameOver.AddComponent<Animator>();
        // Close-eyes and the game-over menu button call straight into the AI.
        Click(buttonCloseEyes, ai.ScrimOff);
        Click(Obj("ButtonGameOverMenu", gameOver), ai.Menu);

        // After loading the level, Game.Command fires a trigger enter between Player and this
        // Room, so the room's TriggerPlayerInRoom begins with the player inside.
        GameObject room = Obj("Room");
        Coll(room);
        TriggerPlayerInRoom trigger = room.AddComponent<TriggerPlayerInRoom>();
        trigger.evilnessaAI = ai;
        Doors door = Door("RoomDoor", locked);
        // The chained assignment sets both flags true; RoomDoor is the one door linked to the room
        // trigger.
        door.useHideRoom = door.windSound = true;
        door.triggerPlayerInRoom = trigger;
        door = Door("KeyDoor", locked);
        // KeyDoor needs four keys, one fewer than the five spawn points made below.
        door.needKeysToOpen = 4;
        door.useSoundDownHor2 = true;
        // The radio plays a 60-second clip with spatialBlend 1, the top of its 0 to 1 range,
        // making it a fully positional sound.
        door.soundDownHor2 = Sound(Obj("Radio"), Clip("radio", 60));
        door.soundDownHor2.spatialBlend = 1;
        Door("LockedDoor", locked).locked = true;
        Door("SecretDoor", locked).uselockedPashalka = true;
        GameObject doll = Obj("Doll");
        // ScareDoor gets the doll in its destroyGO list and the same heartbeat source as the AI.
        door = Door("ScareDoor", locked);
        door.useDestroyGO = true;
        door.destroyGO = new[] { doll };
        door.sourceHeartbeat = ai.sourceHeartbeat;
        // ScreamDoor reaches the AI and the camera's noise effect.
        door = Door("ScreamDoor", locked);
        door.hor4DoorScrim = true;
        door.evilnessaAI = ai;
        door.noise = noise;

        // Host.Prefab takes Key out of the scene list, so Find cannot reach it and it is never
        // woken; the collider added afterwards still goes with it, since components live on the
        // object. KeysInventory counts by the Key tag.
        GameObject key = Host.Prefab(Obj("Key", tag: "Key"));
        Coll(key);
        // Five spawn points tagged transformKey lie along x: i = 1 to 5 gives x = 4, 8, 12, 16,
        // 20.
        for (int i = 1; i <= 5; i++)
        {
            Obj("KeySpawn" + i, tag: "transformKey").transform.position = new Vector3(i * 4, 0, 0);
        }
        Gen gen = Obj("Gen").AddComponent<Gen>();
        gen.keyPrefab = key;
        gen.deactiveOnStart = new[] { Obj("KeyMarkers") };
        // KeyPashalka is a second tagged pickup, which KeysInventory counts separately.
        Coll(Obj("KeyPashalka", tag: "KeyPashalka"));

        // DocsUI starts hidden with its text and close button inside; this builder adds no
        // listener to that button.
        GameObject docsUI = Obj("DocsUI", null, false);
        DocsCount docsCount = Obj("DocsCount").AddComponent<DocsCount>();
        docsCount.DocsUI = docsUI;
        docsCount.TextDocsUI = Obj("TextDocs", docsUI).AddComponent<Text>();
        docsCount.ButtonDocsClose = Obj("ButtonDocsClose", docsUI);
        docsCount.ButtonDocsClose.AddComponent<Button>();
        // Three notes, each with a collider, a clipless AudioSource and Docs; only Note3 has
        // useCustomText set, though all three share the same customText.
        for (int i = 1; i <= 3; i++)
        {
            GameObject note = Obj("Note" + i);
            Coll(note);
            Sound(note);
            Docs docs = note.AddComponent<Docs>();
            docs.docSound = Clip("paper", 1);
            docs.useCustomText = i == 3;
            docs.customText = "docsdiary";
        }

        GameObject cabinet = Obj("Cabinet");
        Coll(cabinet);
        Sound(cabinet);
        // For the open and close states, the cabinet's animator sends OpeningTrue at their start
        // and OpeningFalse one second later.
        Anim(cabinet, "OpeningTrue", "OpeningFalse", "open", "close");
        CabinetGrab cabinetGrab = cabinet.AddComponent<CabinetGrab>();
        cabinetGrab.openSound = Clip("cabinet-open", 1);
        cabinetGrab.closeSound = Clip("cabinet-close", 1);

        // One item-type instance is given to both AxGrab and DoorMainEndWeaponOff.
        vp_ItemType axeItem = new vp_ItemType { name = "Axe" };
        // TriggerEnd starts hidden with an enabled collider, so Host.Trigger delivers nothing to
        // it until it is shown.
        GameObject triggerEnd = Obj("TriggerEnd", null, false);
        Coll(triggerEnd);
        GameObject axe = Obj("Axe");
        Sound(axe);
        axe.AddComponent<Renderer>();
        axe.AddComponent<AxeRotate>();
        AxGrab axGrab = axe.AddComponent<AxGrab>();
        axGrab.axPickupSound = Clip("axe", 1.5f);
        axGrab.type = axeItem;
        axGrab.mainDoor = Obj("MainDoor");
        axGrab.mainDoorEND = Obj("MainDoorEnd", null, false);
        axGrab.triggerEnd = triggerEnd;
        axGrab.buttonAttack = buttonAttack;
        GameObject book = Obj("Book");
        Sound(book);
        book.AddComponent<Renderer>();
        BookGrab bookGrab = book.AddComponent<BookGrab>();
        bookGrab.bookPickupSound = Clip("book", 2);
        // BookGrab holds the axe's collider, which starts disabled; ChestGrab likewise holds the
        // book's.
        bookGrab.axeCollider = Coll(axe, false);
        GameObject chest = Obj("Chest");
        Coll(chest);
        ChestGrab chestGrab = chest.AddComponent<ChestGrab>();
        chestGrab.anim = chest.AddComponent<Animation>();
        chestGrab.bookGrab = Coll(book, false);

        // CollFinal starts hidden and parents the fire book, burning book, particles and end
        // music, so all of them stay out of the active set until it is shown.
        GameObject collFinal = Obj("CollFinal", null, false);
        GameObject campfire = Obj("Campfire");
        Sound(campfire);
        CampfireOn campfireOn = campfire.AddComponent<CampfireOn>();
        campfireOn.campfirePickupSound = Clip("fire", 2);
        campfireOn.fireGO = Obj("Fire", null, false);
        campfireOn.CollFinal = collFinal;
        GameObject lighter = Obj("Lighter");
        // The lighter has no collider until the disabled one added below for DoorMainEndWeaponOff.
        lighter.AddComponent<LighterGrab>().campfire = campfireOn;
        DoorMainEndWeaponOff end = triggerEnd.AddComponent<DoorMainEndWeaponOff>();
        end.type = axeItem;
        end.buttonAttack = buttonAttack;
        // Both colliders start disabled and are handed to the end trigger's script.
        end.colliderLighter = Coll(lighter, false);
        end.colliderCampfire = Coll(campfire, false);

        GameObject fireBook = Obj("FireBook", collFinal);
        Coll(fireBook);
        Sound(fireBook);
        fireBook.AddComponent<Renderer>();
        FireBookGrab fireBookGrab = fireBook.AddComponent<FireBookGrab>();
        fireBookGrab.bookPickupSound = Clip("book", 2);
        fireBookGrab.evilnessaAI = ai;
        fireBookGrab.cam = fpCamera;
        fireBookGrab.input = input;
        fireBookGrab.ausEnd = Sound(collFinal, Clip("end-music", 20));
        fireBookGrab.canvasController = hud;
        // CanvasPause is a visible root object, unlike CanvasEnd, which starts hidden.
        fireBookGrab.canvasPause = Obj("CanvasPause");
        GameObject canvasEnd = Obj("CanvasEnd", null, false);
        fireBookGrab.canvasEnd = canvasEnd;
        fireBookGrab.foni = new[] { Sound(Obj("Ambience"), Clip("wind", 30)) };
        fireBookGrab.groupEnd = canvasEnd.AddComponent<CanvasGroup>();
        fireBookGrab.sourceEnd = Sound(canvasEnd, Clip("end-theme", 30));
        fireBookGrab.textEnd = Obj("TextEnd", canvasEnd).AddComponent<Text>();
        // ButtonsEnd starts hidden inside CanvasEnd; the five end buttons below are its children,
        // each wired to a FireBookGrab method.
        fireBookGrab.buttonsEnd = Obj("ButtonsEnd", canvasEnd, false);
        fireBookGrab.bookGO = Obj("BurningBook", collFinal, false);
        fireBookGrab.particleGO = Obj("Particles", collFinal, false);
        Click(Obj("ButtonMainMenu", fireBookGrab.buttonsEnd), fireBookGrab.MainMenu);
        Click(Obj("ButtonMoreGames", fireBookGrab.buttonsEnd), fireBookGrab.MoreGamesUrl);
        Click(Obj("ButtonRate", fireBookGrab.buttonsEnd), fireBookGrab.RateUrl);
        Click(Obj("ButtonFaceBook", fireBookGrab.buttonsEnd), fireBookGrab.FaceBookUrl);
        Click(Obj("ButtonVKontakte", fireBookGrab.buttonsEnd), fireBookGrab.VKontakteUrl);

        // The clock gets its own clipless source, a Chime child source for soundZvon, two
        // 0.2-second tick clips and three hand objects under it.
        GameObject clock = Obj("Clock");
        Sound(clock);
        Clock clockHands = clock.AddComponent<Clock>();
        clockHands.ausZvon = Sound(Obj("Chime", clock));
        clockHands.soundZvon = Clip("chime", 3);
        clockHands.clockTicksSounds = new[] { Clip("tick1", 0.2f), Clip("tick2", 0.2f) };
        clockHands.arrowHour = Obj("ArrowHour", clock);
        clockHands.arrowMin = Obj("ArrowMin", clock);
        clockHands.arrowSec = Obj("ArrowSec", clock);
    }

    /// <summary>
    /// The menu scene: a camera at (0, 2, -10) whose CamRotat is given MenuTarget's transform, and
    /// a buy button.
    /// </summary>
    public static void Menu()
    {
        GameObject camera = Obj("MenuCamera");
        camera.transform.position = new Vector3(0, 2, -10);
        camera.AddComponent<CamRotat>().TargetPos = Obj("MenuTarget").transform;
        // The buy button is left unwired: no purchase service is here to call RemoveAds.
        GameObject buy = Obj("BuyButton");
        buy.AddComponent<Button>();
        // AdsOff gets a link back to the button object it sits on.
        buy.AddComponent<AdsOff>().BuyButton = buy;
    }

    /// <summary>
    /// The GameObject constructor adds the new object to the scene list; the tag is set before
    /// SetActive, and while building, SetActive(false) neither prints nor calls OnDisable.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject g = new GameObject(name, parent) { tag = tag };
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A clip with only a name and a length in seconds, and no samples.
    /// </summary>
    static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }

    /// <summary>
    /// Adds an AudioSource holding the clip, or null when none is given, and returns it for
    /// linking.
    /// </summary>
    static AudioSource Sound(GameObject g, AudioClip clip = null)
    {
        AudioSource source = g.AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }

    /// <summary>
    /// Adds a collider, enabled unless told otherwise, and returns it so callers can hand it to a
    /// script.
    /// </summary>
    static Collider Coll(GameObject g, bool enabled = true)
    {
        Collider coll = g.AddComponent<Collider>();
        coll.enabled = enabled;
        return coll;
    }

    /// <summary>
    /// Each call adds a new Button with one listener; clicking it through Game.Command invokes the
    /// action.
    /// </summary>
    static void Click(GameObject button, Action action)
    {
        button.AddComponent<Button>().onClick.AddListener(action);
    }

    /// <summary>
    /// The animation events of the given states: start at their beginning, end after one second.
    /// </summary>
    static Animator Anim(GameObject g, string start, string end, params string[] states)
    {
        // Animator.Play starts one routine per matching event: the time-0 event goes through
        // Host.After with no wait, so its method is sent during Play itself, and the time-1 event
        // comes after one second, which is 50 frames of 0.02 seconds.
        Animator anim = g.AddComponent<Animator>();
        foreach (string state in states)
        {
            anim.events.Add((state, 0, start));
            anim.events.Add((state, 1, end));
        }
        return anim;
    }

    /// <summary>
    /// Builds every door: an object with a clipless source, opening and closing animation events, a
    /// Doors script with its sounds, and a Handle child with a collider and DoorsGrab; callers set
    /// each door's own options on the returned Doors.
    /// </summary>
    static Doors Door(string name, AudioClip locked)
    {
        GameObject g = Obj(name);
        Sound(g);
        // DoorOpen and DoorClose each send StartOpening at once and EndtOpening one second later.
        Anim(g, "StartOpening", "EndtOpening", "DoorOpen", "DoorClose");
        Doors door = g.AddComponent<Doors>();
        door.soundDoorOpen = Clip("door-open", 1);
        door.soundDoorClose = Clip("door-close", 1);
        door.lockedSound = locked;
        GameObject handle = Obj("Handle", g);
        Coll(handle);
        handle.AddComponent<DoorsGrab>();
        return door;
    }
}
