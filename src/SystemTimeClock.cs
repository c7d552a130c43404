/*
 * Writes the local system time into this object's text every frame, with the thread culture set to
 * US English so it reads like 3:05PM Tue 4.
 */
using UnityEngine;
using System;
using System.Threading;
using System.Globalization;
using TMPro;

public class SystemTimeClock : MonoBehaviour
{
    private TextMeshProUGUI textClock;
    private String clock;

    void Start()
    {
        textClock = GetComponent<TextMeshProUGUI>();

        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
    }

    void Update()
    {
        DateTime systemTime = DateTime.Now;

        textClock.text = string.Format("{0:h:mmtt    ddd d}", systemTime);
    }


}
