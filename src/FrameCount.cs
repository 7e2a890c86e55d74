/*
 * Draws a smoothed frame time and FPS in the top-left corner, followed by system-wide CPU load and
 * available RAM read from performance counters. The same CPU and RAM values are also logged every
 * frame, and the object survives scene loads.
 */
using UnityEngine;
using System;
using System.Diagnostics;

public class FrameCount : MonoBehaviour
{
    float deltaTime = 0.0f;
    PerformanceCounter cpuCounter;
    PerformanceCounter ramCounter;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        cpuCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
        ramCounter = new PerformanceCounter("Memory", "Available MBytes");
    }

    void Update()
    {
        // Moves the average 10% toward the latest frame time. For example, 0.020 s followed by a
        // 0.030 s frame gives 0.021 s, or about 47.6 fps.
        deltaTime += (UnityEngine.Time.deltaTime - deltaTime) * 0.1f;

        UnityEngine.Debug.Log("> cpu: " + GetCurrentCpuUsage() + "; >ram: " + GetAvailableRAM());
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = Color.red;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);


        // All three labels share one rect, and the leading line breaks push the CPU and RAM values
        // down to the second and third lines.
        GUI.Label(rect, "\r\n" + GetCurrentCpuUsage(), style);
        GUI.Label(rect, "\r\n\r\n" + GetAvailableRAM(), style);
    }

    public string GetCurrentCpuUsage()
    {
        return cpuCounter.NextValue() + "%";
    }

    public string GetAvailableRAM()
    {
        return ramCounter.NextValue() + "MB";
    }
}
