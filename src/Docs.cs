/*
 * Shows a note in the shared DocsCount panel. Opening it sets the text, toggles the player's
 * pause, hides the HUD, enables the camera blur, plays a sound and shows the panel; the close
 * button reverses these steps. Each note fixes its number the first time it is read, and
 * DocsCount's pool guarantees that no two notes get the same number. Notes with custom text bypass
 * the pool and the count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Docs : vp_Interactable
{
    UnityStandardAssets.ImageEffects.BlurOptimized blur;
    GameObject HUD_UI;
    AudioSource aus;
    vp_FPPlayerEventHandler FPPlayer;
    public AudioClip docSound;
    DocsCount docsCount;
    int id;
    public bool useCustomText;
    public string customText;

    private void Awake()
    {
        // Finds the Player-tagged object, the blur on CameraEvilnessa and HUD_UI by name. Start
        // then dereferences docsCount, so a DocsCount must exist in the scene.
        FPPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<vp_FPPlayerEventHandler>();
        aus = GetComponent<AudioSource>();
        blur = GameObject.Find("CameraEvilnessa").GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        HUD_UI = GameObject.Find("HUD_UI");
        docsCount = FindObjectOfType<DocsCount>();
    }

    protected override void Start()
    {
        base.Start();

        if (InteractDistance == 0) { InteractDistance = 2.5f; }
        // Every note's Start hides the shared panel, so it begins hidden whatever its state in the
        // scene.
        if (docsCount.DocsUI.activeSelf)
        {
            docsCount.DocsUI.SetActive(false);
        }
        id = 0;
        InteractText = Localization.getLocalizedString("readnote");
    }

    public override bool TryInteract(vp_PlayerEventHandler player)
    {
        if (m_Player == null)
            m_Player = player;

        OpenDoc();
        return true;
    }

    void OpenDoc()
    {
        if (!useCustomText)
        {
            // An id of zero means this note has not been read yet; afterwards it always shows docs
            // plus its stored id.
            if (id == 0)
            {
                if (docsCount.count == 0)
                {
                    docsCount.TextDocsUI.text = Localization.getLocalizedString("docs1");
                    // Remove(1) deletes the value 1, not index 1, so the random draws below cannot
                    // pick it again. The first note read always gets docs1.
                    docsCount.docsNum.Remove(1);
                    id = 1;
                }
                else
                {
                    // With a pool of [2,3,4], rand 1 gives docs3 and id 3, and the pool becomes
                    // [2,4].
                    int rand = Random.Range(0, docsCount.docsNum.Count);
                    docsCount.TextDocsUI.text = Localization.getLocalizedString("docs" + docsCount.docsNum[rand]);
                    id = docsCount.docsNum[rand];
                    docsCount.docsNum.RemoveAt(rand);
                }
                docsCount.count++;
            }
            else
            {
                docsCount.TextDocsUI.text = Localization.getLocalizedString("docs" + id);
            }
        }
        else
        {
            docsCount.TextDocsUI.text = Localization.getLocalizedString(customText);
        }

        // A listener is added on every open and cleared in CloseDoc by RemoveAllListeners, so the
        // shared button closes only the note opened last.
        docsCount.ButtonDocsClose.GetComponent<Button>().onClick.AddListener(() => { CloseDoc(); });
        // Pause is toggled rather than set, so each OpenDoc must be matched by one CloseDoc to
        // restore the earlier state.
        FPPlayer.Pause.Set(!FPPlayer.Pause.Get());
        HUD_UI.SetActive(false);
        blur.enabled = true;
        aus.clip = docSound;
        aus.Play();
        docsCount.DocsUI.SetActive(true);
    }

    void CloseDoc()
    {
        docsCount.ButtonDocsClose.GetComponent<Button>().onClick.RemoveAllListeners();
        FPPlayer.Pause.Set(!FPPlayer.Pause.Get()); 
        HUD_UI.SetActive(true);
        blur.enabled = false;
        docsCount.DocsUI.SetActive(false);
    }

    /// <summary>
    /// Registers with the player found in Awake, not with the one passed to TryInteract.
    /// </summary>
    protected override void OnEnable()
    {
        if (FPPlayer != null)		// If the component has a player assigned
            FPPlayer.Register(this);	// then register this component with it
    }

    protected override void OnDisable()
    {
        if (FPPlayer != null)		// If the component has a player assigned
            FPPlayer.Unregister(this);	// then unregister this component with it
    }
}
