/*
 * Drives the game scene from xUnit: each test builds the scene into a fresh temp save folder, with
 * a chosen connection state, and points the card loader at a shared local card server. Tests press
 * named objects with Click, move simulated time forward with GameScene.Wait or Engine.Frame, and
 * then check active objects, static game state and the JSON files written to the save folder.
 * Tests run one at a time because they share process-wide state: the environment variable,
 * Application.connectionTakenAway and statics such as GlobalStats. GameTests starts online, and
 * OfflineTests starts with the connection taken away.
 */
using System;
using System.IO;
using System.Linq;
using CardDatabase;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the scene fresh, with its own save folder and the card database stand-in.
/// </summary>
public abstract class GameTest
{
    /// <summary>
    /// Static, so one server on one free port serves every test in the run.
    /// </summary>
    protected static readonly CardServer server = new CardServer(CardServer.FreePort());
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets its own empty directory
    /// and starts with no saved files.
    /// </summary>
    protected readonly string saves = Directory.CreateTempSubdirectory().FullName;

    protected GameTest() : this(true) { }

    /// <summary>
    /// The save path, the connection flag and the server URL are all set before GameScene.Build, so
    /// the build runs with this test's values.
    /// </summary>
    protected GameTest(bool connected)
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saves);
        Application.connectionTakenAway = !connected;
        CardLoader.databaseURL = server.url;
        GameScene.Build();
    }

    /// <summary>
    /// Returns null when no active object has the name; tests use that to check that a screen is
    /// gone.
    /// </summary>
    protected static GameObject Find(string name) { return Engine.ActiveObjects().FirstOrDefault(go => go.name == name); }
    /// <summary>
    /// Find returns null for a missing object, so this throws NullReferenceException rather than
    /// returning empty text.
    /// </summary>
    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
    /// <summary>
    /// Any reply other than "clicked &lt;name&gt;" fails the test at the click itself, so a wrong
    /// name cannot be skipped silently.
    /// </summary>
    protected static void Click(string name) { Assert.Equal("clicked " + name, GameScene.Click(name)); }
    /// <summary>
    /// Throws if the game has not yet written globalInfo.json to this test's folder.
    /// </summary>
    protected string SavedGlobalInfo() { return File.ReadAllText(Path.Combine(saves, "globalInfo.json")); }

    /// <summary>
    /// A 9.5 s wait covers the whole opening sequence: the reopen button is checked as interactable
    /// only after 1 + 5.8 + 0.5 + 2.1 = 9.4 s.
    /// </summary>
    protected static void OpenPack(string pack = "Pack")
    {
        Click("btn_packOpening");
        Click(pack);
        GameScene.Wait(9.5f);
    }

    protected static string RecordName(int id)
    {
        // Matching on "id," keeps id 7 from matching a "70,..." line; the name is the second comma
        // field, so a name that contains a comma would come back cut short. An unknown id throws
        // from First.
        return File.ReadLines(Path.Combine(AppContext.BaseDirectory, "CardServer", "cards.csv")).First(line => line.StartsWith(id + ",")).Split(',')[1];
    }
}

public class GameTests : GameTest
{
    [Fact]
    public void StartReadsTheSavedProgressAndShowsTheMenu()
    {
        OpenPack();
        Click("btn_toMainScreen");
        int coins = GlobalStats.coins;
        // The IDs are sorted so that the comparison does not depend on the order the cards are
        // stored in.
        int[] cards = Pack.refrence.cards.Select(card => card.ID).OrderBy(id => id).ToArray();

        // Building again inside the same test reuses this instance's save folder, so the new scene
        // must restore what the first one saved.
        GameScene.Build();
        Assert.Equal(1, GlobalStats.packStatus.packsOpened);
        Assert.Equal(coins, GlobalStats.coins);
        Assert.Equal(cards, GlobalStats.refrence.ownedCardIDs.list.Select(card => card.ID).OrderBy(id => id));
        Assert.Contains("MainScreen/OPEN_PACKS:   OPEN PACKS", GameScene.Show());
        Assert.Null(Find("PackOpeningScreen"));
    }

