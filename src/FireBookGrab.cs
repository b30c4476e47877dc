/*
 * Interactable book that ends the game: using it disables its collider, shows the held book, stops
 * the screamer countdown and runs TheEnd. TheEnd locks input, swaps the UI for the end canvas,
 * shows particles, fades out the ambient sources, fades in the end screen, shows two localized
 * texts for 7 seconds each and then the end buttons with time frozen. The remaining public methods
 * serve those buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class FireBookGrab : vp_Interactable
{
    public AudioClip bookPickupSound;
    private AudioSource     aus;
    private Collider        coll;
    private Renderer        rend;
    public EvilnessaAI      evilnessaAI;
    public vp_FPCamera      cam;
    public vp_FPInput       input;
    public AudioSource      ausEnd;
    public GameObject       canvasController, canvasPause, canvasEnd;
    public AudioSource[]    foni;
    public CanvasGroup      groupEnd;
    public AudioSource      sourceEnd;
    public Text             textEnd;
    public GameObject       buttonsEnd;
    public GameObject       bookGO, particleGO;
    private void Awake()
    {
        aus     = GetComponent<AudioSource>();
        coll    = GetComponent<Collider>();
        rend    = GetComponent<Renderer>();
        aus.clip    = bookPickupSound;
    }
    protected override void Start()
    {
        base.Start();
        // A distance of 0 from the Inspector is replaced with 2.5.
        if (InteractDistance == 0)
        {
            InteractDistance = 2.5f;
        }
        InteractText = Localization.getLocalizedString("grabbook");
    }
    public override bool TryInteract(vp_PlayerEventHandler player)
    {
        // Keeps the first player that interacts.
        if (m_Player == null)
        {
            m_Player = player;
        }
        Book();
        return true;
    }
    void Book()
    {
        coll            .enabled    = false;
        aus             .Play();
        bookGO          .SetActive  (true);
        // Setting this stops EvilnessaAI's countdown, so no screamer interrupts the ending.
        evilnessaAI     .ScrimTimeOff = true;
        StartCoroutine(TheEnd());
    }
    private IEnumerator TheEnd()
    {
        yield return new WaitForEndOfFrame();
        ausEnd              .Play();
        input               .enabled            = false;
        canvasController    .SetActive(false);
        canvasPause         .SetActive(false);
        canvasEnd           .SetActive(true);
        yield return new WaitForSeconds(3.3f);
        particleGO          .SetActive          (true);
        yield return new WaitForSeconds(1.7f);
        // Sources fade one after another, each dropping 0.1 per step with a 0.01-second wait, so a
        // source at full volume needs about 10 steps.
        foreach (AudioSource source in foni)
        {
            while(source.volume > 0)
            {
                source.volume    -= 0.1f;
                yield return new WaitForSeconds(0.01f);
            }
        }
        sourceEnd           .Play();
        // Steps of 0.025 give 40 frames of fade; float rounding can leave the last value just
        // under 1, so alpha is set to 1 afterwards.
        for (float i = 0; i < 1; i+= 0.025f)
        {
        groupEnd            .alpha = i;
        yield return new WaitForEndOfFrame();
        }
        groupEnd            .alpha = 1;
        yield return new WaitForSeconds(2f);
        textEnd.text        = Localization.getLocalizedString("endText");
        yield return new WaitForSeconds(7f);
        textEnd.text        = Localization.getLocalizedString("endText2");
        yield return new WaitForSeconds(7f);
        textEnd             .gameObject.SetActive(false);
        buttonsEnd          .SetActive(true);
        // Freezes the game behind the end buttons; MainMenu sets the scale back to 1.
        Time.timeScale      = 0;
    }
    public void MainMenu()
    {
        // LoadScene takes effect on a later frame, so resetting the time scale after the call
        // still applies before the menu runs.
        SceneManager.LoadScene("menu");
        Time.timeScale = 1;
    }
    /// <summary>
    /// Each of these methods opens an external page in the browser for one end-screen button.
    /// </summary>
    public void MoreGamesUrl()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    public void RateUrl()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.horrorgame");
    }
    public void FaceBookUrl()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }
    public void VKontakteUrl()
    {
        Application.OpenURL("https://vk.com/examplestudio");
    }
}
