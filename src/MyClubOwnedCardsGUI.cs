/*
 * Shows, for seven special card types, how many the player owns against how many IDs exist of that
 * type, refreshing each time the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubOwnedCardsGUI : MonoBehaviour
{
    public Text informText;
    public Text iconText;
    public Text otwText;
    public Text halloweenText;
    public Text heroText;
    public Text sbcText;
    public Text potmText;

    /// <summary>
    /// Runs every time the object becomes active, not only once, so cards gained since the panel
    /// was last shown appear when it reopens.
    /// </summary>
    void OnEnable() {
        UpdateOwnedCardInfo();
    }

    void Awake()
    {
        
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /**
    *   Makes the text on the screen show
    *   how many and of what type of card
    *   the player has.
    */
    private void UpdateOwnedCardInfo() {
        // Each label reads owned/total, e.g. "3/12" for 3 owned inform cards and a 12-entry
        // informIDs array.
        informText.text = GlobalStats.refrence.specialCardsCounter.HowManyOfType(Card.E_CARD_RARITY.INFORM)
            + "/" + GlobalStats.cardStatus.informIDs.Length;
        iconText.text = GlobalStats.refrence.specialCardsCounter.HowManyOfType(Card.E_CARD_RARITY.ICON)
            + "/" + GlobalStats.cardStatus.iconIDs.Length;
        otwText.text = GlobalStats.refrence.specialCardsCounter.HowManyOfType(Card.E_CARD_RARITY.OTW)
            + "/" + GlobalStats.cardStatus.otwIDs.Length;
        halloweenText.text = GlobalStats.refrence.specialCardsCounter.HowManyOfType(Card.E_CARD_RARITY.HALLOWEEN)
            + "/" + GlobalStats.cardStatus.halloweenIDs.Length;
        heroText.text = GlobalStats.refrence.specialCardsCounter.HowManyOfType(Card.E_CARD_RARITY.HERO)
            + "/" + GlobalStats.cardStatus.heroIDs.Length;
        sbcText.text = GlobalStats.refrence.specialCardsCounter.HowManyOfType(Card.E_CARD_RARITY.SBC)
            + "/" + GlobalStats.cardStatus.sbcIDs.Length;
        potmText.text = GlobalStats.refrence.specialCardsCounter.HowManyOfType(Card.E_CARD_RARITY.POTM)
            + "/" + GlobalStats.cardStatus.potmIDs.Length;
    }
}
