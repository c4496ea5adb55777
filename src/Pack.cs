using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/* This class fully handles the initialization and handling of the Pack Card gameObject.*/
public class Pack : MonoBehaviour {
	//References for pack cards, and special pack. Because special pack uses these.
	public static Pack refrence;
	public static Pack specialPackRefrence;

	public enum E_TYPE{
		NORMAL,
		SPECIAL
	}
	public E_TYPE type; //Type of the pack
	[HideInInspector]
	public Button btn_packOpen; //Open Pack button
	public GameObject PackBack; //Only used for UI purposes (Background)
	public Image img_frontPack; //Front of the Pack
	public Image img_backPack;	//Back of the Pack(Used during cell opening)
	[Header("Sprites on Pack")]
	public List<Sprite> spr_packs;

	[Header("6 Cards(GameObjects)")]
	public List<Card> cards;

	private bool isSpecialPackOpeningTriggered = false;
	private float cardHeight;
	private float curHeigth;
	void Awake(){
		// One normal and one special pack register themselves statically; another instance of the
		// same type overwrites the reference.
		if (type == E_TYPE.NORMAL) {//Set the normalpack reference. This is used by specialpack, and also needs ot be a singleton class
			refrence = this;
		} else {
			specialPackRefrence = this;
			SetInitialSpecialPackProperties();
		}
	}

	void Start(){
		SetOnClickListener ();
	}

	void OnEnable(){
		btn_packOpen = GetComponent<Button> ();
		btn_packOpen.interactable = true;//Turns on interactable when needed, otherwise it is turned off but stays on the current screen (Pack does not change because IDS are currently decided N seconds later than clicking on the pack)

		if (type == E_TYPE.NORMAL) { 
			img_backPack.enabled = true;
		}

		if (LoadCardInfoManager.refrence != null) { //Resets the Loaderlist completed card info because a new pack is going to get opened
			LoadCardInfoManager.ResetLoaderList();
		}

	}

	void OnDisable(){
		// Both pack types call this, so specialPackRefrence must already be set before either pack
		// is disabled.
		specialPackRefrence.ResetSpecialPack ();
	}

	void Update(){ 
		if (type == E_TYPE.SPECIAL && isSpecialPackOpeningTriggered) {
			HandleSpecialPackAnimation();
		}
	}

	/* This function is used by the PackOpeningScreen. TurnOFF Special pack and output normalpack when there are no specialpacks owned.*/
	public static void SpawnProperPack(){
		// Exactly one of the two packs ends up active; the special pack wins while any are owned.
		if (GlobalStats.packStatus.specialPackOwned > 0) {
			specialPackRefrence.transform.gameObject.SetActive(true);
			refrence.transform.gameObject.SetActive(false);
		} else {
			refrence.transform.gameObject.SetActive(true);
			specialPackRefrence.transform.gameObject.SetActive(false);
		}
	}

	/* If internet connection is available, Get N new ID's to this pack, every 5 packs opened, show an ad :) */
	void SetOnClickListener(){
		btn_packOpen.onClick.AddListener (() => {
			//Ads Should handle this.
			if(GlobalStats.packStatus.packsOpened % 5 == 0 && GlobalStats.packStatus.packsOpened != 0){//Don't show on the first time, or buggy as hell it is.
				AdManager.refrence.ShowVideo();
			}

			if(!ConnectionCheck.IsConnected()){
				TopMessageGUI.ShowMessage("INTERNET CONNECTION IS REQUIRED TO OPEN PACKS");
				return; 
			}

			GlobalStats.packStatus.TryReward(); //Do the reward count stuff.
			//Reset save requirement and NOT allow the user to open the pack again while this one is revealing.(Battery effect for playing animation again)
			PackOpeningScreen.isPackSaved = false;
			// The open, main screen and reopen buttons stay locked until one of the
			// PackOpeningScreen buttons is pressed.
			btn_packOpen.interactable = false;
			PackOpeningScreen.refrence.btn_toMainScreen.interactable = false;
			PackOpeningScreen.refrence.btn_reopen.interactable = false;

			LoadCardInfoManager.refrence.GenerateCardLoadersIDs ();
			PackOpeningScreen.refrence.ref_bestCard.SetActive (true);
			
			if (type == E_TYPE.NORMAL) {
				GetComponent<Animator> ().SetBool ("isClicked", true);
			}else if(type == E_TYPE.SPECIAL){
				OnSpecialClicked();
			}

			SoundManager.Play(SoundManager.E_AUDIO.PACK);
		});
	}

	private void HandleSpecialPackAnimation(){ //Change the "special pack mask" as the special pack animation progresses
		// Children are found by name, so these names must match the hierarchy exactly.
		GameObject mask = transform.FindChild ("SpecialPackMask").gameObject;
		float width = mask.GetComponent<RectTransform> ().rect.width;
		// Shrinks 100 units per second, so a 300-tall mask closes in 3 seconds; White reaches full
		// alpha after 4 seconds.
		curHeigth -= 100 * Time.deltaTime;
		mask.GetComponent<RectTransform> ().sizeDelta = new Vector2 (width, curHeigth);	

		Color temp = mask.transform.FindChild ("White").GetComponent<Image> ().color;
		mask.transform.FindChild ("White").GetComponent<Image> ().color = new Color (temp.r, temp.g, temp.b, temp.a + 0.25f * Time.deltaTime);
	}

	private void OnSpecialClicked(){
		// The owned count drops at click time, before the animation plays.
		GlobalStats.packStatus.specialPackOwned--; //Lower the packs Count
		isSpecialPackOpeningTriggered = true;//Trigger the mask edit

		GameObject mask = transform.FindChild ("SpecialPackMask").gameObject;//Show the BEAM
		Color temp = mask.transform.FindChild ("TopImage").GetComponent<Image> ().color;
		mask.transform.FindChild ("TopImage").GetComponent<Image> ().color = new Color (temp.r, temp.g, temp.b, 1);
		// BotImage takes TopImage's RGB, and White does the same on reset.
		mask.transform.FindChild ("BotImage").GetComponent<Image> ().color = new Color (temp.r, temp.g, temp.b, 1);
	}

	
	public void ResetSpecialPack(){ //Reset the spec pack
		isSpecialPackOpeningTriggered = false;
		GameObject mask = transform.FindChild ("SpecialPackMask").gameObject;//Hide the beam
		float width = mask.GetComponent<RectTransform> ().rect.width;
		mask.GetComponent<RectTransform> ().sizeDelta = new Vector2 (width, cardHeight);	
		Color temp = mask.transform.FindChild ("TopImage").GetComponent<Image> ().color;
		mask.transform.FindChild ("TopImage").GetComponent<Image> ().color = new Color (temp.r, temp.g, temp.b, 0);
		mask.transform.FindChild ("BotImage").GetComponent<Image> ().color = new Color (temp.r, temp.g, temp.b, 0);	
		mask.transform.FindChild ("White").GetComponent<Image> ().color = new Color (temp.r, temp.g, temp.b, 0);	
		curHeigth = cardHeight;
	}

	private void SetInitialSpecialPackProperties(){
		GameObject mask = transform.FindChild ("SpecialPackMask").gameObject;
		// The mask height at Awake is stored as the full height restored by ResetSpecialPack.
		cardHeight = curHeigth = mask.GetComponent<RectTransform> ().rect.height;
	}



}
