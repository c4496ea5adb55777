using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's progress, owned cards and coins, and the game's card data. Awake reads the saved
/// progress and owned cards.
/// </summary>
public class GlobalStats : MonoBehaviour {
	public static GlobalStats refrence;
	public static PackStatus packStatus = new PackStatus();
	public static CardStatus cardStatus = new CardStatus();
	public static int coins;

	public CardChances iconCardChances;
	public CardChances informCardChances;
	public CardChances otwCardChances;
	public OwnedCards ownedCardIDs;
	public SpecialCardsCounter specialCardsCounter = new SpecialCardsCounter();

	void Awake(){
		refrence = this;
		JSONParser.ReadGlobalInfo();
		ownedCardIDs = JSONParser.ReadCardsInfo();
	}
}

public class PackStatus {
	public int packsOpened;
	public int specialPackOwned;

	/// <summary>
	/// Counts the pack; every tenth pack opened grants a special pack.
	/// </summary>
	public void TryReward(){
		packsOpened++;
		if (packsOpened % 10 == 0)
			specialPackOwned++;
	}
}

/// <summary>
/// Card IDs: icons from 1 to maxIconID, the other special types and the normal cards up to maxCardID.
/// </summary>
public class CardStatus {
	public int maxCardID = 48;
	public int maxIconID = 6;
	public int[] iconIDs = { 1, 2, 3, 4, 5, 6 };
	public int[] informIDs = { 7, 8, 9, 10, 11, 12 };
	public int[] otwIDs = { 13, 14 };
	public int[] totyIDs = { 15, 16 };
	public int[] totgsIDs = { 17, 18 };
	public int[] ptgIDs = { 19, 20 };
	public int[] halloweenIDs = { 21, 22 };
	public int[] heroIDs = { 23, 24 };
	public int[] potmIDs = { 25, 26 };
	public int[] sbcIDs = { 27, 28 };
}

public class CardChances {
	public float chanceInPercent;
}

public class OwnedCards {
	public List<CardJSONInfo> list = new List<CardJSONInfo>();

	public void Add(CardJSONInfo _card){
		list.Add(_card);
	}
}

public class SpecialCardsCounter {
	public int HowManyOfType(Card.E_CARD_RARITY _rarity){
		return GlobalStats.refrence.ownedCardIDs.list.FindAll(card => Card.WhatIsCardType(card.ID) == _rarity).Count;
	}
}
