/*
 * Loads one card. LoadRandomCardInfo starts a coroutine on the owning card that GETs cards/ID,
 * reads the reply as both CardInfo and CardRecord, then fetches the club, country and player
 * images in turn. At the end it calls Card.ShowInfo with a background chosen by rarity. load_state
 * moves from NONE to LOADING_INFO, LOADING_IMAGES and ALL_IMAGES_LOADED. A failed request is
 * logged to ScreenLog and ends the coroutine, leaving the state where it was.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Fetches one card's record and images from the card database and shows them on the card that
/// created it.
/// </summary>
public class CardLoader {
	public enum E_LOAD_STATE{
		NONE,
		LOADING_INFO,
		LOADING_IMAGES,
		ALL_IMAGES_LOADED
	}

	/// <summary>
	/// The card database: a card's record is at cards/ID, an image at images/NAME.
	/// </summary>
	public static string databaseURL = "http://127.0.0.1:8080/";

	public Card cardThatCreatedMe;
	public E_LOAD_STATE load_state = E_LOAD_STATE.NONE;

	// What a record holds beside the CardInfo fields.
	private class CardRecord {
		public string club;
		public string country;
		public string player;
		public bool isRare;
	}

	public void LoadRandomCardInfo(){
		load_state = E_LOAD_STATE.LOADING_INFO;
		// The coroutine runs on the card, so deactivating the card's GameObject ends it.
		cardThatCreatedMe.StartCoroutine(LoadInfo());
	}

	private IEnumerator LoadInfo(){
		WWW www = new WWW(databaseURL + "cards/" + cardThatCreatedMe.ID);
		yield return www;
		if (www.error != null) {
			ScreenLog.ParseForPrint(www.url + " " + www.error);
			yield break;
		}
		CardInfo info = JsonUtility.FromJson<CardInfo>(www.text);
		// The same JSON is read twice: once for the CardInfo fields, and once for the image names
		// and isRare, which CardInfo lacks.
		CardRecord record = JsonUtility.FromJson<CardRecord>(www.text);
		// Rarity comes from the ID, not from the record; for example, ID 3 is ICON.
		info.rarity = Card.WhatIsCardType(info.ID);

		load_state = E_LOAD_STATE.LOADING_IMAGES;
		string[] imageNames = { record.club, record.country, record.player };
		Sprite[] sprites = new Sprite[imageNames.Length];
		// Fetched one at a time as club, country, player; index i ties each name to its sprite.
		for (int i = 0; i < imageNames.Length; i++) {
			www = new WWW(databaseURL + "images/" + imageNames[i]);
			yield return www;
			if (www.error != null) {
				ScreenLog.ParseForPrint(www.url + " " + www.error);
				yield break;
			}
			Texture2D texture = www.texture;
			sprites[i] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}
		info.spr_club = sprites[0];
		info.spr_country = sprites[1];
		info.spr_player = sprites[2];
		// Set only after all three images arrive; ShowInfo copies it onto the card, and
		// Card.Update waits for it before spawning coins.
		info.isInfoLoaded = true;

		cardThatCreatedMe.ShowInfo(info, GetBackground(info.rarity, record.isRare));
		load_state = E_LOAD_STATE.ALL_IMAGES_LOADED;
	}

	private static Sprite GetBackground(Card.E_CARD_RARITY _rarity, bool _isRare){
		LoadCardInfoManager manager = LoadCardInfoManager.refrence;
		switch (_rarity) {
			case Card.E_CARD_RARITY.INFORM: return manager.sprite_inform;
			case Card.E_CARD_RARITY.ICON: return manager.sprite_icon;
			case Card.E_CARD_RARITY.OTW: return manager.sprite_otw;
			case Card.E_CARD_RARITY.HALLOWEEN: return manager.sprite_halloween;
			case Card.E_CARD_RARITY.HERO: return manager.sprite_hero;
			case Card.E_CARD_RARITY.POTM: return manager.sprite_potm;
			case Card.E_CARD_RARITY.SBC: return manager.sprite_sbc;
			case Card.E_CARD_RARITY.PTG: return manager.sprite_ptg;
			case Card.E_CARD_RARITY.TOTGS: return manager.sprite_totgs;
			case Card.E_CARD_RARITY.TOTY: return manager.sprite_toty;
			// NORMAL and ANY_GOLD land here, and record.isRare picks the rare or the non-rare gold
			// background.
			default: return _isRare ? manager.sprite_goldRare : manager.sprite_goldNonRare;
		}
	}
}
