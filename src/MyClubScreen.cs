/*
 * Warns on each enable when there is no connection, and wires the home button to return to the
 * menu screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubScreen : MonoBehaviour {
	public Button btn_home;

	void Awake(){
	
	}

	void OnEnable(){
		if (!ConnectionCheck.IsConnected ()) {
			TopMessageGUI.ShowMessage("INTERNET CONNECTION IS REQUIRED TO SEE CARDS");
		}

	}

	void Start(){
		SetButtonListener ();
	}
	
	void Update(){
	
	}

	void SetButtonListener(){
		// Added in Start, which runs once, so re-enabling never stacks listeners.
		btn_home.onClick.AddListener (() => {
			ScreenManager.SwitchToScreen (ScreenManager.E_SCREEN.MENU);
		});
	}
}
