/*
 * Drives the room scene through scripted key presses and waits, then checks scene objects, UI
 * values and the pet's stats to pin down the tutorial, icon row, status panel, food shop, prize
 * exchange, sleep, quit menu and clock. Each test first calls Load or Room, and the stat manager
 * returned by Room lets a test set money, hunger, energy or XP before pressing keys. Small helpers
 * read text and sprite brightness so assertions compare plain strings and numbers.
 */
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class RoomTests
{
    static string Text(string path) => Get<TMP_Text>(path).text;

    /// <summary>
    /// Takes only the HSV value channel of an item's sprite colour, so a dimmed item reads 0.25 and
    /// a lit one 1 whatever its hue.
    /// </summary>
    static float Brightness(string item)
    {
        Color.RGBToHSV(Get<SpriteRenderer>(item).color, out _, out _, out float value);
        return value;
    }

    [Fact]
    public void TutorialTypesItsTextSpaceSkipsToTheEndAndXHandsInputToTheIconRow()
    {
        Load("SampleScene");
        Play("wait 0.5");
        // Half a second in, the typewriter has printed only part of the text, between 2 and 12
        // characters.
        Assert.InRange(Text("Text").Length, 2, 12);
        // Z while text is still typing must neither hand input to the icon row nor open the status
        // menu.
        Play("press Z");
        Assert.False(Get<IconRowController>("IconRow").enabled);
        Assert.Null(GameObject.Find("StatusMenu"));

        // Space jumps the printer to its full formatted text and swaps the Skip prompt for
        // Continue.
        Play("press Space", "wait 0.1");
        Assert.Equal(Get<TextPrinter>("Window").fullTextWithFormatting, Text("Text"));
        Assert.NotNull(GameObject.Find("Continue"));
        Assert.Null(GameObject.Find("Skip"));

        // X ends the tutorial, so the following Z reaches the icon row, whose starting selection
        // opens StatusMenu.
        Play("press X", "press Z");
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.NotNull(GameObject.Find("StatusMenu"));
    }

    [Fact]
    public void IconRowSelectsClampedOpensOnePanelAndClosesIt()
    {
        Room();
        // Left at the first icon stays put, so one Right lands on the second icon: the selected
        // icon is opaque and the others sit at alpha 0.25.
        Play("press LeftArrow", "press RightArrow");
        Assert.Equal(new[] { 0.25f, 1f }, new[] { Get<Image>("StatusMenuIcon").color.a, Get<Image>("FoodShopIcon").color.a });
        // With FoodShop open, the second Z must not also open PrizeExchange.
        Play("press Z", "press RightArrow", "press Z");
        Assert.NotNull(GameObject.Find("FoodShop"));
        Assert.False(Get<IconRowController>("IconRow").NoObjectsToggledOn);
        Assert.Null(GameObject.Find("PrizeExchange"));

        Play("press X");
        // After X closes the panel, eight Right presses stop at the last icon, which opens
        // SuperChobuChan.
        for (int i = 0; i < 8; i++) Play("press RightArrow");
        Play("press Z");
        Assert.Null(GameObject.Find("FoodShop"));
        Assert.NotNull(GameObject.Find("SuperChobuChan"));
    }

    [Fact]
    public void IconRowReadsNoInputWhileDisabledOrLocked()
    {
        Room();
        IconRowController iconRow = Get<IconRowController>("IconRow");
        // Disabling the component and, separately, clearing canNavigate must each keep Z from
        // opening any panel.
        iconRow.enabled = false;
        Play("press Z");
        iconRow.enabled = true;
        iconRow.canNavigate = false;
        Play("press Z");
        Assert.True(iconRow.NoObjectsToggledOn);
    }

    [Fact]
    public void StatusPanelShowsTheStatsAndTurnsLowBarsRed()
    {
        ChobuStatManager pet = Room();
        pet.playerXP = 37.8f;
        pet.playerHunger = 2;
        pet.playerEnergy = 8;
        Play("press Z", "wait 0.1");
        Assert.Equal(new[] { "37.8", "63", "1", "50" }, new[] { Text("XP"), Text("XPToNext"), Text("Level"), Text("Money") });
        // Bars fill to the stat out of 10, so hunger 2 gives 0.2 and energy 8 gives 0.8; the
        // untouched happiness bar reads 0.5.
        Assert.Equal(new[] { 0.5f, 0.2f, 0.8f }, new[] { Get<Image>("HappyBar").fillAmount, Get<Image>("HungryBar").fillAmount, Get<Image>("EnergyBar").fillAmount });
        // Hunger 2 counts as low and turns its bar red, while energy 8 stays black.
        Assert.Equal(Color.red, Get<Image>("HungryBar").color);
        Assert.Equal(Color.black, Get<Image>("EnergyBar").color);
    }

    [Fact]
    public void FoodShopBrowsesRoundAndSellsWhatThePetCanAffordAndEat()
    {
        ChobuStatManager pet = Room();
        // Right then Z opens the shop, and Left from the first food wraps round to Cake, so Cake
        // is lit and the others dimmed to 0.25.
        Play("press RightArrow", "press Z", "wait 0.1", "press LeftArrow");
        Assert.Equal(new[] { 0.25f, 0.25f, 1f }, new[] { Brightness("Apple"), Brightness("Bread"), Brightness("Cake") });
        // Two Rights wrap from Cake to Apple to Bread; buying it takes 10 of the 50 money, leaves
        // hunger at 8, gives 2 XP and shows HP+3.
        Play("press RightArrow", "press RightArrow", "press Z");
        Assert.Equal((40f, 8, 2f), (pet.playerMoney, pet.playerHunger, pet.playerXP));
        Assert.Equal("HP+3", Text("HP"));

        // With 9 money, below the price of 10, or with hunger already at 10, the purchase is
        // refused with the error sound and no stat changes.
        pet.playerMoney = 9f;
        Assert.Contains("sound: error", Output("press Z"));
        pet.playerMoney = 50f;
        pet.playerHunger = 10;
        Assert.Contains("sound: error", Output("press Z"));
        Assert.Equal((50f, 10, 2f), (pet.playerMoney, pet.playerHunger, pet.playerXP));
    }

    [Fact]
    public void PrizeExchangeSellsEachPrizeOnceAndLevelsThePetUp()
    {
        ChobuStatManager pet = Room();
        // Buying the first prize, Plant, leaves money at 20 and XP at 75, removes it from the list
        // and places RoomPlant.
        Play("press RightArrow", "press RightArrow", "press Z", "wait 0.1", "press Z");
        Assert.Equal((20f, 75f), (pet.playerMoney, pet.playerXP));
        Assert.Null(GameObject.Find("Plant"));
        Assert.NotNull(GameObject.Find("RoomPlant"));

        Play("press RightArrow");
        // The next prize costs more than the 20 left, so Z only plays the error sound.
        Assert.Contains("sound: error", Output("press Z"));
        Assert.Equal(20f, pet.playerMoney);
        // The prize to the left costs all 20 money and its XP lifts the pet to level 2 with 50 XP
        // left over.
        Play("press LeftArrow", "press Z");
        Assert.Equal((0f, 2, 50f), (pet.playerMoney, pet.playerLevel, pet.playerXP));
        Assert.Null(GameObject.Find("RoomLamp"));

        pet.playerMoney = 40f;
        // With 40 money the purchase places RoomLamp; a second Z on the same prize shows SoldOut
        // instead of selling again.
        Play("press LeftArrow", "press Z", "press Z");
        Assert.NotNull(GameObject.Find("RoomLamp"));
        Assert.NotNull(GameObject.Find("SoldOut"));
    }

    [Fact]
    public void SleepGainsEnergyLocksTheIconRowAndEndsAtFullEnergyOrOnNo()
    {
        ChobuStatManager pet = Room();
        // Three Rights from the clamped first icon reach Sleep and Left then Z picks yes; after
        // 2.1 s energy reads 6, and X does not end the sleep.
        Play("press LeftArrow", "press RightArrow", "press RightArrow", "press RightArrow", "press Z", "press LeftArrow", "press Z", "wait 2.1", "press X");
        Assert.Equal(6, pet.playerEnergy);
        Assert.Equal("sleep", Get<SpriteRenderer>("Chobu").sprite.name);
        Assert.NotNull(GameObject.Find("SleepZ"));
        Assert.NotNull(GameObject.Find("Lights"));
        Assert.NotNull(GameObject.Find("SleepMenu"));

        // Right then Z answers no, waking Chobu and removing SleepZ and Lights.
        Play("press RightArrow", "press Z", "wait 0.1");
        Assert.Equal("idle", Get<SpriteRenderer>("Chobu").sprite.name);
        Assert.Null(GameObject.Find("SleepZ"));
        Assert.Null(GameObject.Find("Lights"));

        pet.playerEnergy = 9;
        // From 9, the next gain reaches 10 and sleep ends on its own.
        Play("press LeftArrow", "press Z", "wait 2.1");
        Assert.Equal(10, pet.playerEnergy);
        Assert.False(Get<SleepManager>("SleepControl").isSleep);
    }

    [Fact]
    public void QuitMenuOpensOnlyWithNoPanelOpenAndYesReturnsToTheTitle()
    {
        Room();
        // Escape is ignored while the status panel is open; once X closes it, Escape opens
        // QuitMenu and disables the icon row.
        Play("press Z", "press Escape");
        Assert.Null(GameObject.Find("QuitMenu"));
        Play("press X", "press Escape");
        Assert.NotNull(GameObject.Find("QuitMenu"));
        Assert.False(Get<IconRowController>("IconRow").enabled);

        Play("press RightArrow", "press Z");
        Assert.Null(GameObject.Find("QuitMenu"));
        Assert.True(Get<IconRowController>("IconRow").enabled);

        // Yes returns to TitleScreen within 2.6 s.
        Play("press Escape", "press LeftArrow", "press Z", "wait 2.6");
        Assert.Equal("TitleScreen", Engine.SceneName);
    }

    [Fact]
    public void ClockShowsTheLocalTimeInEnglish()
    {
        Room();
        // Expects a 12-hour time, four spaces, an English weekday abbreviation and the day of the
        // month.
        Assert.Matches(new Regex(@"^\d{1,2}:\d\d[AP]M    (Mon|Tue|Wed|Thu|Fri|Sat|Sun) \d{1,2}$"), Text("Clock"));
    }
}
