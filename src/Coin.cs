using UnityEngine;

/// <summary>
/// A coin adds its value to the coin total once, when it starts; its ReduceOpacity fades it out.
/// </summary>
public class Coin : MonoBehaviour {
	public int value;

	void Start(){
		GlobalStats.coins += value;
		JSONParser.WriteGlobalInfo();
	}
}
