/*
 * Builds the whole game scene in code under one inactive root, fills each component's inspector
 * fields with named children and blank sprites, then activates it so that Awake and OnEnable run
 * with everything set, and runs a first frame. Click, Wait and Show drive the scene afterwards:
 * Click invokes a button's listeners and runs a frame, Wait runs whole frames of FrameTime, and
 * Show prints each active Text and Button by its path below root. Every frame goes through Engine,
 * which owns the objects; root is kept so that Show can stop its paths there.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The game's scene, built in code as the engine would load it, and the clicks, frames and screen
/// print that the example and the tests drive it with. Sprites are blank placeholders, named.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Seconds per frame, 30 frames a second; Build, Click and Wait all advance time in steps of
    /// it.
    /// </summary>
    public const float FrameTime = 1 / 30f;
    /// <summary>
    /// Set by Build; Show writes paths relative to it, so no path starts with Scene.
    /// </summary>
    public static GameObject root;

    public static void Build()
    {
        // Drops every object, Invoke and coroutine of an earlier scene, so Build can be called
        // again, for example once per test.
        Engine.Clear();
        // Built inactive, so that every Awake runs with its fields set, as at a scene load.
        root = new GameObject("Scene");
        root.SetActive(false);

        // Only the chances are set here; GlobalStats.Awake reads the saved coins, pack status and
        // owned cards at activation below.
        GlobalStats stats = Add<GlobalStats>("GlobalStats", root);
        stats.iconCardChances = new CardChances { chanceInPercent = 0.5f };
        stats.informCardChances = new CardChances { chanceInPercent = 2 };
        stats.otwCardChances = new CardChances { chanceInPercent = 3 };
        // Fill runs before activation, so TopMessageGUI.Awake can already hide its txt_message
        // child.
        Fill(Add<TopMessageGUI>("TopMessageGUI", root));
        ScreenManager screens = Add<ScreenManager>("ScreenManager", root);
        Fill(Add<LoadCardInfoManager>("LoadCardInfoManager", root));
        SoundManager sound = Add<SoundManager>("SoundManager", root);
        // The clip is named so that AudioSource.Play can log the pack sound by name when
        // SoundManager.Play runs.
        sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.clip_pack = new AudioClip { name = "pack" };
        Add<AdManager>("AdManager", root);
        // A prefab is never active in the hierarchy, so components added to it get no Awake;
        // copies made from it are woken when Instantiate activates them.
        GameObject coin = Engine.Prefab("Coin");
        coin.AddComponent<Coin>();
        coin.AddComponent<SpriteRenderer>();
        coin.AddComponent<ReduceOpacity>().reduceSpeed = 1;
        Add<CoinFactory>("CoinFactory", root).pref_coin = coin;
        LanguageLocalization language = Add<LanguageLocalization>("LanguageLocalization", root);
        Fill(language);

        GameObject menu = Add("MainScreen", root);
        MainScreen mainScreen = menu.AddComponent<MainScreen>();
        Fill(mainScreen);
        // Fill gave this button a blank sprite named btn_audio; this swaps in the unmuted sprite,
        // so Show prints sprite sprite_unMuted.
        mainScreen.btn_audio.GetComponent<Image>().sprite = mainScreen.sprite_unMuted;
        // One button per E_LANGUAGE value on the menu, named after the value, with a sprite of the
        // same name.
        foreach (LanguageLocalization.E_LANGUAGE id in System.Enum.GetValues(typeof(LanguageLocalization.E_LANGUAGE)))
            AddButton(id.ToString(), menu).gameObject.AddComponent<LanguageSwitchGUI>().languageID = id;

        GameObject packOpening = Add("PackOpeningScreen", root);
        PackOpeningScreen packScreen = packOpening.AddComponent<PackOpeningScreen>();
        Fill(packScreen);
        // The six cards go under ref_cards, which is hidden before activation, so no Card.OnEnable
        // asks for a record until the cards are shown.
        packScreen.ref_cards = Add("Cards", packOpening);
        List<Card> cards = Enumerable.Range(1, 6).Select(i => MakeCard("Card" + i, packScreen.ref_cards)).ToList();
        packScreen.ref_cards.SetActive(false);
        packScreen.ref_bestCard = MakeCard("BestCard", packOpening).gameObject;
        packScreen.ref_bestCard.SetActive(false);
        // Both packs get the same six Card objects, and only the normal pack's Animator goes into
        // animator_packs.
        Pack pack = MakePack("Pack", packOpening, Pack.E_TYPE.NORMAL, cards);
        packScreen.animator_packs = new List<Animator> { pack.GetComponent<Animator>() };
        // A mask under the special pack, 200 by 300 units, holding three fully transparent images.
        GameObject mask = Add("SpecialPackMask", MakePack("SpecialPack", packOpening, Pack.E_TYPE.SPECIAL, cards).gameObject);
        ((RectTransform)mask.transform).sizeDelta = new Vector2(200, 300);
        foreach (string image in new[] { "TopImage", "BotImage", "White" })
            Add<Image>(image, mask).color = new Color(1, 1, 1, 0);
        PackParticleSpawner particles = Add<PackParticleSpawner>("PackParticleSpawner", packOpening);
        particles.lines = new List<Sprite> { Blank("line1"), Blank("line2") };
        particles.linePrefab = Engine.Prefab("Line");
        particles.linePrefab.AddComponent<SpriteRenderer>();
        particles.linePrefab.AddComponent<ReduceOpacity>().reduceSpeed = 2;
        OpenPackPlayerSwitch playerSwitch = Add<OpenPackPlayerSwitch>("OpenPackPlayerSwitch", packOpening);
        playerSwitch.visibilityChange = 0.5f;
        // Three transparent player images, Player1 to Player3, as children of the switch.
        playerSwitch.playerImages = Enumerable.Range(1, 3).Select(i => Add<Image>("Player" + i, playerSwitch.gameObject)).ToList();
        playerSwitch.playerImages.ForEach(image => image.color = new Color(1, 1, 1, 0));

        GameObject myClub = Add("MyClubScreen", root);
        Fill(myClub.AddComponent<MyClubScreen>());
        Fill(myClub.AddComponent<MyClubOwnedCardsGUI>());
        // Hidden before activation, so the club screen's behaviours get no Awake or OnEnable until
        // the screen is first shown.
        myClub.SetActive(false);
        GameObject shop = Add("ShopAndStatsScreen", root);
        shop.SetActive(false);
        // Indexed by (int)E_SCREEN, so this order must stay MENU, PACK_OPENING, MY_CLUB,
        // SHOP_AND_STATS.
        screens.ref_screens = new[] { menu, packOpening, myClub, shop };
        // The first six labels are the menu's, the others the shop & stats screen's.
        Text[] labels = typeof(LanguageLocalization).GetFields().Select(field => field.GetValue(language)).OfType<Text>().ToArray();
        for (int i = 0; i < labels.Length; i++)
            labels[i].transform.parent = (i < 6 ? menu : shop).transform;

        WatchAdWindow adWindow = Add<WatchAdWindow>("WatchAdWindow", root);
        adWindow.coinReward = 50;
        // Fill must come before activation, because WatchAdWindow.Awake hooks listeners to
        // btn_watch and btn_close and then hides the window.
        Fill(adWindow);
        ScreenLog log = Add<ScreenLog>("ScreenLog", root);
        log.destination = ScreenLog.E_DESTINATION.BOTH;
        log.ref_logList = Add("LogList", log.gameObject);
        log.ref_logRowExample = Engine.Prefab("LogRow");
        log.ref_logRowExample.AddComponent<Text>();
        Add<Rotate>("Rotate", root);
        Add<csRotate>("csRotate", root).ZRotateSpeed = 1;
        GameObject camera = Add("Camera", root);
        camera.AddComponent<Twirl>().shader = new Shader { name = "Twirl" };
        camera.AddComponent<Vortex>().shader = new Shader { name = "Vortex" };

        // Activation walks the tree depth-first in the order objects were added, running Awake and
        // then OnEnable on each behaviour before moving on; subtrees hidden above are skipped.
        root.SetActive(true);
        // The labels' English text, as the scene holds it.
        language.UpdateTranslation(LanguageLocalization.E_LANGUAGE.ENG);
        // The first frame runs every Start, including ScreenManager.Start, which hides all four
        // screens and then shows the menu.
        Engine.Frame(FrameTime);
    }

    /// <summary>Clicks the Button of the active GameObject of that name, then runs a frame.</summary>
    public static string Click(string name)
    {
        // Searches active objects only, depth-first from the roots; if two active objects share a
        // name, the first one that has a Button wins.
        Button button = Engine.ActiveObjects().Where(go => go.name == name).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null)
            return name + ": not found";
        if (!button.interactable)
            return name + ": not interactable";
        button.onClick.Invoke();
        // A frame follows so that Start and Update see what the listeners changed.
        Engine.Frame(FrameTime);
        return "clicked " + name;
    }

    public static void Wait(float seconds)
    {
        // Whole frames, rounded up: 0.05 s is 1.5 frames and so runs 2. The 0.001 keeps a tiny
        // float excess over a whole count, such as 3.0000002, from adding a frame. Zero or less
        // runs no frames.
        for (int i = 0; i < Mathf.CeilToInt(seconds / FrameTime - 0.001f); i++)
            Engine.Frame(FrameTime);
    }

    /// <summary>Every active Text and Button below the scene root.</summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        // Root objects, the scene root among them, are skipped; prefabs and hidden subtrees never
        // appear, because ActiveObjects leaves them out.
        foreach (GameObject go in Engine.ActiveObjects().Where(go => go.transform.parent != null))
        {
            string path = go.name;
            // Climbs parent by parent until root, giving for example MainScreen/btn_audio.
            for (Transform parent = go.transform.parent; parent != root.transform; parent = parent.parent)
                path = parent.gameObject.name + "/" + path;
            // An object with both a Text and a Button gives two lines, and disabled components are
            // left out.
            if (go.GetComponent<Text>() is Text text && text.enabled)
                screen.AppendLine(path + ": " + text.text);
            if (go.GetComponent<Button>() is Button button && button.enabled)
                screen.AppendLine(path + " [button, sprite " + go.GetComponent<Image>()?.sprite?.name + (button.interactable ? "]" : ", not interactable]"));
        }
        return screen.ToString();
    }

    private static GameObject Add(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // Parenting puts the object in the tree that Engine walks; it is active only while every
        // ancestor is.
        go.transform.parent = parent.transform;
        return go;
    }

    private static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        // Under the still inactive root this runs no Awake, because AddComponent wakes a
        // MonoBehaviour only on an active object.
        return Add(name, parent).AddComponent<T>();
    }

    private static Button AddButton(string name, GameObject parent)
    {
        GameObject go = Add(name, parent);
        // The sprite takes the button's name, which Show prints as the sprite name.
        go.AddComponent<Image>().sprite = Blank(name);
        return go.AddComponent<Button>();
    }

    private static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    // Fills the inspector fields: each Text, Image and Button as a child named after its field,
    // each Sprite as a blank one.
    private static void Fill(Component component)
    {
        // DeclaredOnly means fields inherited from a base class stay unset. Fields of any other
        // type, such as GameObject or List, are left for Build to set.
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // Fields marked HideInInspector get nothing.
            if (field.IsDefined(typeof(HideInInspector)))
                continue;
            if (field.FieldType == typeof(Text))
                field.SetValue(component, Add<Text>(field.Name, component.gameObject));
            else if (field.FieldType == typeof(Image))
                field.SetValue(component, Add<Image>(field.Name, component.gameObject));
            else if (field.FieldType == typeof(Button))
                field.SetValue(component, AddButton(field.Name, component.gameObject));
            else if (field.FieldType == typeof(Sprite))
                field.SetValue(component, Blank(field.Name));
        }
    }

    private static Card MakeCard(string name, GameObject parent)
    {
        GameObject go = Add(name, parent);
        // The Animator goes on first so that Card.SetAnimation can find it.
        go.AddComponent<Animator>();
        Card card = go.AddComponent<Card>();
        // Gives the card fifteen Text children and four Image children, each named after its
        // field.
        Fill(card);
        return card;
    }

    private static Pack MakePack(string name, GameObject parent, Pack.E_TYPE type, List<Card> cards)
    {
        Button button = AddButton(name, parent);
        button.gameObject.AddComponent<Animator>();
        Pack pack = button.gameObject.AddComponent<Pack>();
        pack.type = type;
        pack.cards = cards;
        pack.spr_packs = new List<Sprite> { Blank(name) };
        // PackBack is a GameObject field, which Fill does not touch, so it is made here.
        pack.PackBack = Add("PackBack", pack.gameObject);
        Fill(pack);
        return pack;
    }
}
