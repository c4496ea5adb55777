/*
 * Holds the game's interface wording in five languages and pushes one language onto a fixed set of
 * on-screen Text labels. GetText maps a text key and a language to a hard-coded string through
 * nested if chains, and records the language it was asked for. UpdateTranslation calls GetText
 * once per label and writes the results, adding padding or untranslated prefixes. Other components
 * reach the live instance through the static refrence field, which Awake fills, so they cannot use
 * it before this component has woken. All eighteen Text fields must be assigned in the inspector
 * before UpdateTranslation runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageLocalization : MonoBehaviour {
    /// <summary>
    /// Languages GetText knows; each value has its own branch there, so a new value would get the
    /// fallback string for every key until a branch is written for it.
    /// </summary>
    public enum E_LANGUAGE {
        ENG,
        GER,
        ITA,
        SWE,
        SPA,
    };

    /// <summary>
    /// Keys for GetText. Each of the fourteen values has a string in all five language branches; a
    /// new key needs a line in every branch or it shows the fallback string in the ones that lack
    /// it.
    /// </summary>
    public enum E_TEXT {
        OPEN_PACKS,
        OPEN_PACKS_AND_GET_CARDS,
        CARDS,
        VIEW_ALL_COLLECTED_CARDS,
        SHOT_AND_STATS,
        USE_COINS_AD_GET_BETTER_CARDS,
        UNTIL_NEXT_REWARD,
        BONUS,
        BONUS_AVAILABLE_IN,
        STATS,
        CHANCE_PER_CARD,
        PACKS_OPENED,
        UPGRADE,
        CHANCES,
    };

    /// <summary>
    /// Set by Awake to the last instance that woke; static callers such as the language buttons go
    /// through it, and it is null until then.
    /// </summary>
    public static LanguageLocalization refrence;
    /// <summary>
    /// Hidden from the inspector; GetText overwrites it on every call, so after UpdateTranslation
    /// it holds the language just applied.
    /// </summary>
    [HideInInspector]
    public E_LANGUAGE selectedLanguage;
    /// <summary>
    /// Labels written by UpdateTranslation; an unassigned field makes its assignment throw, and the
    /// labels written after it keep their old text.
    /// </summary>
    public Text OPEN_PACKS;
    public Text OPEN_PACKS_AND_GET_CARDS;
    public Text CARDS;
    public Text VIEW_ALL_COLLECTED_CARDS;
    public Text SHOT_AND_STATS;
    public Text USE_COINS_AD_GET_BETTER_CARDS;
    public Text UNTIL_NEXT_REWARD;
    public Text BONUS;
    public Text BONUS_AVAILABLE_IN;
    public Text STATS;
    public Text PACKS_OPENED;
    /// <summary>
    /// Both upgrade labels show the same word, since UPGRADE_1 is copied from UPGRADE_2.
    /// </summary>
    public Text UPGRADE_1;
    public Text UPGRADE_2;
    /// <summary>
    /// These five labels share two keys, CHANCES and CHANCE_PER_CARD, and differ only by the
    /// untranslated prefix UpdateTranslation puts in front.
    /// </summary>
    public Text INFORM_CHANCES;
    public Text ICON_CHANCES;
    public Text INFORM_CHANCES_PER_CARD;
    public Text OTW_CHANCES_PER_CARD;
    public Text ICON_CHANCES_PER_CARD;

    /// <summary>
    /// For objects in the loaded scene Awake runs before any Start, so components that use refrence
    /// from Start find it set.
    /// </summary>
    void Awake() {
        refrence = this;    
    }

    /// <summary>
    /// Picks the language branch first, then the key within it, returning at the first match.
    /// Example: (CARDS, ITA) skips the English and German chains and returns "CARTE". Only a value
    /// outside the declared enums, such as an int cast to either type, falls through every branch
    /// to the fallback at the end. Setting selectedLanguage happens on every call, even when the
    /// fallback is returned.
    /// </summary>
    public string GetText(E_TEXT _text, E_LANGUAGE _lan) {
        selectedLanguage = _lan;
        if (_lan == E_LANGUAGE.ENG) {
            if(_text == E_TEXT.OPEN_PACKS) {
                return "OPEN PACKS";
            } else if(_text == E_TEXT.OPEN_PACKS_AND_GET_CARDS) {
                return "OPEN PACKS AND GET CARDS";
            } else if(_text == E_TEXT.CARDS) {
                return "CARDS";
            } else if (_text == E_TEXT.VIEW_ALL_COLLECTED_CARDS) {
                return "VIEW ALL COLLECTED CARDS";
            } else if (_text == E_TEXT.SHOT_AND_STATS) {
                return "SHOP & STATS";
            } else if (_text == E_TEXT.USE_COINS_AD_GET_BETTER_CARDS) {
                return "USE COINS AND GET BETTER CARDS";
            } else if (_text == E_TEXT.UNTIL_NEXT_REWARD) {
                return "UNTIL NEXT REWARD";
            } else if (_text == E_TEXT.BONUS) {
                return "BONUS";
            } else if (_text == E_TEXT.BONUS_AVAILABLE_IN) {
                return "BONUS AVAILABLE IN";
            } else if (_text == E_TEXT.STATS) {
                return "STATS";
            } else if (_text == E_TEXT.CHANCE_PER_CARD) {
                return "CHANCE PER CARD";
            }
            else if (_text == E_TEXT.PACKS_OPENED) {
                return "PACKS OPENED";
            }
            else if (_text == E_TEXT.UPGRADE) {
                return "UPGRADE";
            }
            else if (_text == E_TEXT.CHANCES) {
                return "CHANCES";
            }
        } else if(_lan == E_LANGUAGE.GER) {
            if (_text == E_TEXT.OPEN_PACKS) {
                return "PACKUNG ÖFFNEN";
            } else if (_text == E_TEXT.OPEN_PACKS_AND_GET_CARDS) {
                return "PACKUNG ÖFFNEN UND KARTEN ERHALTEN";
            } else if (_text == E_TEXT.CARDS) {
                return "KARTEN";
            } else if (_text == E_TEXT.VIEW_ALL_COLLECTED_CARDS) {
                return "ALL GESAMMELTEN KARTEN ANSEHEN";
            } else if (_text == E_TEXT.SHOT_AND_STATS) {
                return "GESCHÄFT";
            } else if (_text == E_TEXT.USE_COINS_AD_GET_BETTER_CARDS) {
                return "BESSERE KARTEN BEKOMMEN";
            } else if (_text == E_TEXT.UNTIL_NEXT_REWARD) {
                return "BIS ZUR NÄCHSTEN BELOHNUNG";
            } else if (_text == E_TEXT.BONUS) {
                return "BONUS";
            } else if (_text == E_TEXT.BONUS_AVAILABLE_IN) {
                return "BONUS VERFÜGBAR NACH";
            } else if (_text == E_TEXT.STATS) {
                return "STATISTIKEN";
            } else if (_text == E_TEXT.CHANCE_PER_CARD) {
                return "CHANCE PRO KARTE";
            }
            else if (_text == E_TEXT.PACKS_OPENED) {
                return "GEÖFFNETE PACKUNGEN";
            }
            else if (_text == E_TEXT.UPGRADE) {
                return "UPGRADE";
            }
            else if (_text == E_TEXT.CHANCES) {
                return "CHANCEN";
            }
        } else if (_lan == E_LANGUAGE.ITA) {
            if (_text == E_TEXT.OPEN_PACKS) {
                return "APRI I PACCHI";
            } else if (_text == E_TEXT.OPEN_PACKS_AND_GET_CARDS) {
                return "APRI I PACCHI E PRENDI LE CARTE";
            } else if (_text == E_TEXT.CARDS) {
                return "CARTE";
            } else if (_text == E_TEXT.VIEW_ALL_COLLECTED_CARDS) {
                return "VEDI TUTTE LE CARTE RACCOLTE";
            } else if (_text == E_TEXT.SHOT_AND_STATS) {
                return "ACQUISTI STATISTICHE";
            } else if (_text == E_TEXT.USE_COINS_AD_GET_BETTER_CARDS) {
                return "AVERE CARTE MIGLIORI";
            } else if (_text == E_TEXT.UNTIL_NEXT_REWARD) {
                return "PROSSIMA RICOMPENSA TRA";
            } else if (_text == E_TEXT.BONUS) {
                return "BONUS";
            } else if (_text == E_TEXT.BONUS_AVAILABLE_IN) {
                return "BONUS DISPONIBILE TRA";
            } else if (_text == E_TEXT.STATS) {
                return "STATISTICHE";
            } else if (_text == E_TEXT.CHANCE_PER_CARD) {
                return "PROBABILITA";
            }
            else if (_text == E_TEXT.PACKS_OPENED) {
                return "PACCHI APERTI";
            }
            else if (_text == E_TEXT.UPGRADE) {
                return "MIGLIORAMENTO";
            }
            else if (_text == E_TEXT.CHANCES) {
                return "OPPORTUNITA";
            }
        }
        else if (_lan == E_LANGUAGE.SWE) {
            if (_text == E_TEXT.OPEN_PACKS) {
                return "ÖPPNA STAPLAR";
            } else if (_text == E_TEXT.OPEN_PACKS_AND_GET_CARDS) {
                return "ÖPPNA STAPLAR OCH FA KORT";
            } else if (_text == E_TEXT.CARDS) {
                return "KORT";
            } else if (_text == E_TEXT.VIEW_ALL_COLLECTED_CARDS) {
                return "SE ALLA SAMLADE KORT";
            } else if (_text == E_TEXT.SHOT_AND_STATS) {
                return "BUTIK";
            } else if (_text == E_TEXT.USE_COINS_AD_GET_BETTER_CARDS) {
                return "ANVÄND MYNT OCH FA BÄTTRE KORT";
            } else if (_text == E_TEXT.UNTIL_NEXT_REWARD) {
                return "TILL NÄSTA BELÖNING";
            } else if (_text == E_TEXT.BONUS) {
                return "BONUS";
            } else if (_text == E_TEXT.BONUS_AVAILABLE_IN) {
                return "BONUS TILLGÄNGLIG I";
            } else if (_text == E_TEXT.STATS) {
                return "SAMMANSTÄLLNING";
            } else if (_text == E_TEXT.CHANCE_PER_CARD) {
                return "CHANS PER KORT";
            }
            else if (_text == E_TEXT.PACKS_OPENED) {
                return "ÖPPNADE STAPLAR";
            }
            else if (_text == E_TEXT.UPGRADE) {
                return "UPPGRADERA";
            }
            else if (_text == E_TEXT.CHANCES) {
                return "CHANSER";
            }
        }
        else if (_lan == E_LANGUAGE.SPA) {
            if (_text == E_TEXT.OPEN_PACKS) {
                return "ABRIR BARAJAS";
            } else if (_text == E_TEXT.OPEN_PACKS_AND_GET_CARDS) {
                return "ABRIR BARAJAS Y CONSEGUIR CARTAS";
            } else if (_text == E_TEXT.CARDS) {
                return "CARTAS";
            } else if (_text == E_TEXT.VIEW_ALL_COLLECTED_CARDS) {
                return "VER TODAS LAS CARTAS RECOPILADAS";
            } else if (_text == E_TEXT.SHOT_AND_STATS) {
                return "TIENDA ESTADÍSTICAS";
            } else if (_text == E_TEXT.USE_COINS_AD_GET_BETTER_CARDS) {
                return "CONSEGUIR MEJORES CARTAS";
            } else if (_text == E_TEXT.UNTIL_NEXT_REWARD) {
                return "HASTA EL SIGUIENTE PREMIO ";
            } else if (_text == E_TEXT.BONUS) {
                return "EXTRA";
            } else if (_text == E_TEXT.BONUS_AVAILABLE_IN) {
                return "EXTRA DISPONIBLE EN";
            } else if (_text == E_TEXT.STATS) {
                return "ESTADÍSTICAS";
            } else if (_text == E_TEXT.CHANCE_PER_CARD) {
                return "PROBABILIDAD";
            }
            else if (_text == E_TEXT.PACKS_OPENED) {
                return "BARAJAS ABIERTAS";
            }
            else if (_text == E_TEXT.UPGRADE) {
                return "MEJORAR";
            }
            else if (_text == E_TEXT.CHANCES) {
                return "PROBABILIDADES";
            }
        }


        // Reached when no branch matched; the string is then shown as-is on the label, which makes
        // a missing translation visible on screen.
        return "NO_VALUE_SELECTED";
    }

    /// <summary>
    /// Writes every label for the given language. The leading spaces on the first six labels are
    /// part of the shown text and live here, not in GetText, so editing a translation leaves the
    /// padding unchanged.
    /// </summary>
    public void UpdateTranslation( E_LANGUAGE _lan) {
        OPEN_PACKS.text = "  " + GetText(E_TEXT.OPEN_PACKS, _lan);
        OPEN_PACKS_AND_GET_CARDS.text = "      " + GetText(E_TEXT.OPEN_PACKS_AND_GET_CARDS, _lan);
        CARDS.text = "  " + GetText(E_TEXT.CARDS, _lan);
        VIEW_ALL_COLLECTED_CARDS.text = "    " + GetText(E_TEXT.VIEW_ALL_COLLECTED_CARDS, _lan);
        SHOT_AND_STATS.text = "  " + GetText(E_TEXT.SHOT_AND_STATS, _lan);
        USE_COINS_AD_GET_BETTER_CARDS.text = "    " + GetText(E_TEXT.USE_COINS_AD_GET_BETTER_CARDS, _lan);
        UNTIL_NEXT_REWARD.text = GetText(E_TEXT.UNTIL_NEXT_REWARD, _lan);
        BONUS.text = GetText(E_TEXT.BONUS, _lan);
        BONUS_AVAILABLE_IN.text = GetText(E_TEXT.BONUS, _lan) + " :";
        STATS.text = GetText(E_TEXT.STATS, _lan);
        PACKS_OPENED.text = GetText(E_TEXT.PACKS_OPENED, _lan);
        // UPGRADE_2 must be written first because UPGRADE_1 reads its text; in the other order
        // UPGRADE_1 would keep the previous language.
        UPGRADE_2.text = GetText(E_TEXT.UPGRADE, _lan);
        UPGRADE_1.text = UPGRADE_2.text;
        // The INFORM, ICON and OTW prefixes stay the same in every language and only the part
        // after them is translated; with SPA this label reads "ICON PROBABILIDADES", and the
        // per-card labels also end with " :".
        INFORM_CHANCES.text = "INFORM " + GetText(E_TEXT.CHANCES, _lan);
        ICON_CHANCES.text = "ICON " + GetText(E_TEXT.CHANCES, _lan);
        INFORM_CHANCES_PER_CARD.text = "INFORM " + GetText(E_TEXT.CHANCE_PER_CARD, _lan) + " :";
        OTW_CHANCES_PER_CARD.text = "OTW " + GetText(E_TEXT.CHANCE_PER_CARD, _lan) + " :";
        ICON_CHANCES_PER_CARD.text = "ICON " + GetText(E_TEXT.CHANCE_PER_CARD, _lan) + " :";
    }

}
