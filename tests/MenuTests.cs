/*
 * Checks the welcome and menu scenes. It covers which panel each button opens, what the menu
 * writes to saved data, level choice and paging, scores, settings, the shop, and the rate and
 * promo prompts. Menu starts from saved key=value lines and clicks into the menu. Part reads a
 * named sprite child of a button, and Text reads a label. Printed host lines, such as opened urls,
 * banners and leaderboard reports, come back from Run or from the captured output.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    void Menu(params string[] saved)
    {
        Start(saved);
        Run("click BPlay", "wait 0.1");
    }

    static UISprite Part(string button, string part) { return Find(button).transform.FindChild(part).GetComponent<UISprite>(); }
    static string Text(string name) { return Get<UILabel>(name).text; }

    [Fact]
    public void BPlayOpensTheMenuOnTheMapPanelAndBSettingOnTheSettingsPanel()
    {
        // From the welcome screen, BPlay opens the menu on the map panel with its tab sprite
        // active. BBack returns, and BSetting then opens the menu on the settings panel instead.
        Start();
        Run("click BPlay", "wait 0.1");
        Assert.Equal("SniperMenu", Engine.sceneName);
        Assert.NotNull(Find("MapPanel(Clone)"));
        Assert.Equal("mapok", Part("BMap", "Background").spriteName);
        Run("click BBack", "wait 0.1", "click BSetting", "wait 0.1");
        Assert.Equal("SniperMenu", Engine.sceneName);
        Assert.NotNull(Find("SettingPanel(Clone)"));
        Assert.Null(Find("MapPanel(Clone)"));
    }

    [Fact]
    public void MenuStartTopsUpAmmoSetsDefaultsOnlyWhereUnsetEquipsOwnedGunsAndShowsTheBanner()
    {
        // M4A1 ammo of 10 is topped up to 60, while 50 AWP and 4 AW50 rounds are kept. Unset AS50
        // and bombs get 10 and 3. The -1 fallbacks show that MP7A1num and money were written.
        Menu("M4A1num=10", "AWPnum=50", "AW50num=4", "gunType=8");
        Assert.Equal(60, PlayerPrefs.GetInt("M4A1num"));
        Assert.Equal(50, PlayerPrefs.GetInt("AWPnum"));
        Assert.Equal(4, PlayerPrefs.GetInt("AW50num"));
        Assert.Equal(10, PlayerPrefs.GetInt("AS50num"));
        Assert.Equal(3, PlayerPrefs.GetInt("bombnum"));
        Assert.Equal(8, PlayerPrefs.GetInt("MP7A1num", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("money", -1));
        // With gunType=8 saved, AS50 is equipped alongside AWP and M4A1, while AW50 and MP7A1 are
        // not.
        Assert.True(MyDefine.AWPequipped && MyDefine.M4A1equipped && MyDefine.AS50equipped);
        Assert.False(MyDefine.AW50equipped || MyDefine.MP7A1equipped);
        // The banner line must directly follow the scene line.
        Assert.Contains("scene SniperMenu\nbanner shown", output.ToString());
    }

    void BackFromABattle()
    {
        // Leaves to the welcome screen and comes back with isBack set, as a return from battle
        // does.
        Run("click BBack", "wait 0.1");
        MyDefine.isBack = true;
        Run("click BPlay", "wait 0.1");
    }

    [Fact]
    public void BackFromABattleTheRatePanelShowsUntilDontShowAndThePromoFollows()
    {
        Start();
        MyDefine.isBack = true;
        // On return the rate panel shows with no promo. BRate prints a store url, and the promo
        // interstitial follows within 3 seconds.
        Assert.DoesNotContain("promo", Run("click BPlay", "wait 0.1"));
        Assert.Contains("url https://play.google.com/store/apps/details?id=com.dallevex.gunfiredefense", Run("click BRate"));
        Assert.Contains("promo interstitial shown", Run("wait 3"));
        // BLater only hides the panel, so it is back on the next return for BDontShow to be
        // clicked. BDontShow keeps it away on later returns.
        Run("click BLater", "wait 0");
        Assert.Null(Find("BRate"));
        BackFromABattle();
        Run("click BDontShow", "wait 0");
        Assert.Null(Find("BRate"));
        BackFromABattle();
        Assert.Null(Find("BRate"));
    }

    [Fact]
    public void ATabSlidesItsPanelInOverTwentyFramesIgnoringClicksMeanwhile()
    {
        Menu();
        // Checked one step before the slide ends: the shop is 40 from its rest place of 0, and the
        // map panel at -760.
        Run("click BShop", "wait 0.38");
        var shop = Find("ShopPanel(Clone)").transform;
        Assert.Equal(40, shop.localPosition.x);
        Assert.Equal(-760, Find("MapPanel(Clone)").transform.localPosition.x);
        // BSetting, clicked while the slide runs, is ignored: once the map panel is gone, no
        // settings panel appears.
        Run("click BSetting", "wait 0.04");
        Assert.Null(Find("MapPanel(Clone)"));
        Assert.Null(Find("SettingPanel(Clone)"));
        Assert.Equal(0, shop.localPosition.x);
        Assert.Equal("shopok", Part("BShop", "Background").spriteName);
        Assert.Equal("DefenseUI_121", Part("BMap", "Background").spriteName);
        // Each tab switch gives the new tab its ok sprite and reverts the old one. Escape leaves
        // to the welcome scene.
        Run("click BNewGame", "wait 0.5");
        Assert.Equal("moreok", Part("BNewGame", "Background").spriteName);
        Assert.Equal("DefenseUI_123", Part("BShop", "Background").spriteName);
        Run("key Escape");
        Assert.Equal("SniperWelcome", Engine.sceneName);
    }

    [Fact]
    public void PlayOpensTheMapPanelWithNoLevelLoadsTheBattleOnMapOneAndNothingOnMapTwo()
    {
        Start();
        // From the settings panel, BPlay opens the map panel. With map 2 chosen, BPlay stays in
        // the menu. With map 1, it shows Loading and reaches Sea on the next frame.
        Run("click BSetting", "wait 0.1", "click BPlay", "wait 0.5");
        Assert.NotNull(Find("MapPanel(Clone)"));
        Run("click BMap2", "wait 0.1", "click BPlay", "wait 0.1");
        Assert.Equal("SniperMenu", Engine.sceneName);
        Run("click BMap1", "wait 0.1", "click BPlay");
        Assert.NotNull(Find("Loading"));
        Run("wait 0");
        Assert.Equal("Sea", Engine.sceneName);
    }

    [Fact]
    public void LevelsStartOnTheSavedPagePageToTheEndsAndOnlyUnlockedOnesCanBeChosen()
    {
        // With 20 saved, the menu opens on map 1 at the page holding 16, with 20 selected and 21
        // locked.
        Menu("blockIDMap1=20");
        Assert.Equal(1, MyDefine.mapID);
        Assert.NotNull(Find("16"));
        Assert.True(Part("20", "Select").enabled);
        Assert.True(Part("21", "Lock").enabled);
        // A locked level ignores the click, so nowLevel stays 20, while 17 can be chosen and moves
        // the selection.
        Run("click 21");
        Assert.Equal(20, MyDefine.nowLevel);
        Run("click 17");
        Assert.Equal(17, MyDefine.nowLevel);
        Assert.True(Part("17", "Select").enabled);
        Assert.False(Part("20", "Select").enabled);
        // BNext reaches the page with 45 and then refuses. BPrev refuses after two steps back to
        // the page with 1. Each refusal prints a line.
        Run("click BNext", "wait 0.1");
        Assert.NotNull(Find("45"));
        Assert.Contains("BNext can't be clicked", Run("click BNext"));
        Run("click BPrev", "wait 0.1", "click BPrev", "wait 0.1");
        Assert.NotNull(Find("1"));
        Assert.Contains("BPrev can't be clicked", Run("click BPrev"));
        // Choosing map 2 swaps the map sprites and turns off the collider of the chosen map's
        // button. Level 2 shows locked there.
        Run("click BMap2", "wait 0.1");
        Assert.Equal(2, MyDefine.mapID);
        Assert.True(Get<UISprite>("map2").enabled && !Get<UISprite>("map1").enabled);
        Assert.True(Get<BoxCollider>("BMap1").enabled && !Get<BoxCollider>("BMap2").enabled);
        Assert.True(Part("2", "Lock").enabled);
    }

    [Fact]
    public void ScoresShowTheSavedTotalsAndTheRankButtonsReportThemToTheLeaderboards()
    {
        // Maps 1 and 2 keep totals under total1 and total2, and maps 3 and 4 under scoreMapThree
        // and scoreMapFour.
        Menu("total1=1200", "total2=300", "scoreMapThree=7", "scoreMapFour=9");
        Assert.Equal(new[] { "1200", "300", "7", "9" }, new[] { Text("Score1"), Text("Score2"), Text("Score3"), Text("Score4") });
        // In click order, each rank button reports its map's total and prints the best.
        string shown = Run("send BRank1 OnClick", "send BRank2 OnClick");
        Assert.Contains("leaderboard 1 reported 1200\nleaderboard 1 best 1200\nleaderboard 2 reported 300\nleaderboard 2 best 300", shown);
    }

    [Fact]
    public void SettingsShowSavedValuesSaveSlidesSetEveryVolumeAndResetToDefaults()
    {
        // With RValue=0.75 saved, the settings panel opens under Panel with volume 1, L 0.5 and R
        // 0.75.
        Menu("RValue=0.75");
        Run("click BOption", "wait 0");
        Assert.Equal("Panel", Find("SettingPanel(Clone)").transform.parent.name);
        Assert.Equal(new[] { 1f, 0.5f, 0.75f }, new[] { Get<UISlider>("VolumeSlider").sliderValue, Get<UISlider>("LSlider").sliderValue, Get<UISlider>("RSlide").sliderValue });
        // Labels cut to one decimal without rounding: 0.75 shows 0.7, and later 0.25 shows 0.2.
        Assert.Equal(new[] { "1", "0.5", "0.7" }, new[] { Text("VolumeValue"), Text("LValue"), Text("RValue") });
        // Each slide saves at once, and the volume also goes to MyDefine, every listed button
        // sound and the music.
        Run("slide VolumeSlider 0.25", "slide LSlider 0.3");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Volum"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("LValue"));
        Assert.Equal("0.2", Text("VolumeValue"));
        Assert.Equal(0.25f, MyDefine.volumn);
        foreach (var button in new[] { "BBack", "BMap", "BMore", "BPlay", "BRank", "BSetting" }) Assert.Equal(0.25f, Get<UIButtonSound>(button).volume);
        Assert.Equal(0.25f, Get<AudioSource>("Music").volume);
        // BReset saves 1, 0.5 and 0.5 and moves the R slider and its label back.
        Run("click BReset");
        Assert.Equal(new[] { 1f, 0.5f, 0.5f }, new[] { PlayerPrefs.GetFloat("Volum"), PlayerPrefs.GetFloat("LValue"), PlayerPrefs.GetFloat("RValue") });
        Assert.Equal(0.5f, Get<UISlider>("RSlide").sliderValue);
        Assert.Equal("0.5", Text("RValue"));
    }

    void Shop(params string[] saved)
    {
        // The shop page sits in a private static field that Game's reset does not reach, so it is
        // put back to the first page here.
        typeof(shopLeftRight).GetField("id", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        Menu(saved);
        Run("click BShop", "wait 0.5");
    }

    [Fact]
    public void APurchaseTakesThePriceAndGrantsTheItemAGunOnce()
    {
        // The bomb purchase adds two to the default 3.
        Shop("money=25000", "Medicalnum=4");
        Assert.Equal("25000", Text("LabelCoin"));
        Assert.Equal("4", Text("Medicine"));
        Run("click BBuyBomb");
        Assert.Equal(5, PlayerPrefs.GetInt("bombnum"));
        Assert.Equal("5", Text("BombLeft"));
        Assert.Equal("You get two Bomb", Text("Notice"));
        // Two steps right reach the AW50. Buying it costs 25000 - 14500 = 10500 and sets gunType
        // to 4. The buy button is replaced by ammo and equip controls.
        Run("click BRight", "click BRight", "click BBuyAW50");
        Assert.Equal(14500, PlayerPrefs.GetInt("money"));
        Assert.Equal("14500", Text("LabelCoin"));
        Assert.Equal(4, PlayerPrefs.GetInt("gunType"));
        Assert.Null(Find("BBuyAW50"));
        Assert.NotNull(Find("AW50Left"));
        Assert.NotNull(Find("AW50equip"));
        // After a frame for the new buttons, bullets give 15 AW50 rounds, shown with a leading
        // space. The notice hides within 1.1 seconds.
        Run("wait 0", "click BBuyAW50Bullet");
        Assert.Equal(15, PlayerPrefs.GetInt("AW50num"));
        Assert.Equal(" 15", Text("AW50Left"));
        Assert.Equal("You get AW50 Bullet", Text("Notice"));
        Run("wait 1.1");
        Assert.False(Get<UILabel>("Notice").enabled);
    }

    [Fact]
    public void WithoutEnoughMoneyNothingChangesAnOwnedGunShowsItsAmmoAndPagingWrapsBothWays()
    {
        Shop("money=1000", "gunType=8");
        // BLeft from the first page wraps to the M4A1 bullet page. Four steps right reach the
        // AS50, owned under gunType=8, so it offers bullets and equip and no buy button.
        Run("click BLeft");
        Assert.NotNull(Find("BBuyM4A1Bullet"));
        Run("click BRight", "click BRight", "click BRight", "click BRight");
        Assert.Null(Find("BBuyAS50"));
        Assert.NotNull(Find("BBuyAS50Bullet"));
        Assert.NotNull(Find("AS50equip"));
        // Buying the bazooka with 1000 shows the notice and changes neither money nor the buy
        // button. Four more steps wrap back to the bomb page.
        Run("click BRight", "click BBuyBazooka");
        Assert.Equal("NO Enough money!", Text("Notice"));
        Assert.Equal(1000, PlayerPrefs.GetInt("money"));
        Assert.NotNull(Find("BBuyBazooka"));
        Run("click BRight", "click BRight", "click BRight", "click BRight");
        Assert.NotNull(Find("BBuyBomb"));
    }

    [Fact]
    public void AnOwnedGunsEquipButtonShowsAndFlipsItsFlagAndAGunNotOwnedHasNone()
    {
        Shop("gunType=2");
        // gunType=2 owns the MP7A1 on the next page, shown equipped. A click flips its flag, label
        // and gray/green sprites. The AW50 after it, not owned, has no equip button.
        Run("click BRight");
        Assert.Equal("equipped", Find("MP7A1equip").transform.FindChild("Label").GetComponent<UILabel>().text);
        Run("click MP7A1equip");
        Assert.False(MyDefine.MP7A1equipped);
        Assert.Equal("not equipped", Find("MP7A1equip").transform.FindChild("Label").GetComponent<UILabel>().text);
        Assert.True(Part("MP7A1equip", "gray").enabled && !Part("MP7A1equip", "green").enabled);
        Run("click BRight");
        Assert.Null(Find("AW50equip"));
    }

    [Fact]
    public void TheMorePanelLinksOpenTheirStorePages()
    {
        Menu();
        // Both links print their store urls in click order.
        string shown = Run("click BNewGame", "wait 0.5", "click BLinkCS", "click BLinkSniper");
        Assert.Contains("url https://play.google.com/store/apps/details?id=com.dallevex.gunshootwar\nurl https://play.google.com/store/apps/details?id=com.dallevex.snipershootwar", shown);
    }
}
