/*
 * Drives the reveal of an opened pack and the loading of card data behind it.
 * GenerateCardLoadersIDs gives every pack card an ID: a random normal card, swapped for an icon,
 * inform or OTW card on chance rolls or for a forced special card on set pack counts, and rerolled
 * while it matches another card. The best card on the reveal screen keeps the highest-ranked ID
 * seen. Each frame, Update shows the best card for a timed spell before revealing the rest, drops
 * one finished loader and starts a waiting loader only while fewer than two have started. Static
 * members go through refrence, which Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadCardInfoManager : MonoBehaviour {
    public static LoadCardInfoManager refrence;    
    public Card bestCardInNormalList;
    public List<CardLoader> cardLoaders;
    /// <summary>
    /// Measures how long the best card stays up; built in Awake with 7 and reset after each reveal.
    /// </summary>
    private Timer timer_bestCardLife;

    public Sprite sprite_goldNonRare;
    public Sprite sprite_goldRare;
    public Sprite sprite_inform;
    public Sprite sprite_icon;
    public Sprite sprite_otw;
    public Sprite sprite_halloween;
    public Sprite sprite_hero;
    public Sprite sprite_potm;
    public Sprite sprite_sbc;
    public Sprite sprite_ptg;
    public Sprite sprite_totgs;
    public Sprite sprite_toty;

    /// <summary>
    /// Creates the list and the timer before any Start runs, so AddCardInfo called from another
    /// component's Start finds both.
    /// </summary>
    void Awake() {
        cardLoaders = new List<CardLoader>();
        timer_bestCardLife = new Timer(7);
        refrence = this;
    }

    void Start()
    {

    }

    /// <summary>
    /// Order matters: a finished loader is removed before activation counts started loaders, so its
    /// slot can go to another loader in the same frame.
    /// </summary>
    void Update()
    {
        HandleBestCardLifetime();
        HandleDoneLoaderDeletion();
        HandleLoadersActivation();
    }
                                                          
    /// <summary>
    /// Runs only while the best card object is active; the timer advances by frame time and the
    /// other cards stay active meanwhile. Once it finishes, every pack card is marked ready to show
    /// with coins ready to add, and the best card is hidden, which stops the ticking on later
    /// frames. The exit buttons are enabled two seconds later through Invoke, and Reset gives the
    /// next pack's best card the full time again.
    /// </summary>
    private void HandleBestCardLifetime() {
        if(PackOpeningScreen.refrence.ref_bestCard.active) {
            timer_bestCardLife.Tick(Time.deltaTime);
            PackOpeningScreen.refrence.ref_cards.SetActive(true);
            if (timer_bestCardLife.IsFinished()) {
                foreach(Card _card in Pack.refrence.cards) {
                    _card.SetAnimation("cardReadyToBeShown", true);
                    _card.coinsReadyToBeAdded = true;
                }

                PackOpeningScreen.refrence.ref_bestCard.SetActive(false);
                Invoke("MakeButtonsClickable", 2f);
                timer_bestCardLife.Reset();
            }
        }
    }

    /// <summary>
    /// Reached only through Invoke by its string name, so renaming it without changing that string
    /// means the delayed call no longer reaches it.
    /// </summary>
    private void MakeButtonsClickable() {
        PackOpeningScreen.refrence.btn_reopen.interactable = true;
        PackOpeningScreen.refrence.btn_toMainScreen.interactable = true;
    }

    /// <summary>
    /// Queues the loader; HandleLoadersActivation starts it later when a slot is free. It needs
    /// Awake to have run, since refrence is null before that.
    /// </summary>
    public static void AddCardInfo(CardLoader _cardLoader, Card _card) {
        _cardLoader.cardThatCreatedMe = _card;
        refrence.cardLoaders.Add(_cardLoader);
    }

    public static void RemoveCardInfo(CardLoader _cardInfo) {
        refrence.cardLoaders.Remove(_cardInfo);
    }

    /// <summary>
    /// Starts only the first waiting loader per frame. With three waiting and none started, the
    /// first starts now and the second next frame; after that CanLoadMore returns false while both
    /// are still in the list.
    /// </summary>
    private void HandleLoadersActivation() {
        if (CanLoadMore()) {
            foreach (CardLoader loader in refrence.cardLoaders) {
                if(loader.load_state == CardLoader.E_LOAD_STATE.NONE) {
                    loader.LoadRandomCardInfo();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Removes at most one finished loader per frame. The break is required: once Remove changes
    /// the List, the foreach enumerator throws on its next step, so the loop must end right after
    /// the removal.
    /// </summary>
    private void HandleDoneLoaderDeletion() {
        foreach (CardLoader loader in refrence.cardLoaders) {
            if(loader.load_state == CardLoader.E_LOAD_STATE.ALL_IMAGES_LOADED) {
                refrence.cardLoaders.Remove(loader);
                break;
            }
        }
    }

    /// <summary>
    /// True whenever the list holds any loader, whatever its state, including finished ones not yet
    /// removed.
    /// </summary>
    public static bool AnyLoadersAvailable() {
        if(refrence.cardLoaders.Count == 0) {
            return false;
        } else {
            return true;
        }
    }

    /// <summary>
    /// Counts every loader not in NONE, which includes finished ones still in the list; with two of
    /// those counted, nothing new starts until HandleDoneLoaderDeletion removes one.
    /// </summary>
    public static bool CanLoadMore() {
        int _loadersStarted = 0;
        foreach (CardLoader loader in refrence.cardLoaders) {
            if(loader.load_state != CardLoader.E_LOAD_STATE.NONE) {
                _loadersStarted++;
            }
        }

        if(_loadersStarted < 2) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Drops every loader regardless of state; started loaders are no longer tracked or removed
    /// here after this.
    /// </summary>
    public static void ResetLoaderList() {
        refrence.cardLoaders.Clear();
    }

    /// <summary>
    /// Fills each card's ID in list order and updates the best card after each one. Random.Range
    /// with int arguments excludes its maximum, so the rolls below cover maxIconID + 1 through
    /// maxCardID inclusive. The best card starts at maxCardID + 1, one above that range, before any
    /// comparison.
    /// </summary>
    public void GenerateCardLoadersIDs() {

        PackOpeningScreen.refrence.ref_bestCard.GetComponent<Card>().ID = GlobalStats.cardStatus.maxCardID + 1;

        // Shared by every card in this call: once it is true, TrySpawnBullshitLuckyCard is not
        // called again for the rest of the pack, rerolls included.
        bool _sweetLuck = false;
        foreach (Card card in Pack.refrence.cards) {

            bool _isCoppy;
            do {
                _isCoppy = false;
                card.ID = Random.Range(GlobalStats.cardStatus.maxIconID + 1, GlobalStats.cardStatus.maxCardID + 1);

                // Rerolls until the ID is of NORMAL type, so the range must hold at least one
                // normal ID for this loop to end.
                while (Card.WhatIsCardType(card.ID) != Card.E_CARD_RARITY.NORMAL) {
                    card.ID = Random.Range(GlobalStats.cardStatus.maxIconID + 1, GlobalStats.cardStatus.maxCardID + 1);
                }

                bool _playerRecivedIcon;
                // Each roll gives a value from 0.01 to 100 and succeeds at or below the chance, so
                // chanceInPercent 2.5 succeeds on about 2.5% of rolls. The three rolls are
                // independent, but the branches below prefer icon, then inform, then OTW, so a
                // card that wins both icon and inform becomes an icon.
                if (Random.Range(1f, 10000f) / 100f <= GlobalStats.refrence.iconCardChances.chanceInPercent) {
                    _playerRecivedIcon = true;
                } else {
                    _playerRecivedIcon = false;
                }
                bool _playerRecivedInform;
                if (Random.Range(1f, 10000f) / 100f <= GlobalStats.refrence.informCardChances.chanceInPercent) {
                    _playerRecivedInform = true;
                } else {
                    _playerRecivedInform = false;
                }
                bool _playerRecivedOTW;
                if (Random.Range(1f, 10000f) / 100f <= GlobalStats.refrence.otwCardChances.chanceInPercent) {
                    _playerRecivedOTW = true;
                } else {
                    _playerRecivedOTW = false;
                }

                if (_playerRecivedIcon) {
                    card.ID = GlobalStats.cardStatus.iconIDs[Random.Range(0, GlobalStats.cardStatus.iconIDs.Length)];
                } else if (_playerRecivedInform) {
                    card.ID = GlobalStats.cardStatus.informIDs[Random.Range(0, GlobalStats.cardStatus.informIDs.Length)];
                } else if (_playerRecivedOTW) {
                    card.ID = GlobalStats.cardStatus.otwIDs[Random.Range(0, GlobalStats.cardStatus.otwIDs.Length)];
                }

                // A lucky card set here replaces whatever the chance rolls chose for this card.
                if (!_sweetLuck) {
                    TrySpawnBullshitLuckyCard(card, ref _sweetLuck);
                }

                // Any match found by this scan sets _isCoppy and restarts the do loop, which
                // redoes the normal pick, the chance rolls and, if the flag is still false, the
                // lucky check.
                for (int i = 0; i < Pack.refrence.cards.Count - 1; i++) {
                    if(card.ID == Pack.refrence.cards[i].ID && card != Pack.refrence.cards[i]) {
                        _isCoppy = true;
                    }
                }

            } while (_isCoppy);

            // The best card is updated only with the ID the card keeps, never with a rejected one.
            PackOpeningScreen.refrence.ref_bestCard.GetComponent<Card>().ID = GetBetterId(PackOpeningScreen.refrence.ref_bestCard.GetComponent<Card>().ID, card.ID);
        }
    }
            
    /// <summary>
    /// Returns the better of two IDs. When both are NORMAL the lower ID wins, so 512 against 740
    /// gives 512.
    /// </summary>
    private int GetBetterId(int _id1, int _id2) {
    
        if (Card.WhatIsCardType(_id1) == Card.E_CARD_RARITY.NORMAL
            && Card.WhatIsCardType(_id2) == Card.E_CARD_RARITY.NORMAL) {
            if (_id1 < _id2) {
                return _id1;
            } else {
                return _id2;
            }
        } else {
    
            // Ranked from weakest to strongest; the ID whose type sits later in this list wins,
            // and a tie returns _id2. NORMAL is not listed, so IndexOf gives -1 for it and any
            // listed type beats a normal card, e.g. INFORM at index 5 against NORMAL returns the
            // INFORM ID.
            List<Card.E_CARD_RARITY> rarity = new List<Card.E_CARD_RARITY>() {
                Card.E_CARD_RARITY.ANY_GOLD,
                Card.E_CARD_RARITY.SBC,
                Card.E_CARD_RARITY.POTM,
                Card.E_CARD_RARITY.HERO,
                Card.E_CARD_RARITY.HALLOWEEN,
                Card.E_CARD_RARITY.INFORM,
                Card.E_CARD_RARITY.OTW,
                Card.E_CARD_RARITY.PTG,
                Card.E_CARD_RARITY.TOTGS,
                Card.E_CARD_RARITY.TOTY,
                Card.E_CARD_RARITY.ICON,
            };
    
    
            //return the best id
            if (rarity.IndexOf(Card.WhatIsCardType(_id1)) > rarity.IndexOf(Card.WhatIsCardType(_id2))) {
                return _id1;
            } else {
                return _id2;
            }
        }
    }

    /// <summary>
    /// Forces a special card on set values of packsOpened, writing into _card.ID and setting the
    /// caller's flag through the ref parameter. The icon, inform and OTW lists apply only while the
    /// flag is false; the modulo cases ignore the flag and overwrite any earlier pick, so the last
    /// matching one wins. Example: at 88 packs the 44 test picks a TOTY card, the 8 test replaces
    /// it with a PTG card, and 13, 14 and 18 do not divide 88, so PTG stays.
    /// </summary>
    private void TrySpawnBullshitLuckyCard(Card _card, ref bool _bullshitLuckGivenToPlayer) {
        if(GlobalStats.packStatus.packsOpened == 30 || ( ( 
            GlobalStats.packStatus.packsOpened == 55 && !_bullshitLuckGivenToPlayer)|| 
            GlobalStats.packStatus.packsOpened == 95 ||
            GlobalStats.packStatus.packsOpened == 135 ||
            GlobalStats.packStatus.packsOpened == 175 ||
            GlobalStats.packStatus.packsOpened == 190 ||
            GlobalStats.packStatus.packsOpened == 209 ||
            GlobalStats.packStatus.packsOpened == 232 ||
            GlobalStats.packStatus.packsOpened == 262)) {

            if (!_bullshitLuckGivenToPlayer) {
                _bullshitLuckGivenToPlayer = true;
                _card.ID = GlobalStats.cardStatus.iconIDs[Random.Range(0, GlobalStats.cardStatus.iconIDs.Length)];
            }
        }
        if (GlobalStats.packStatus.packsOpened % 44 == 0) {
            _bullshitLuckGivenToPlayer = true;
            //TOTY_SPAWN set
            _card.ID = GlobalStats.cardStatus.totyIDs[Random.Range(0, GlobalStats.cardStatus.totyIDs.Length)];
        }
        if (GlobalStats.packStatus.packsOpened % 13 == 0) {
            _bullshitLuckGivenToPlayer = true;
            //TOTGS_SPAWN set
            _card.ID = GlobalStats.cardStatus.totgsIDs[Random.Range(0, GlobalStats.cardStatus.totgsIDs.Length)];
        }
        if (GlobalStats.packStatus.packsOpened % 8 == 0) {
            _bullshitLuckGivenToPlayer = true;
            //PTG_SPAWN set
            _card.ID = GlobalStats.cardStatus.ptgIDs[Random.Range(0, GlobalStats.cardStatus.ptgIDs.Length)];
        }
        // 55 is in both the icon and inform lists and 45 in both the inform and OTW lists; the
        // earlier check sets the flag first, so the later one is skipped.
        if (GlobalStats.packStatus.packsOpened == 6 ||
            GlobalStats.packStatus.packsOpened == 16 ||
            GlobalStats.packStatus.packsOpened == 25 ||
            GlobalStats.packStatus.packsOpened == 35 ||
            GlobalStats.packStatus.packsOpened == 45 ||
            GlobalStats.packStatus.packsOpened == 55 ||
            GlobalStats.packStatus.packsOpened == 66 ||
            GlobalStats.packStatus.packsOpened == 71 ||
            GlobalStats.packStatus.packsOpened == 85 ||
            GlobalStats.packStatus.packsOpened == 99 ||
            GlobalStats.packStatus.packsOpened == 111 ||
            GlobalStats.packStatus.packsOpened == 121 ||
            GlobalStats.packStatus.packsOpened == 131 ||
            GlobalStats.packStatus.packsOpened == 141 ||
            GlobalStats.packStatus.packsOpened == 151 ||
            GlobalStats.packStatus.packsOpened == 169 ||
            GlobalStats.packStatus.packsOpened == 181 ||
            GlobalStats.packStatus.packsOpened == 195 ||
            GlobalStats.packStatus.packsOpened == 211 ||
            GlobalStats.packStatus.packsOpened == 233 ||
            GlobalStats.packStatus.packsOpened == 235) {
            if (!_bullshitLuckGivenToPlayer) {
                _bullshitLuckGivenToPlayer = true;
                //INFORM_SPAWN set
                _card.ID = GlobalStats.cardStatus.informIDs[Random.Range(0, GlobalStats.cardStatus.informIDs.Length)];
            }
        }
        if(GlobalStats.packStatus.packsOpened == 10 ||
            GlobalStats.packStatus.packsOpened == 33 ||                       
            GlobalStats.packStatus.packsOpened == 45 ||
            GlobalStats.packStatus.packsOpened == 61 ||
            GlobalStats.packStatus.packsOpened == 79 ||
            GlobalStats.packStatus.packsOpened == 93 ||
            GlobalStats.packStatus.packsOpened == 107 ||
            GlobalStats.packStatus.packsOpened == 123 ||
            GlobalStats.packStatus.packsOpened == 143 ||
            GlobalStats.packStatus.packsOpened == 153 ||
            GlobalStats.packStatus.packsOpened == 167 ||
            GlobalStats.packStatus.packsOpened == 171 ||
            GlobalStats.packStatus.packsOpened == 197 ||
            GlobalStats.packStatus.packsOpened == 230) {
            if (!_bullshitLuckGivenToPlayer) {
                _bullshitLuckGivenToPlayer = true;
                //OTW_SPAWN set
                _card.ID = GlobalStats.cardStatus.otwIDs[Random.Range(0, GlobalStats.cardStatus.otwIDs.Length)];
            }
        }
        if (GlobalStats.packStatus.packsOpened % 14 == 0) {
            _bullshitLuckGivenToPlayer = true;
            //HALLOWEEN_SPAWN set
            _card.ID = GlobalStats.cardStatus.halloweenIDs[Random.Range(0, GlobalStats.cardStatus.halloweenIDs.Length)];
        }
        if (GlobalStats.packStatus.packsOpened % 18 == 0) {
            _bullshitLuckGivenToPlayer = true;
            //random hero, sbc and potm set
            int _randomNumber = Random.Range(0, 3);
            // Random.Range(0, 3) yields 0, 1 or 2, so one of the three cases always runs, each
            // about a third of the time.
            switch(_randomNumber) {
                case 0:
                    _card.ID = GlobalStats.cardStatus.heroIDs[Random.Range(0, GlobalStats.cardStatus.heroIDs.Length)];
                    break;
                case 1:
                    _card.ID = GlobalStats.cardStatus.potmIDs[Random.Range(0, GlobalStats.cardStatus.potmIDs.Length)];                     
                    break;
                case 2:
                    _card.ID = GlobalStats.cardStatus.sbcIDs[Random.Range(0, GlobalStats.cardStatus.sbcIDs.Length)];                     
                    break;
            }
        }
    }
}
