/*
 * Queues log messages from anywhere through a static entry point and, each frame while active,
 * drains them in arrival order to the Unity console, to new text rows cloned under a list object,
 * or to both. Awake deactivates its own GameObject, so messages pile up until something activates
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScreenLog : MonoBehaviour {
	private static ScreenLog refrence;

	public enum E_DESTINATION
	{
		SCREEN,
		CONSOLE,
		BOTH
	}

	public E_DESTINATION destination;
	public GameObject ref_logList;
	public GameObject ref_logRowExample;

	private List<string> messagesToPrint = new List<string>();

	// Use this for initialization
	void Awake () {
		refrence = this;
		gameObject.SetActive(false);
	}

	void Update () {
		PrintWhenNeeded();
	}

	public static void ParseForPrint(string _msg)
	{
		// Messages sent before Awake has run are dropped.
		if (refrence != null)
			refrence.messagesToPrint.Add(_msg);
	}

	private void PrintWhenNeeded()
	{
		//stop when disabled
		if (!refrence.enabled)
			return;

		while (messagesToPrint.Count > 0)
		{
			if (refrence.destination == E_DESTINATION.CONSOLE)
			{
				Debug.Log(messagesToPrint[0]);
			}
			else if (refrence.destination == E_DESTINATION.SCREEN)
			{
				GameObject obj = Instantiate(refrence.ref_logRowExample, refrence.ref_logList.transform) as GameObject;
				Text t_log = obj.GetComponent<Text>();
				t_log.text = messagesToPrint[0];
			}
			else if (refrence.destination == E_DESTINATION.BOTH)
			{
				Debug.Log(messagesToPrint[0]);
				GameObject obj = Instantiate(refrence.ref_logRowExample, refrence.ref_logList.transform) as GameObject;
				Text t_log = obj.GetComponent<Text>();
				t_log.text = messagesToPrint[0];
			}

			// Removing the head only after printing keeps the arrival order.
			messagesToPrint.RemoveAt(0);
		}
	}
}
