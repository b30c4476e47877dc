/*
 * Drives a door's animator, sounds and prompt text. Its child DoorsGrab performs the key and lock
 * checks and calls TryGiveTo, and on success the door toggles between Open and Close. The opening
 * flag, set through StartOpening, EndtOpening or Opening, makes DoorsGrab report failure. After a
 * Close, Update waits for that flag to clear before calling triggerPlayerInRoom.Room(false). A
 * successful use can also start extra effects: disabling listed objects with a camera shake and a
 * fading heartbeat, fading a sound's spatial blend, and a delayed ScrimOn call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class Doors : MonoBehaviour {
    public NoiseAndScratches noise;
    public string title;
    public bool windSound;
    private Animator anim;
    private bool open;
    DoorsGrab doorsGrab;
    bool opening;
    AudioSource source;
    public AudioClip soundDoorOpen;
    public AudioClip soundDoorClose;
    vp_FPPlayerEventHandler m_Player;
    public bool useHideRoom;
    public TriggerPlayerInRoom triggerPlayerInRoom;
    /// <summary>
    /// Set by Close so that Update calls Room(false) once the opening flag clears.
    /// </summary>
    private bool proverkaOpen;
    public bool locked;
    public bool uselockedPashalka;
    public int needKeysToOpen;
    public AudioClip lockedSound;
    public bool useCustomAus;
    public AudioSource customAus;
    public bool useDestroyGO;
    /// <summary>
    /// Makes DestroyGO run only on the first successful use.
    /// </summary>
    private bool destr;
    public GameObject[] destroyGO;
    public AudioSource sourceHeartbeat;
    public bool useSoundDownHor2;
    public AudioSource soundDownHor2;
    /// <summary>
    /// Set when the fade starts, so SoundDownHor2 is started only once.
    /// </summary>
    bool useSoundDownHor2BoolOne;
    public bool hor4DoorScrim;
    public EvilnessaAI evilnessaAI;

    public void DoorOpen()
    {
        open = true;
    }

    public void DoorClose()
    {
        open = false;
    }

    public bool OpenDoor
    {
        get { return open; }
        set { open = value; }
    }

    protected virtual void OnEnable()
    {
        if (m_Player != null)		// If the component has a player assigned
            m_Player.Register(this);	// then register this component with it
    }

    protected virtual void OnDisable()
    {
        if (m_Player != null)		// If the component has a player assigned
            m_Player.Unregister(this);	// then unregister this component with it
    }

    void Awake()
    {
        // Requires an object tagged Player that carries vp_FPPlayerEventHandler; without one, this
        // line throws.
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<vp_FPPlayerEventHandler>();
        anim = GetComponent<Animator>();
        doorsGrab = GetComponentInChildren<DoorsGrab>();
        // With useCustomAus, every clip (locked, open and close) plays through customAus.
        if (useCustomAus)
        {
            source = customAus;
        }
        else
        {
            source = GetComponent<AudioSource>();
        }
        
    }

    void Start()
    {
        // The prompt is set from the open flag, which may already be true, so the first text
        // matches the door's state.
        if (open)
        {
            doorsGrab.InteractText = Localization.getLocalizedString("closedoor");
        }
        else
        {
            doorsGrab.InteractText = Localization.getLocalizedString("opendoor");
        }

        // Preloads the locked clip; Open and Close replace it when they play their own clips.
        if (locked && lockedSound != null)
        {
            source.clip = lockedSound;
        }
    }

    public bool Opening
    {
        get { return opening; }
        set { opening = value; }
    }
    public void TextInteract()
    {
        doorsGrab.InteractText = Localization.getLocalizedString("opendoor");
    }
    /// <summary>
    /// Called by DoorsGrab when too few keys are held. Unlike Locked, it also sends the needkeys
    /// message.
    /// </summary>
    public void NeedKeys()
    {
        if (lockedSound != null)
        {
            source.clip = lockedSound;
            source.Play();
        }
        
        doorsGrab.InteractText = Localization.getLocalizedString("locked");
        vp_LocalPlayer.EventHandler.HUDTextGrab.Send(Localization.getLocalizedString("locked"));
        vp_LocalPlayer.EventHandler.HUDTextPickupUsed.Send(Localization.getLocalizedString("needkeys"));
    }
    public void StartOpening()
    {
        opening = true;
    }

    public void EndtOpening()
    {
        opening = false;
    }

    public void Open()
    {
        anim.Play("DoorOpen", 0);
        // The room trigger gets true as soon as the door opens, while the false call waits in
        // Update until the close has finished.
        if (useHideRoom)
        {
            triggerPlayerInRoom.Room(true);
        }
        if (windSound)
        {
            m_Player.Wind.Send(true);
        }
        open = true;
        doorsGrab.InteractText = Localization.getLocalizedString("closedoor");
        if (soundDoorOpen != null)
        {
            source.clip = soundDoorOpen;
            source.Play();
        }
    }

    public void Close()
    {
        anim.Play("DoorClose", 0);
        // Marks Room(false) as pending; Update performs it once opening is false.
        proverkaOpen = true;

        if (windSound)
        {
            m_Player.Wind.Send(false);
        }
        open = false;
        doorsGrab.InteractText = Localization.getLocalizedString("opendoor");
        if (soundDoorClose != null)
        {
            source.clip = soundDoorClose;
            source.Play();
        }
    }
    
    /// <summary>
    /// DoorsGrab passes false while opening is true, and OnFail then does nothing.
    /// </summary>
    public void TryGiveTo(bool result)
    {
        if (result)
        {
            OnSuccess();
        }
        else
        {
            OnFail();
        }
    }

    public void Locked()
    {
        if (lockedSound != null)
        {
            source.clip = lockedSound;
            source.Play();
        }
        doorsGrab.InteractText = Localization.getLocalizedString("locked");
        vp_LocalPlayer.EventHandler.HUDTextGrab.Send(Localization.getLocalizedString("locked"));
    }

    void OnSuccess()
    {
        if (!open) { Open(); }
        else { Close(); }
        // Sends the prompt that Open or Close just updated, so the HUD shows the next action.
        vp_LocalPlayer.EventHandler.HUDTextGrab.Send(doorsGrab.InteractText);
        if (useDestroyGO && !destr)
        {
            DestroyGO();
        }

        if (useSoundDownHor2 && !useSoundDownHor2BoolOne)
        {
            StartCoroutine(SoundDownHor2());
        }

        // Unlike the other effects this one has no once-only flag, so every successful use starts
        // it again.
        if (hor4DoorScrim)
        {
            StartCoroutine(ScrimOn());
        }
    }

    /// <summary>
    /// After 1.2 s it sets noiseHor4, raises the grain and scratch maxima of the noise effect and
    /// calls ScrimOn.
    /// </summary>
    IEnumerator ScrimOn()
    {
        yield return new WaitForSeconds(1.2f);
        evilnessaAI.noiseHor4 = true;
        noise.grainIntensityMax = 0.5f;
        noise.scratchIntensityMax = 0.25f;
        evilnessaAI.ScrimOn();
    }

    IEnumerator SoundDownHor2()
    {
        useSoundDownHor2BoolOne = true;
        // Lowers spatialBlend by 0.05 every 0.01 s; from 1.0 this takes about 20 steps, and each
        // wait lasts at least one frame.
        while (soundDownHor2.spatialBlend > 0.0f)
        {
            soundDownHor2.spatialBlend -= 0.05f;
            yield return new WaitForSeconds(0.01f);
        }
    }

    void DestroyGO()
    {
        destr = true;
        // The shake is set for each listed object; the heartbeat and its one fade start after them.
        foreach (GameObject go in destroyGO)
        {
            go.SetActive(false);
            vp_LocalPlayer.Camera.ShakeAmplitude = new Vector3(10.0f, 10.0f, 0.0f);
            vp_LocalPlayer.Camera.ShakeSpeed = 0.1f;
        }
        sourceHeartbeat.Play();
        StartCoroutine(HeartbeatOff());
    }

    IEnumerator HeartbeatOff()
    {
        // Lowers the volume by 0.01 every 0.05 s; from full volume that is about 100 steps, at
        // least 5 s, before Stop is called.
        while (sourceHeartbeat.volume != 0)
        {
            sourceHeartbeat.volume -= 0.01f;
            yield return new WaitForSeconds(0.05f);
        }
        sourceHeartbeat.Stop();
    }

    void OnFail()
    {

    }

    void Update() {
        // Runs only after a Close: it returns each frame while opening is true, then calls
        // Room(false) once and clears the flag.
        if (proverkaOpen)
        {
            if (opening)
            {
                return;
            }
            else
            {
                if (useHideRoom)
                {
                    triggerPlayerInRoom.Room(false);
                }
                proverkaOpen = false;
            }
        }
    }
}
