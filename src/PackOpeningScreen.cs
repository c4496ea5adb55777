/*
 * Runs the pack-opening screen. Both buttons write global info, try an ad reward, switch screens
 * and re-enable the normal pack button. Each frame, Update saves the shown cards once all of them
 * have loaded. The static isPackSaved flag is cleared when a pack is clicked and set here, so each
 * pack is written once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class PackOpeningScreen : MonoBehaviour {
	public static PackOpeningScreen refrence = null;
	public static bool isPackSaved = false;
	public Button btn_toMainScreen;
	public Button btn_reopen;

	public GameObject ref_cards;
	public GameObject ref_bestCard;
	public List<Animator> animator_packs;

	void Awake(){
		refrence = this;
	}
	
	void Start(){
		SetOnClickEvents ();
	}
	
	// Update is called once per frame
	void Update () {
		HandlePackSaving ();
	}

	void OnEnable(){

	}

	void SetOnClickEvents(){
		btn_toMainScreen.onClick.AddListener (() => {
			JSONParser.WriteGlobalInfo();
			WatchAdWindow.TryGiveAdReward();//Try
			ScreenManager.SwitchToScreen(ScreenManager.E_SCREEN.MENU);
			Pack.refrence.btn_packOpen.interactable = true;
		});

		btn_reopen.onClick.AddListener (() => {
			JSONParser.WriteGlobalInfo();
			WatchAdWindow.TryGiveAdReward();
			ScreenManager.SwitchToScreen(ScreenManager.E_SCREEN.PACK_OPENING);
			Pack.refrence.btn_packOpen.interactable = true;
		});
	}

	void HandlePackSaving(){ //Save the packs to file if they are all loaded
		if (!isPackSaved && AreCardsReadyForSaving ()) {
			for(int i = 0; i < Pack.refrence.cards.Count ; i++){
				bool isSame = false;
				foreach(CardJSONInfo cardInfo in GlobalStats.refrence.ownedCardIDs.list){
					if(cardInfo.ID == Pack.refrence.cards[i].ID){
						isSame = true;
					}
				}
				if(!isSame){
					// Adds only IDs not already owned; int.Parse throws if the rating label is not
					// an integer.
					GlobalStats.refrence.ownedCardIDs.Add (new CardJSONInfo(Pack.refrence.cards [i].ID, int.Parse(Pack.refrence.cards [i].rating.text)));
				}
			}
			JSONParser.WriteCardsInfo(GlobalStats.refrence.ownedCardIDs);
			isPackSaved = true;
		}
	}

	bool AreCardsReadyForSaving(){ 
		bool isComplete = true;
		foreach (Card card in Pack.refrence.cards) {
			// By C# precedence this is !enabled || (no info and ID 0) || empty name; any one of
			// these blocks saving.
			if(!card.enabled || (!card.isInfoLoaded && card.ID == 0 || card.name.text == string.Empty)){
				isComplete = false;
			}
		}
		return isComplete;
	}
}
