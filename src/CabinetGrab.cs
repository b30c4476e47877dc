/*
 * Toggles a cabinet between the "open" and "close" animator states on each interaction, swapping
 * in and playing the matching clip. The open flag picks the next state and can also be set from
 * outside through DoorOpen and DoorClose. While the opening flag is true, set by OpeningTrue,
 * OpeningFalse or Opening, interaction is refused.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CabinetGrab : vp_Interactable {

    [Space(20)]
    private bool opening;
    private bool open;
    Animator animator;
    AudioSource aus;
    [Header("Audio")]
    public AudioClip openSound;
    public AudioClip closeSound;

    void Awake()
    {
        aus = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
    }

    public void DoorOpen()
    {
        open = true;
    }

    public void DoorClose()
    {
        open = false;
    }

    public bool Opening
    {
        get { return opening; }
        set { opening = value; }
    }

    /// <summary>
    /// The opening flag is only changed from outside, through these methods or the Opening
    /// property; nothing in this class sets it.
    /// </summary>
    public void OpeningTrue()
    {
        opening = true;
    }

    public void OpeningFalse()
    {
        opening = false;
    }

    protected override void Start()
    {
        base.Start();

        if (InteractDistance == 0) { InteractDistance = 2.5f; }
    }

    public override bool TryInteract(vp_PlayerEventHandler player)
    {
        if (m_Player == null)
            m_Player = player;

        // While opening is true the call returns false and the animation is not restarted.
        if (Opening)
        {
            return false;
        }
        else
        {
            Open();
        }

        return true;
    }

    void Open()
    {
        // The open flag starts false, so the first interaction plays "open".
        if (!open)
        {
            animator.Play("open");
            aus.clip = openSound;
            aus.Play();
            open = true;
        }
        else
        {
            animator.Play("close");
            aus.clip = closeSound;
            aus.Play();
            open = false;
        }
    }

    void Update () {
	}
}
