/*
 * Drives a timed screamer enemy. Update counts a random timer down, flashes white noise 20 seconds
 * before zero, and at zero calls ScrimOn, which turns the camera toward the enemy, locks input and
 * starts the heartbeat. From then a 3-second timerGameOver runs, and ScrimOff or PlusTine must
 * reset it in time, or the GameOver coroutine plays the attack, kills the player and freezes time.
 * ScrimOff restores UI and input, hides and repositions the enemy, re-rolls the timer and applies
 * the noiseHor4 or evilnessaLevel2 after-effects. The countdown runs only while ScrimTimeOff is
 * false.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class EvilnessaAI : MonoBehaviour
{
    /// <summary>
    /// Both flags change what ScrimOff leaves behind; evilnessaLevel2 also doubles the countdown
    /// speed and skips the pre-screamer noise flash.
    /// </summary>
    [HideInInspector]public bool noiseHor4, evilnessaLevel2;
    public GameObject evilnessaGO;
    public AudioSource sourceHeartbeat, sourceScrim, scrimDeadSource;
    public AudioClip scrimDead;
    public Animator animEv;
    public GameObject buttonPause, KeysUI, buttonCloseEyes;
    public NoiseAndScratches noise;
    public BlurOptimized blur;
    public AudioSource sourceNoise;
    public AudioClip audioClipNoise;
    private bool noiseOn;
    public GameObject gameOverGO;
    public Animator animGameOver;
    /// <summary>
    /// Bounds, in seconds, for the random countdown drawn in Start and ScrimOff.
    /// </summary>
    public float timerMin = 120f, timerMax = 180f;
    /// <summary>
    /// Seconds the player has during a screamer before GameOver starts; PlusTine and ScrimOff set
    /// it back to 3.
    /// </summary>
    private float timerGameOver;
    /// <summary>
    /// Seconds until the next screamer; Update calls ScrimOn when this reaches zero.
    /// </summary>
    public float timer;
    private bool scrimOn;
    /// <summary>
    /// gameOver is set inside GameOver before its first wait, so Update starts that coroutine only
    /// once.
    /// </summary>
    private bool timerEnded, gameOver;
    public bool ScrimTimeOff { get; set; }
    private vp_FPInput input;
    private vp_FPCamera cam;
    private vp_FPPlayerDamageHandler damage;
    private void Awake()
    {
        // The camera is found by tag, while the input and damage handler must sit on this same
        // object.
        cam         = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<vp_FPCamera>();
        input       = GetComponent<vp_FPInput>();
        damage      = GetComponent<vp_FPPlayerDamageHandler>();
        sourceNoise.clip = audioClipNoise;
    }
    private void Start()
    {
        noiseHor4       = false;
        evilnessaLevel2 = false;
        gameOver        = false;
        scrimOn         = false;
        // Starts true, so no countdown happens until another component clears it.
        ScrimTimeOff    = true;
        timerEnded      = false;
        timer           = Random.Range(timerMin, timerMax);
        timerGameOver   = 3f;
    }
    public void PlusTine()
    {
        // Gives the player another full 3 seconds during a screamer.
        timerGameOver = 3f;
    }
    /// <summary>
    /// Включение скримера
    /// </summary>
    public void ScrimOn() 
    {
        scrimOn         = true;
        // Subtracting 180 degrees of yaw from the enemy's rotation points the camera back at her
        // face.
        cam.SetRotation(evilnessaGO.transform.eulerAngles - new Vector3(0f, 180f, 0f));
        buttonPause     .SetActive(false);
        KeysUI          .SetActive(false);
        buttonCloseEyes .SetActive(true);
        noise           .enabled            = true;
        // Player movement stays locked until ScrimOff.
        input           .enabled            = false;
        cam             .ShakeSpeed         = 20f;
        cam             .ShakeAmplitude     = new Vector3(10f, 10f, 0f);
        evilnessaGO     .SetActive(true);
        sourceHeartbeat .volume             = 1f;
        sourceHeartbeat .Play();
    }
    /// <summary>
    /// Выключение скримера
    /// </summary>
    public void ScrimOff()
    {
        StartCoroutine(HeartbeatOff());
        buttonPause.SetActive(true);
        KeysUI.SetActive(true);
        buttonCloseEyes.SetActive(false);
        scrimOn                             = false;
        timerEnded                          = false;
        noiseOn                             = false;
        timerGameOver                       = 3f;
        noise               .enabled        = false;
        evilnessaGO         .SetActive(false);
        // Puts the enemy back at her resting spot under her parent, turned 180 degrees, ready for
        // the next screamer.
        evilnessaGO         .transform.localPosition    = new Vector3(0f, 0.1f, 1.2f);
        evilnessaGO         .transform.localEulerAngles = new Vector3(0f,   180f,   0f);
        // With noiseHor4 set the timer keeps its value, so if it is already zero or below, the
        // next Update calls ScrimOn again because timerEnded was just cleared.
        if (!noiseHor4)     {
        timer               = Random.Range(timerMin, timerMax);
        }
        cam                 .ShakeSpeed     = .1f;
        input               .enabled        = true;
        // One-time after-effect: lighter grain and scratches stay on, then the flag clears so
        // later screamers end normally.
        if (noiseHor4)      {
        noise               .enabled        = true;
        noise               .grainIntensityMax      = 0.1f;
        noise               .scratchIntensityMax    = 0.1f;
        noiseHor4           = false;
        }
        // Level 2 keeps stronger grain without scratches and a stronger camera shake after every
        // screamer; this flag is not cleared here.
        if (evilnessaLevel2){
        noise               .enabled        = true;
        noise               .grainIntensityMax      = 0.2f;
        noise               .scratchIntensityMin    = 0f;
        noise               .scratchIntensityMax    = 0f;
        vp_LocalPlayer.Camera.ShakeSpeed            = 10f;
        vp_LocalPlayer.Camera.ShakeAmplitude.Set(3f, 3f, 0f);
        }
    }
    /// <summary>
    /// Плавное выключение звука сердцебиения
    /// </summary>
    private IEnumerator HeartbeatOff()
    {
        // Lowers volume by 0.01 every 0.05 seconds, so a volume of 1 takes about 100 steps,
        // roughly 5 seconds, before the source stops.
        while (sourceHeartbeat.volume != 0) 
        {
            sourceHeartbeat.volume  -= 0.01f;
            yield return new WaitForSeconds(0.05f);
        }
                                      sourceHeartbeat.Stop();
    }
    /// <summary>
    /// Миг белого шума
    /// </summary>
    private IEnumerator Noise()
    {
        // Image and sound noise last 0.7 seconds.
        noise           .enabled= true;
        sourceNoise     .Play();
        yield return new WaitForSeconds(0.7f);
        noise           .enabled= false;
                          sourceNoise.Stop();
    }
    void Update()
    {
        // Level 2 halves the real time to the screamer: a drawn 150 seconds runs out after 75.
        if (!ScrimTimeOff)
        {
            if (evilnessaLevel2)
            {
                timer           -= Time.deltaTime * 2;
            }
            else
            {
                timer           -= Time.deltaTime;
            }
        }
        if (timer <= 0)
        {
            // Keeps the enemy turned toward the player every frame while the timer is at or below
            // zero.
            evilnessaGO.transform.LookAt(transform);
            // timerEnded makes ScrimOn run once per countdown; ScrimOff clears it.
            if (!timerEnded)
            {
                ScrimOn();
                timerEnded  = true;
            }
        }
        else
        {
            // noiseOn latches so the flash fires once per countdown; in level 2 it latches without
            // playing anything. ScrimOff clears it.
            if(timer <= 20f && !noiseOn)
            {
                noiseOn     = true;
                if (!evilnessaLevel2)
                {
                    StartCoroutine(Noise());
                }
            }
        }
        if (scrimOn)
        {
            // Counts down only while a screamer is on.
            timerGameOver   -= Time.deltaTime;
            if (timerGameOver <= 0 && !gameOver)
            {
                StartCoroutine(GameOver());
            }
        }
    }
    /// <summary>
    /// Возврат в Главное Меню
    /// </summary>
    public void Menu()
    {
        // Restores normal time first, since GameOver leaves it at 0.
        Time.timeScale  = 1;
        SceneManager.LoadScene("menu");
    }
    /// <summary>
    /// Когда игрок проиграл
    /// </summary>
    private IEnumerator GameOver()
    {
        // Sequence: attack animation, 2 seconds later the death, 1 second later the blurred
        // game-over panel, then time stops.
        sourceHeartbeat     .Stop();
        sourceScrim         .Stop();
        scrimDeadSource     .clip = scrimDead;
        scrimDeadSource     .Play();
        gameOver            = true;
        Debug.Log("GameOver");
        animEv              .SetTrigger("Attack");
        buttonCloseEyes     .SetActive(false);
        yield return new WaitForSeconds(2f);
        damage              .Die();
        yield return new WaitForSeconds(1f);
        blur                .enabled    = true;
        gameOverGO          .SetActive(true);
        animGameOver        .SetTrigger("GameOver");
        Time.timeScale      = 0;
    }
}
