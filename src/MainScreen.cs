/*
 * Wires the main menu's buttons once in Start: three switch screens through ScreenManager and one
 * toggles sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScreen : MonoBehaviour
{
    public Button btn_packOpening;
    public Button btn_myClub;
    public Button btn_shopAndStats;
    public Button btn_audio;
    public Sprite sprite_muted;
    public Sprite sprite_unMuted;

    void Awake()
    {
        
    }

    void Start()
    {
        SetOnClickEvents();
    }

    void Update()
    {
        
    }

    /**
    *   Sets onClick events for every button.
    */
    private void SetOnClickEvents() {
        btn_packOpening.onClick.AddListener(delegate {
            ScreenManager.SwitchToScreen(ScreenManager.E_SCREEN.PACK_OPENING);
        });
        btn_myClub.onClick.AddListener(delegate {
            ScreenManager.SwitchToScreen(ScreenManager.E_SCREEN.MY_CLUB);
        });
        btn_shopAndStats.onClick.AddListener(delegate {
            ScreenManager.SwitchToScreen(ScreenManager.E_SCREEN.SHOP_AND_STATS);
        });
        // Reads SoundManager.isMusicMuted on every click instead of keeping its own state, calls
        // SetAudioVolume with the opposite of that flag and swaps the button image to the matching
        // sprite.
        btn_audio.onClick.AddListener(delegate {
            if (SoundManager.isMusicMuted) {
                SoundManager.SetAudioVolume(true);
                btn_audio.GetComponent<Image>().sprite = sprite_unMuted;
            }
            else {
                SoundManager.SetAudioVolume(false);
                btn_audio.GetComponent<Image>().sprite = sprite_muted;
            }
        });
    }
}
