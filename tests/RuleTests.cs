/*
 * Tests of the pack rules, run on top of GameTest. Each test first writes to shared singletons
 * (GlobalStats.refrence chances and GlobalStats.packStatus), then builds a pack with
 * GenerateCardLoadersIDs or by clicking through the UI. That order matters because generation
 * reads those values. The tests then check card rarities, loader concurrency, the failure log,
 * rewards and the localization fallback.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// Maps each pack card to its rarity through its ID and keeps pack order, so index 0 is the
    /// first slot.
    /// </summary>
    private static Card.E_CARD_RARITY[] PackTypes()
    {
        return Pack.refrence.cards.Select(card => Card.WhatIsCardType(card.ID)).ToArray();
    }

    [Fact]
    public void ScheduleForcesOneCardOnAMilestoneAndAModuloPack()
    {
        // With every random chance at 0, the schedule alone decides the rarities. At 30 packs
        // opened, the test expects one ICON and then five NORMAL.
        GlobalStats.refrence.iconCardChances.chanceInPercent = 0;
        GlobalStats.refrence.informCardChances.chanceInPercent = 0;
        GlobalStats.refrence.otwCardChances.chanceInPercent = 0;
        GlobalStats.packStatus.packsOpened = 30;
        LoadCardInfoManager.refrence.GenerateCardLoadersIDs();
        Assert.Equal(new[] { Card.E_CARD_RARITY.ICON }.Concat(Enumerable.Repeat(Card.E_CARD_RARITY.NORMAL, 5)), PackTypes());
        // The best card shown must be slot 0.
        Assert.Equal(Pack.refrence.cards[0].ID, PackOpeningScreen.refrence.ref_bestCard.GetComponent<Card>().ID);

        // At 44 packs opened, the first slot must be TOTY and the other five NORMAL.
        GlobalStats.packStatus.packsOpened = 44;
        LoadCardInfoManager.refrence.GenerateCardLoadersIDs();
        Assert.Equal(Card.E_CARD_RARITY.TOTY, PackTypes()[0]);
        Assert.Equal(5, PackTypes().Count(type => type == Card.E_CARD_RARITY.NORMAL));
    }

    [Fact]
    public void ACertainRareRollFillsThePackIconFirst()
    {
        // With both chances certain, all six slots must be ICON and all six IDs distinct.
        GlobalStats.refrence.iconCardChances.chanceInPercent = 100;
        GlobalStats.refrence.informCardChances.chanceInPercent = 100;
        GlobalStats.packStatus.packsOpened = 1;
        LoadCardInfoManager.refrence.GenerateCardLoadersIDs();
        Assert.All(PackTypes(), type => Assert.Equal(Card.E_CARD_RARITY.ICON, type));
        Assert.Equal(6, Pack.refrence.cards.Select(card => card.ID).Distinct().Count());
    }

    [Fact]
    public void AtMostTwoLoadersRunAtOnce()
    {
        Click("btn_packOpening");
        Click("Pack");
        int most = 0;
        // Samples 60 frames and keeps the peak count of loaders not in NONE. The peak must be
        // exactly 2.
        for (int frame = 0; frame < 60; frame++)
        {
            most = System.Math.Max(most, LoadCardInfoManager.refrence.cardLoaders.Count(loader => loader.load_state != CardLoader.E_LOAD_STATE.NONE));
            Engine.Frame(GameScene.FrameTime);
        }
        Assert.Equal(2, most);
        Assert.All(Pack.refrence.cards, card => Assert.True(card.isInfoLoaded));
    }

    [Fact]
    public void AFailedFetchReachesTheScreenLog()
    {
        // After one second, card 0 is expected to have no info loaded.
        CardLoader.databaseURL = "http://127.0.0.1:" + CardDatabase.CardServer.FreePort() + "/";
        Click("btn_packOpening");
        Click("Pack");
        GameScene.Wait(1);
        Assert.False(Pack.refrence.cards[0].isInfoLoaded);
        GameScene.root.transform.FindChild("ScreenLog").gameObject.SetActive(true);
        GameScene.Wait(0.1f);
        int bestID = PackOpeningScreen.refrence.ref_bestCard.GetComponent<Card>().ID;
        // The log row must start with the URL, "cards/", the best card's ID and a space.
        Assert.StartsWith(CardLoader.databaseURL + "cards/" + bestID + " ", TextOf("LogRow(Clone)"));
    }

    [Fact]
    public void EveryTenthPackGrantsASpecialPack()
    {
        // Nine rewards grant nothing. The tenth brings packsOpened to 10 and grants one special
        // pack.
        for (int i = 0; i < 9; i++)
            GlobalStats.packStatus.TryReward();
        Assert.Equal(0, GlobalStats.packStatus.specialPackOwned);
        GlobalStats.packStatus.TryReward();
        Assert.Equal(10, GlobalStats.packStatus.packsOpened);
        Assert.Equal(1, GlobalStats.packStatus.specialPackOwned);
    }

    [Fact]
    public void AKeyWithoutTextFallsBack()
    {
        // Key 99 is cast to E_TEXT and must return the fallback text.
        Assert.Equal("NO_VALUE_SELECTED", LanguageLocalization.refrence.GetText((LanguageLocalization.E_TEXT)99, LanguageLocalization.E_LANGUAGE.ENG));
    }
}
