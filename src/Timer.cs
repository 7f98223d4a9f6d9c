/*
 * Counts play time for a level, starting from Time.timeSinceLevelLoad, and shows it on a Text as
 * minutes, seconds and hundredths while started.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	public float time;
	public string text;
	public Text textTimer;
	private bool started;

	void Start()
	{
		time = Time.timeSinceLevelLoad;
		this.text = "00:00:00";
	}

	private void Update()
	{
		if (started)
		{
			time = time + Time.deltaTime;
			UpdateTextLabel();
		}
	}

	private void UpdateTextLabel() 
	{
		this.text = TimerUtils.TimeToText(time);
		textTimer.text = this.text;
	}
	
	public void StartTimer()
	{
		if (started)
		{
			return;
		}
		started = true;
	}

	public void resumeTimer()
	{
		started = true;
	}
	
	public void pauseTimer()
	{
		started = false;
	}
	
	public void StopTimer()
	{
		// Refreshes the label once more so that the stopped time is shown exactly.
		started = false;
		UpdateTextLabel();
	}
	
	public string TextTime()
	{
		return this.text;
	}
}
