using UnityEngine;

/// <summary>
/// One GameObject a screen: shows the one asked for and hides the others. The game starts on MENU.
/// </summary>
public class ScreenManager : MonoBehaviour {
	private static ScreenManager refrence;

	public enum E_SCREEN{
		MENU,
		PACK_OPENING,
		MY_CLUB,
		SHOP_AND_STATS
	}
	// In E_SCREEN order.
	public GameObject[] ref_screens;

	void Awake(){
		refrence = this;
	}

	void Start(){
		SwitchToScreen(E_SCREEN.MENU);
	}

	// Every screen is hidden first, so switching to the screen that shows already hides and shows it again.
	public static void SwitchToScreen(E_SCREEN _screen){
		foreach (GameObject screen in refrence.ref_screens)
			screen.SetActive(false);

		if (_screen == E_SCREEN.PACK_OPENING) {
			foreach (Animator animator in PackOpeningScreen.refrence.animator_packs)
				animator.SetBool("isClicked", false);
			PackOpeningScreen.refrence.ref_cards.SetActive(false);
			Pack.SpawnProperPack();
		}

		refrence.ref_screens[(int)_screen].SetActive(true);
	}
}
