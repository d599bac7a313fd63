/*
 * Counts frames over half-second windows of real time and shows the rate in the attached Text. It
 * also averages recent readings, exposing both through the static Value and Avg accessors on the
 * singleton instance.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;


[RequireComponent(typeof(Text))]
public class FPSCounter : Singleton<FPSCounter>
{
	public static int Value {
		get {
			return Instance.m_CurrentFps;
		}
		private set {
		}
	}	
	float avg;

	public static float Avg {
		get {
			return Instance.avg;
		}
		private set {
		}
	}	

	const float fpsMeasurePeriod = 0.5f;
	private int m_FpsAccumulator = 0;
	private float m_FpsNextPeriod = 0;
	private int m_CurrentFps;
	const string display = "{0} FPS";
	private Text m_GuiText;		

	List<int> avgCount;

	void Start()
	{
		m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
		m_GuiText = GetComponent<Text>();
		avgCount = new List<int>();
		Destroy(this.gameObject);
	}

	void Update()
	{
		// measure average frames per second
		m_FpsAccumulator++;
		// realtimeSinceStartup ignores time scale. The deadline advances by a fixed step rather
		// than from now, so windows stay evenly spaced. Thirty frames in one window gives 30 / 0.5
		// = 60 FPS.
		if (Time.realtimeSinceStartup > m_FpsNextPeriod)
		{
			m_CurrentFps = (int) (m_FpsAccumulator/fpsMeasurePeriod);
			m_FpsAccumulator = 0;
			m_FpsNextPeriod += fpsMeasurePeriod;
			m_GuiText.text = string.Format(display, m_CurrentFps);

			UpdateList();
		}
	}

	void UpdateList(){
		// Holds at most 25 readings: once more than 24 are held the oldest is dropped, then the
		// new one is added.
		if(avgCount.Count > 24)
			avgCount.RemoveAt(0);

		avgCount.Add(m_CurrentFps);

		if(avgCount.Count > 0){
			int total = 0;
			foreach (var item in avgCount) {
				total += item;
			}

			avg = total / avgCount.Count;
		}
	}
}