    [Fact]
    public void MenuOpensEachScreenAndHomeReturns()
    {
        Click("btn_packOpening");
        Assert.NotNull(Find("Pack"));
        // Leaving the main screen removes it from the active objects.
        Assert.Null(Find("MainScreen"));
        Click("btn_toMainScreen");
        Click("btn_myClub");
        Assert.NotNull(Find("MyClubScreen"));
        Click("btn_home");
        Assert.NotNull(Find("MainScreen"));
        Click("btn_shopAndStats");
        Assert.Equal("STATS", TextOf("STATS"));
        Assert.Null(Find("MainScreen"));
    }

    [Fact]
    public void AudioButtonMutesAndUnmutesAndAPackPlaysItsSound()
    {
        Image audioImage = Find("btn_audio").GetComponent<Image>();
        Click("btn_audio");
        // Each press toggles the listener volume between 0 and 1 and swaps the button sprite to
        // match.
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("sprite_muted", audioImage.sprite.name);
        Click("btn_audio");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("sprite_unMuted", audioImage.sprite.name);

        AudioSource source = Find("SoundManager").GetComponent<AudioSource>();
        Click("btn_packOpening");
        Click("Pack");
        Assert.True(source.isPlaying);
        Assert.Equal("pack", source.clip.name);
    }

    [Fact]
    public void LanguageButtonRewritesEveryLabel()
    {
        Click("GER");
        Assert.Equal("  PACKUNG ÖFFNEN", TextOf("OPEN_PACKS"));
        // The expected text comes from the localization table, so this check still holds if the
        // German wording changes.
        Assert.Equal("OTW " + LanguageLocalization.refrence.GetText(LanguageLocalization.E_TEXT.CHANCE_PER_CARD, LanguageLocalization.E_LANGUAGE.GER) + " :",
            LanguageLocalization.refrence.OTW_CHANCES_PER_CARD.text);
    }

    [Fact]
    public void OpeningAPackRevealsTheBestCardThenTheSixCards()
    {
        Click("btn_packOpening");
        Click("Pack");
        GameScene.Wait(1);
        Card best = PackOpeningScreen.refrence.ref_bestCard.GetComponent<Card>();
        Assert.Equal(RecordName(best.ID), best.name.text);
        foreach (Card card in Pack.refrence.cards)
            Assert.Equal(RecordName(card.ID), card.name.text);
        // The six cards must all have different IDs.
        Assert.Equal(6, Pack.refrence.cards.Select(card => card.ID).Distinct().Count());
        // Coins are later checked to equal this sum, so a fresh save earns exactly the total
        // rating of the pack.
        int ratings = Pack.refrence.cards.Sum(card => int.Parse(card.rating.text));

        // At 6.8 s the best card is still shown, and by 7.3 s it is hidden.
        GameScene.Wait(5.8f);
        Assert.True(PackOpeningScreen.refrence.ref_bestCard.activeSelf);
        GameScene.Wait(0.5f);
        Assert.False(PackOpeningScreen.refrence.ref_bestCard.activeSelf);
        Assert.False(PackOpeningScreen.refrence.btn_reopen.interactable);
        GameScene.Wait(2.1f);
        Assert.True(PackOpeningScreen.refrence.btn_reopen.interactable);
        Assert.True(PackOpeningScreen.refrence.btn_toMainScreen.interactable);
        Assert.Equal(ratings, GlobalStats.coins);
        string saved = File.ReadAllText(Path.Combine(saves, "cardsInfo.json"));
        foreach (Card card in Pack.refrence.cards)
            Assert.Contains("{\"ID\":" + card.ID + ",\"rating\":" + card.rating.text + "}", saved);

        // The next packs roll while the cards still hold this pack's IDs; the best card is still one of them.
        for (int i = 0; i < 200; i++)
        {
            // Two hundred rolls give the random draw many chances to drop the best card's ID.
            LoadCardInfoManager.refrence.GenerateCardLoadersIDs();
            Assert.Contains(best.ID, Pack.refrence.cards.Select(card => card.ID));
        }
    }

