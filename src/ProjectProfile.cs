/*
 * Measures FPS over windows of about one real-time second and keeps a running average of those
 * window values. It writes them, with graphics, system and Unity heap memory sizes, into one text
 * block shown by a hidden GUIText and by an OnGUI label. The object persists across scenes and
 * keeps the screen from sleeping.
 */
using UnityEngine;
using System.Text;

public class ProjectProfile : MonoBehaviour 
{
	public Color tx_Color = Color.red;

	StringBuilder tx;

	GUIText gui;

	float updateInterval = 1;
	private float lastInterval;
	private float frames = 0;
	private float framesavtick = 0f;
	private float framesav = 0f;

	void Awake()
    {
		 DontDestroyOnLoad(this.gameObject);
    }

	private void Start()
    {
		lastInterval = Time.realtimeSinceStartup;
		frames = 0f;
		framesav = 0f;
		tx = new System.Text.StringBuilder();	
		tx.Capacity = 200;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	private void OnDisable()
    {
		if(gui)
        {
			DestroyImmediate(gui.gameObject);
		}
	}

	private void Update()
    {
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		
		// With 60 frames over 1.02 s, the window value is about 58.8. Each window counts once in
		// the average, whatever its frame count.
		if(timeNow > lastInterval + updateInterval)
        {
			// HideAndDontSave keeps this object out of the hierarchy and scene saves, so OnDisable
			// destroys it explicitly.
			if(!gui)
            {
				GameObject go = new GameObject("FPS Display", typeof(GUIText));
				go.hideFlags = HideFlags.HideAndDontSave;
				go.transform.position = new Vector3(0,0,0);
				gui = go.GetComponent<GUIText>();
				gui.color = tx_Color;
				gui.pixelOffset = new Vector2(15, Screen.height-15);
			}

			float fps = frames / (timeNow-lastInterval);
			++framesavtick;
			framesav += fps;
			float fpsAvg = framesav/framesavtick;
			tx.Length = 0;
			// Profiler values are in bytes, and dividing by 1048576 gives whole megabytes. The
			// second format's placeholders reorder the arguments: reserved prints first, then
			// allocated, then unused.
			tx.AppendFormat("Current FPS: {0}     AvgFPS: {1}\nGPU memory : {2}    (총 시스템 메모리)Sys Memory : {3}mb\n", 
									fps, 
									fpsAvg, 
									SystemInfo.graphicsMemorySize, 
									SystemInfo.systemMemorySize)
			                            .AppendFormat("(총 사용가능 메모리값)TotalReservedMemory : {1}mb\n(사용중 메모리)TotalAllocatedMemory : {0}mb\n(미사용 메모리)TotalUnusedReservedMemory : {2}mb", 
									UnityEngine.Profiling.Profiler.GetTotalAllocatedMemoryLong()/1048576,
									UnityEngine.Profiling.Profiler.GetTotalReservedMemoryLong()/1048576,
									UnityEngine.Profiling.Profiler.GetTotalUnusedReservedMemoryLong()/1048576
									);	

			gui.text = tx.ToString();
			frames = 0f;
			lastInterval = timeNow;
		}
	}

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = Color.red;

		GUI.Label(rect, tx.ToString(), style);
	}
}
