using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message bar at the top of the screen: shows a message, then hides it a few seconds later.
/// </summary>
public class TopMessageGUI : MonoBehaviour {
	private static TopMessageGUI refrence;
	public Text txt_message;
	private Timer timer_visible = new Timer(3);

	void Awake(){
		refrence = this;
		txt_message.gameObject.SetActive(false);
	}

	void Update(){
		if (txt_message.gameObject.activeSelf) {
			timer_visible.Tick(Time.deltaTime);
			if (timer_visible.IsFinished())
				txt_message.gameObject.SetActive(false);
		}
	}

	public static void ShowMessage(string _message){
		refrence.txt_message.text = _message;
		refrence.txt_message.gameObject.SetActive(true);
		refrence.timer_visible.Reset();
	}
}
