using System.IO;
using UnityEngine;

/// <summary>
/// Saves and reads the global info (pack status and coins) and the owned cards as JSON files.
/// </summary>
public static class JSONParser {
	public class GlobalInfo {
		public PackStatus packStatus = new PackStatus();
		public int coins;
	}

	private static string GlobalInfoPath { get { return Path.Combine(Application.persistentDataPath, "globalInfo.json"); } }
	private static string CardsInfoPath { get { return Path.Combine(Application.persistentDataPath, "cardsInfo.json"); } }

	public static void WriteGlobalInfo(){
		GlobalInfo info = new GlobalInfo { packStatus = GlobalStats.packStatus, coins = GlobalStats.coins };
		File.WriteAllText(GlobalInfoPath, JsonUtility.ToJson(info));
	}

	public static void WriteCardsInfo(OwnedCards _ownedCards){
		File.WriteAllText(CardsInfoPath, JsonUtility.ToJson(_ownedCards));
	}

	// On a first start there is no file, and the progress starts empty.
	public static void ReadGlobalInfo(){
		GlobalInfo info = File.Exists(GlobalInfoPath) ? JsonUtility.FromJson<GlobalInfo>(File.ReadAllText(GlobalInfoPath)) : new GlobalInfo();
		GlobalStats.packStatus = info.packStatus;
		GlobalStats.coins = info.coins;
	}

	public static OwnedCards ReadCardsInfo(){
		return File.Exists(CardsInfoPath) ? JsonUtility.FromJson<OwnedCards>(File.ReadAllText(CardsInfoPath)) : new OwnedCards();
	}
}

public class CardJSONInfo {
	public int ID;
	public int rating;

	public CardJSONInfo(int ID, int rating){
		this.ID = ID;
		this.rating = rating;
	}
}
