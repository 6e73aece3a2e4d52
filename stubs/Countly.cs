// Stands in for the Countly analytics SDK component: keeps posted events and prints them once started.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CountlyEvent
{
	public string Key;
	public int Count;
	public Dictionary<string, string> Segmentation;
}

public class GarnoviaCountly : MonoBehaviour
{
	public string AppKey;
	public string ServerURL;
	public bool IsDebugModeOn;
	public string AppVersion;
	public bool AutoStart;
	public int SleepAfterFailedTry;
	public int DataCheckPeriod;
	public int KeepAliveSendPeriod;
	public int PackageSizeForEvents;
	public List<CountlyEvent> events = new List<CountlyEvent>();
	public bool started;

	public void StartTrigger()
	{
		started = true;
		if (gameObject.activeInHierarchy) Debug.Log("Countly[" + AppKey + "] started");
	}

	/// <summary>
	/// Events are only kept and logged; nothing is sent to ServerURL, unlike the Countly SDK, which
	/// posts events to its server.
	/// </summary>
	public void PostEvent(CountlyEvent ev)
	{
		events.Add(ev);
		if (started && gameObject.activeInHierarchy)
		{
			string segmentation = ev.Segmentation == null ? "" : " {" + string.Join(", ", ev.Segmentation.Select(kv => kv.Key + "=" + kv.Value)) + "}";
			Debug.Log("Countly[" + AppKey + "] " + ev.Key + " x" + ev.Count + segmentation);
		}
	}
}
