/*
 * A card on the pack-opening screen. Each time it is enabled it hands a new CardLoader to
 * LoadCardInfoManager.AddCardInfo, and ShowInfo later writes the fetched record into its fifteen
 * texts and four images. Disabling it empties the texts and resets isInfoLoaded. Update turns the
 * rating into coins once, when both isInfoLoaded and coinsReadyToBeAdded are set, and
 * WhatIsCardType maps an ID to its rarity through GlobalStats.cardStatus.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A card of the pack-opening screen. When it is shown it asks LoadCardInfoManager to load its
/// record; when it is hidden it clears what it shows.
/// </summary>
public class Card : MonoBehaviour {
	public enum E_CARD_RARITY{
		NORMAL,
		ANY_GOLD,
		SBC,
		POTM,
		HERO,
		HALLOWEEN,
		INFORM,
		OTW,
		PTG,
		TOTGS,
		TOTY,
		ICON
	}

	public int ID;
	public bool isInfoLoaded;
	public bool coinsReadyToBeAdded;

	public new Text name;
	public Text rating;
	public Text role;
	public Text pac_div;
	public Text sho_han;
	public Text pas_kic;
	public Text dri_ref;
	public Text def_spe;
	public Text phy_pos;
	public Text pac_div_name;
	public Text sho_han_name;
	public Text pas_kic_name;
	public Text dri_ref_name;
	public Text def_spe_name;
	public Text phy_pos_name;
	public Image img_club;
	public Image img_country;
	public Image img_player;
	public Image img_background;

	void OnEnable(){
		LoadCardInfoManager.AddCardInfo(new CardLoader(), this);
	}

	// Cleared so that the next pack is not saved with this pack's names.
	void OnDisable(){
		isInfoLoaded = false;
		foreach (Text text in Texts())
			text.text = string.Empty;
	}

	void Update(){
		// Both flags are needed; coinsReadyToBeAdded is cleared first, so the coins spawn only
		// once per request.
		if (coinsReadyToBeAdded && isInfoLoaded) {
			coinsReadyToBeAdded = false;
			// The rating text must be a whole number; for example "87" passes 87 to SpawnCoins. It
			// is read only after isInfoLoaded, which OnDisable clears together with the texts.
			CoinFactory.SpawnCoins(transform.position, int.Parse(rating.text));
		}
	}

	public void SetAnimation(string _name, bool _value){
		GetComponent<Animator>().SetBool(_name, _value);
	}

	public void ShowInfo(CardInfo _info, Sprite _background){
		Text[] texts = Texts();
		string[] values = { _info.name, _info.rating, _info.role, _info.pac_div, _info.sho_han, _info.pas_kic, _info.dri_ref, _info.def_spe, _info.phy_pos,
			_info.pac_div_name, _info.sho_han_name, _info.pas_kic_name, _info.dri_ref_name, _info.def_spe_name, _info.phy_pos_name };
		// Texts() and values pair up by index, so both must keep the same order of fifteen
		// entries.
		for (int i = 0; i < texts.Length; i++)
			texts[i].text = values[i];
		img_club.sprite = _info.spr_club;
		img_country.sprite = _info.spr_country;
		img_player.sprite = _info.spr_player;
		img_background.sprite = _background;
		isInfoLoaded = _info.isInfoLoaded;
	}

	private Text[] Texts(){
		return new Text[] { name, rating, role, pac_div, sho_han, pas_kic, dri_ref, def_spe, phy_pos,
			pac_div_name, sho_han_name, pas_kic_name, dri_ref_name, def_spe_name, phy_pos_name };
	}

	/// <summary>
	/// The type whose cardStatus array holds the ID, else NORMAL.
	/// </summary>
	public static E_CARD_RARITY WhatIsCardType(int _id){
		CardStatus status = GlobalStats.cardStatus;
		int[][] ids = { status.iconIDs, status.informIDs, status.otwIDs, status.totyIDs, status.totgsIDs,
			status.ptgIDs, status.halloweenIDs, status.heroIDs, status.potmIDs, status.sbcIDs };
		E_CARD_RARITY[] types = { E_CARD_RARITY.ICON, E_CARD_RARITY.INFORM, E_CARD_RARITY.OTW, E_CARD_RARITY.TOTY, E_CARD_RARITY.TOTGS,
			E_CARD_RARITY.PTG, E_CARD_RARITY.HALLOWEEN, E_CARD_RARITY.HERO, E_CARD_RARITY.POTM, E_CARD_RARITY.SBC };
		// The first array holding the ID wins; with CardStatus's arrays, 13 gives OTW, and 30,
		// which is in none of them, gives NORMAL.
		for (int i = 0; i < ids.Length; i++) {
			if (System.Array.IndexOf(ids[i], _id) >= 0)
				return types[i];
		}
		return E_CARD_RARITY.NORMAL;
	}
}