    [Fact]
    public void SpecialPackShowsWhileOwnedCountsDownAndResetsWhenHidden()
    {
        // Owning a special pack replaces the normal Pack on the opening screen.
        GlobalStats.packStatus.specialPackOwned = 1;
        Click("btn_packOpening");
        Assert.Null(Find("Pack"));
        RectTransform mask = (RectTransform)Find("SpecialPackMask").transform;
        Click("SpecialPack");
        Assert.Equal(0, GlobalStats.packStatus.specialPackOwned);
        Assert.Equal(1, Find("TopImage").GetComponent<Image>().color.a);
        GameScene.Wait(9.5f);
        // After the animation the mask height has gone negative; reopening resets it to 300 and
        // the white overlay to alpha 0.
        Assert.True(mask.sizeDelta.y < 0);
        Assert.NotEmpty(Pack.refrence.cards[0].name.text);

        Click("btn_reopen");
        Assert.Null(Find("SpecialPack"));
        Assert.NotNull(Find("Pack"));
        Assert.Equal(300, mask.sizeDelta.y);
        Assert.Equal(0, mask.transform.FindChild("White").GetComponent<Image>().color.a);
    }

    [Fact]
    public void AfterAPackTheButtonsSaveOfferTheAdAndSwitchScreens()
    {
        OpenPack();
        Click("btn_reopen");
        // Reopening saves the pack count and opens WatchAdWindow on top of the screen.
        Assert.Contains("\"packsOpened\":1", SavedGlobalInfo());
        Assert.NotNull(Find("WatchAdWindow"));
        Assert.True(Find("Pack").GetComponent<Button>().interactable);
        Assert.False(PackOpeningScreen.refrence.ref_cards.activeSelf);
        Click("btn_close");
        Assert.Null(Find("WatchAdWindow"));

        Click("Pack");
        GameScene.Wait(9.5f);
        Click("btn_toMainScreen");
        Assert.Contains("\"packsOpened\":2", SavedGlobalInfo());
        Assert.NotNull(Find("MainScreen"));
    }

    [Fact]
    public void MyClubCountsOwnedCardsOfEachType()
    {
        // Four cards are added directly to the owned list; the expected counts 2/6, 1/6 and 0/2
        // depend on each ID's type in the card data.
        GlobalStats.refrence.ownedCardIDs.Add(new CardJSONInfo(7, 88));
        GlobalStats.refrence.ownedCardIDs.Add(new CardJSONInfo(8, 87));
        GlobalStats.refrence.ownedCardIDs.Add(new CardJSONInfo(1, 90));
        GlobalStats.refrence.ownedCardIDs.Add(new CardJSONInfo(40, 75));
        Click("btn_myClub");
        Assert.Equal("2/6", TextOf("informText"));
        Assert.Equal("1/6", TextOf("iconText"));
        Assert.Equal("0/2", TextOf("sbcText"));
    }

    [Fact]
    public void CoinFactorySpawnsCoinsThatAddUpSaveAndFade()
    {
        for (int i = 0; i < 10; i++)
            CoinFactory.SpawnCoins(new Vector2(0, 0), 7);
        Engine.Frame(GameScene.FrameTime);
        Assert.Equal(70, GlobalStats.coins);
        Assert.Contains("\"coins\":70", SavedGlobalInfo());
        GameScene.Wait(1.1f);
        // Spawned coins are removed within 1.1 s.
        Assert.Null(Find("Coin(Clone)"));
    }

    [Fact]
    public void ScreenLogPrintsQueuedMessagesOnceActive()
    {
        // Queued while the log object is inactive; nothing may print until it is activated.
        ScreenLog.ParseForPrint("hello");
        GameObject log = GameScene.root.transform.FindChild("ScreenLog").gameObject;
        StringWriter console = new StringWriter();
        TextWriter original = Console.Out;
        Console.SetOut(console);
        try
        {
            GameScene.Wait(0.1f);
            Assert.Null(log.transform.FindChild("LogList").FindChild("LogRow(Clone)"));
            log.SetActive(true);
            GameScene.Wait(0.1f);
        }
        finally
        {
            // Restoring Console.Out in finally keeps a failed assertion from leaving later tests
            // writing into this StringWriter.
            Console.SetOut(original);
        }
        Assert.Equal("hello", TextOf("LogRow(Clone)"));
        Assert.Equal("hello", console.ToString().Trim());
    }

