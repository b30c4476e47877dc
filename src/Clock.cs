using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Clock : MonoBehaviour {
    bool active;
    public AudioSource ausZvon;
    AudioSource aus;
    public AudioClip soundZvon;
    public AudioClip[] clockTicksSounds;
    public GameObject arrowHour, arrowMin, arrowSec;
    int hourAngle, minAngle, secAngle;

    void Awake()
    {
        aus = GetComponent<AudioSource>();
        ausZvon.clip = soundZvon;
    }

    void Start ()
    {
        active = true;
        StartCoroutine(GetTime());                    // Вызываем корутину
    }

    IEnumerator GetTime()                      // Корутина
    {
        if (active)
        {
            int rand = UnityEngine.Random.Range(0, clockTicksSounds.Length);
            aus.clip = clockTicksSounds[rand];
            aus.Play();
            // 30 degrees per hour, 6 per minute and per second. Hours 13 to 23 go past 360 and
            // wrap to the same spot.
            hourAngle = DateTime.Now.Hour * 30;
            minAngle = DateTime.Now.Minute * 6;
            secAngle = DateTime.Now.Second * 6;

            // The hour hand moves half a degree a minute, minAngle / 12; at 3:30, hourAngle is 90 and
            // minAngle 180, so the hand sits at 105 degrees.
            arrowHour.transform.localEulerAngles = new Vector3(0, 0, hourAngle + minAngle / 12);
            arrowMin.transform.localEulerAngles = new Vector3(0, 0, minAngle);
            arrowSec.transform.localEulerAngles = new Vector3(0, 0, secAngle);

            yield return new WaitForSeconds(1.0f);
            // Chimes only when this check lands exactly on second 0 of 12:00 or 0:00.
            if (DateTime.Now.Hour == 12 || DateTime.Now.Hour == 0)
            {
                if (DateTime.Now.Minute == 0)
                {
                    if (DateTime.Now.Second == 0)
                    {
                        ausZvon.Play();
                    }
                }
            }
            // Restarts itself rather than looping; once active is false, the chain ends after the
            // current wait.
            StartCoroutine(GetTime());
        }
    }

    public bool ActiveClock
    {
        get
        {
            return active;
        }
        set
        {
            bool wasActive = active;
            active = value;
            // Only a change from false to true starts a chain, so setting true while it is running
            // adds none; a chain still waiting from before is stopped first.
            if (active && !wasActive)
            {
                StopAllCoroutines();
                StartCoroutine(GetTime());
            }

        }
    }
}