    [Fact]
    public void EffectsRunInTheFrames()
    {
        Transform rotate = Find("Rotate").transform;
        Transform csRotate = Find("csRotate").transform;
        Click("btn_packOpening");
        GameScene.Wait(2);
        // Two seconds of turning, in either direction, must land between 20° and 84°, which means
        // a rate of about 10 to 40 degrees per second; csRotate must sit at exactly 62°.
        Assert.InRange(Math.Abs(rotate.eulerAngles.z), 10 * 2, 40 * 2.1f);
        Assert.Equal(62, csRotate.eulerAngles.z);
        Assert.InRange(Engine.ActiveObjects().Count(go => go.name == "Line(Clone)"), 10, 16);

        GameScene.Wait(5);
        Assert.Equal(0, Find("Player1").GetComponent<Image>().color.a);
        Assert.InRange(Find("Player2").GetComponent<Image>().color.a, 0.4f, 0.6f);

        Twirl twirl = Find("Camera").GetComponent<Twirl>();
        // RenderDistortion copies the twirl angle into the material and blits the source
        // unchanged, so the screen and the last frame hold the same pixels.
        Assert.Equal(twirl.angle, twirl.material.angle);
        Assert.Equal(Engine.screen.pixels, Engine.lastFrame.pixels);
    }
}

public class OfflineTests : GameTest
{
    /// <summary>
    /// Starts with the connection taken away.
    /// </summary>
    public OfflineTests() : base(false) { }

    [Fact]
    public void OfflineNoPackOpensAndMyClubWarns()
    {
        Click("btn_packOpening");
        Click("Pack");
        Assert.Equal("INTERNET CONNECTION IS REQUIRED TO OPEN PACKS", TextOf("txt_message"));
        Assert.Equal(0, GlobalStats.packStatus.packsOpened);
        Assert.False(PackOpeningScreen.refrence.ref_bestCard.activeSelf);
        // No card loaders are created while offline.
        Assert.Empty(LoadCardInfoManager.refrence.cardLoaders);
        Click("btn_toMainScreen");
        Click("btn_myClub");
        Assert.Equal("INTERNET CONNECTION IS REQUIRED TO SEE CARDS", TextOf("txt_message"));
        GameScene.Wait(3.1f);
        // The warning message is removed within 3.1 s.
        Assert.Null(Find("txt_message"));
    }

    [Fact]
    public void AdsSetUpOnTheFirstConnectedFrameAndPayARewardedVideoOnce()
    {
        Assert.False(admob.Admob.Instance().isInterstitialReady());
        // Ads are set up only once the connection returns; within 20 s a rewarded video is loaded.
        Application.connectionTakenAway = false;
        GameScene.Wait(20);
        Assert.True(admob.Admob.Instance().isRewardedVideoReady());

        GlobalStats.packStatus.packsOpened = 5;
        Click("btn_packOpening");
        Click("Pack");
        Assert.False(admob.Admob.Instance().isInterstitialReady());
        GameScene.Wait(9.5f);
        int coins = GlobalStats.coins;
        Click("btn_toMainScreen");
        // Showing the video raises onRewarded and then onAdClosed at once; after one frame the
        // coins must have grown by exactly one reward, and the save must match.
        Click("btn_watch");
        Engine.Frame(GameScene.FrameTime);
        Assert.Equal(coins + WatchAdWindow.GetCoinReward(), GlobalStats.coins);
        Assert.Contains("\"coins\":" + GlobalStats.coins, SavedGlobalInfo());
        Assert.Equal("TO RECEIVE COINS VIDEO NEEDS TO BE COMPLETED", TextOf("txt_message"));
    }
}
