// The pet's room: Chobu and its stats, the tutorial, the icon row and the panels it opens.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the pet's room. The single ChobuStatManager, sfx source and IconRowController made
    /// here are shared by every panel and mini-game.
    /// </summary>
    static void SampleScene()
    {
        SpriteRenderer chobuSprite = Art("Chobu", null, 0f, 0f, "idle");
        GameObject chobu = chobuSprite.gameObject;
        // One Sprite object serves as both the firefly controller's target and the sleep manager's
        // sleep sprite.
        Sprite sleepSprite = new Sprite { name = "sleep" };
        Animator chobuAnimator = chobu.AddComponent<Animator>();
        ChobuStatManager stats = chobu.AddComponent<ChobuStatManager>();
        stats.playerMoney = 50f;
        // Hunger and energy start at 5 of 10, so the pet is not sad. With the default 60-second
        // decay, both reach 2 after 180 seconds and isSad turns true.
        stats.playerHunger = 5;
        stats.playerEnergy = 5;

        AudioSource sfx = Make("SFX").AddComponent<AudioSource>();
        AudioSource bgm = Make("BGM").AddComponent<AudioSource>();
        // The fade starts as fully transparent black, and QuitManager gets it as fadeOutImage.
        Image fade = Picture("Fade", null, new Color(0f, 0f, 0f, 0f));
        GameObject clock = Make("Clock", null, 6f, 4f);
        clock.AddComponent<TextMeshProUGUI>();
        clock.AddComponent<SystemTimeClock>();

        GameObject fireflies = Make("Fireflies");
        FireflyController fireflyController = fireflies.AddComponent<FireflyController>();
        fireflyController.spriteRendererToCheck = chobuSprite;
        fireflyController.targetSprite = sleepSprite;
        fireflyController.targetGameObject = Art("Lights", fireflies, 0f, 2f, "fireflies").gameObject;
        // The Z sprite starts active at the root and is handed to the sleep manager.
        GameObject sleepZ = Art("SleepZ", null, 1f, 1f, "z").gameObject;

        GameObject iconRow = Make("IconRow", null, 0f, -4f);
        IconRowController iconRowController = iconRow.AddComponent<IconRowController>();

        GameObject tutorial = Make("Tutorial");
        GameObject window = Make("Window", tutorial);
        TextPrinter textPrinter = window.AddComponent<TextPrinter>();
        textPrinter.textMeshPro = Text("Text", window, "", Color.black);
        textPrinter.typingSpeed = 0.05f;
        textPrinter.fullTextWithFormatting = "Hi, I'm Chobu! Left and Right pick an icon, Z opens it, X closes it.";
        textPrinter.continuePrompt = Text("Continue", window, "X: continue", Color.black).gameObject;
        textPrinter.skipPrompt = Text("Skip", window, "Space: skip", Color.black).gameObject;
        textPrinter.tutorialSounds = sfx;
        textPrinter.skipSFX = Clip("skip");
        textPrinter.typingSFX = Clip("typing");
        TutorialManager tutorialManager = tutorial.AddComponent<TutorialManager>();
        tutorialManager.tutorialWindow = window;
        tutorialManager.iconRowController = iconRowController;
        tutorialManager.tutorialSounds = sfx;
        tutorialManager.confirmSFX = Clip("confirm");
        tutorialManager.tutorialParent = tutorial;

        GameObject quitControl = Make("QuitControl");
        // The quit menu is a child of QuitControl, which stays active, so QuitManager keeps
        // getting Update calls while the menu is hidden.
        GameObject quitMenu = Panel("QuitMenu", quitControl);
        QuitManager quitManager = quitControl.AddComponent<QuitManager>();
        quitManager.yesOption = Text("Yes", quitMenu, "Yes", Color.black).transform;
        quitManager.noOption = Text("No", quitMenu, "No", Color.black).transform;
        quitManager.quitMenu = quitMenu;
        quitManager.iconRowController = iconRowController;
        quitManager.bgmSource = bgm;
        quitManager.fadeOutImage = fade;
        quitManager.audioSource = sfx;
        quitManager.moveSound = Clip("menu move");
        quitManager.selectSound = Clip("menu select");
        quitManager.cancelSound = Clip("cancel");

        GameObject sleepMenu = Panel("SleepMenu");
        // SleepManager likewise sits on its own active object instead of on the inactive sleep
        // menu.
        SleepManager sleepManager = Make("SleepControl").AddComponent<SleepManager>();
        sleepManager.yesOption = Text("Yes", sleepMenu, "Yes", Color.black).transform;
        sleepManager.noOption = Text("No", sleepMenu, "No", Color.black).transform;
        sleepManager.chobuStatManager = stats;
        sleepManager.sleepMenu = sleepMenu;
        sleepManager.iconRowController = iconRowController;
        sleepManager.sleepZ = sleepZ;
        sleepManager.spriteRenderer = chobuSprite;
        // This is the idle Sprite that Art created for Chobu, read before anything swaps the
        // renderer's sprite.
        sleepManager.idleSprite = chobuSprite.sprite;
        sleepManager.sleepSprite = sleepSprite;
        sleepManager.spriteAnimator = chobuAnimator;
        sleepManager.sfxSource = sfx;
        sleepManager.confirmClip = Clip("confirm");
        sleepManager.wakeClip = Clip("wake");
        sleepManager.navClip = Clip("menu move");

        GameObject statusMenu = Panel("StatusMenu");
        // StatusMenuManager sits on the panel itself, so, unlike the quit and sleep managers, it
        // only receives Update while its panel is shown.
        StatusMenuManager statusMenuManager = statusMenu.AddComponent<StatusMenuManager>();
        statusMenuManager.chobuStatManager = stats;
        statusMenuManager.happyBar = Picture("HappyBar", statusMenu, Color.black);
        statusMenuManager.hungryBar = Picture("HungryBar", statusMenu, Color.black);
        statusMenuManager.energyBar = Picture("EnergyBar", statusMenu, Color.black);
        statusMenuManager.xpText = Text("XP", statusMenu, "", Color.black);
        statusMenuManager.xpToNext = Text("XPToNext", statusMenu, "", Color.black);
        statusMenuManager.levelText = Text("Level", statusMenu, "", Color.black);
        statusMenuManager.moneyText = Text("Money", statusMenu, "", Color.black);

        GameObject foodShop = Panel("FoodShop");
        GameObject foods = Make("Items", foodShop);
        foods.AddComponent<HorizontalLayoutGroup>();
        // Items builds the dimmed Apple, Bread and Cake sprites under the row; foodItems below
        // uses the same names in the same order.
        Items(foods, "Apple", "Bread", "Cake");
        FoodShopController foodShopController = foods.AddComponent<FoodShopController>();
        foodShopController.chobuStatManager = stats;
        foodShopController.sfxSource = sfx;
        foodShopController.toggleClip = Clip("toggle");
        foodShopController.buyClip = Clip("buy");
        foodShopController.errorClip = Clip("error");
        foodShopController.foodItems = new[]
        {
            new FoodItem { itemName = "Apple", itemPrice = 5f, itemHP = 1 },
            new FoodItem { itemName = "Bread", itemPrice = 10f, itemHP = 3 },
            new FoodItem { itemName = "Cake", itemPrice = 25f, itemHP = 6 },
        };
        foodShopController.itemNameText = Text("Name", foodShop, "", Color.black);
        foodShopController.itemPriceText = Text("Price", foodShop, "", Color.black);
        foodShopController.itemHPText = Text("HP", foodShop, "", Color.black);
        foodShopController.playerMoney = Text("Money", foodShop, "", Color.black);
        foodShopController.hungryBar = Picture("HungryBar", foodShop, Color.black);

        GameObject prizeExchange = Panel("PrizeExchange");
        GameObject prizes = Make("Prizes", prizeExchange);
        prizes.AddComponent<HorizontalLayoutGroup>();
        // prizeObjects follows the order Plant, Lamp, Trophy, and the indexes in prizeItems rely
        // on that order.
        GameObject[] prizeObjects = Items(prizes, "Plant", "Lamp", "Trophy");
        PrizeExchangeController prizeExchangeController = prizes.AddComponent<PrizeExchangeController>();
        prizeExchangeController.chobuStatManager = stats;
        prizeExchangeController.sfxSource = sfx;
        prizeExchangeController.toggleClip = Clip("toggle");
        prizeExchangeController.buyClip = Clip("buy");
        prizeExchangeController.errorClip = Clip("error");
        prizeExchangeController.prizeItems = new[]
        {
            new PrizeItem { itemName = "Plant", itemPrice = 30f, itemObject = prizeObjects[0], itemObjectToEnable = Panel("RoomPlant", null, "plant") },
            new PrizeItem { itemName = "Lamp", itemPrice = 40f, itemObject = prizeObjects[1], itemObjectToEnable = Panel("RoomLamp", null, "lamp") },
            new PrizeItem { itemName = "Trophy", itemPrice = 20f, itemObject = prizeObjects[2] },
        };
        prizeExchangeController.itemNameText = Text("Name", prizeExchange, "", Color.black);
        prizeExchangeController.itemPriceText = Text("Price", prizeExchange, "", Color.black);
        prizeExchangeController.playerMoney = Text("Money", prizeExchange, "", Color.black);
        prizeExchangeController.soldOut = Text("SoldOut", prizeExchange, "Sold out", Color.red).gameObject;
        // The sold-out label is switched off after creation, because Text leaves it active.
        prizeExchangeController.soldOut.SetActive(false);

        // Order matters: IconRowController uses one index into both icons and objectsToToggle, so
        // this list and the icons built from it must line up.
        var panels = new List<GameObject> { statusMenu, foodShop, prizeExchange, sleepMenu };
        // Adds Plinko, Herbs and SuperChobuChan for seven panels in all; icon 0 opens the status
        // menu and icon 6 opens Super Chobu Chan.
        panels.AddRange(MiniGames(stats, sfx, iconRowController));
        var icons = new List<Image>();
        foreach (GameObject panel in panels)
        {
            // Icons are named after their panel, for example StatusMenuIcon.
            // IconRowController.Start then sets alpha 1 on icon 0 and 0.25 on the rest.
            icons.Add(Picture(panel.name + "Icon", iconRow, Color.white));
        }
        iconRowController.icons = icons.ToArray();
        iconRowController.objectsToToggle = panels.ToArray();
    }

    /// <summary>An object that starts switched off, with a sprite when one is named.</summary>
    static GameObject Panel(string name, GameObject parent = null, string sprite = null)
    {
        // Without a sprite the panel is a bare object; with one it is a sprite at the origin.
        // Either way it is switched off before it is returned.
        GameObject panel = sprite == null ? Make(name, parent) : Art(name, parent, 0f, 0f, sprite).gameObject;
        panel.SetActive(false);
        return panel;
    }

    /// <summary>A row of item sprites, each dimmed until a shop highlights it.</summary>
    static GameObject[] Items(GameObject row, params string[] names)
    {
        var items = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // x is 2i - n + 1, which spaces the items two units apart around the centre: for three
            // items, x is -2, 0 and 2.
            SpriteRenderer item = Art(names[i], row, 2f * i - names.Length + 1f, 0f, names[i].ToLowerInvariant());
            // The colour is dark grey with full alpha, since the three-number Color constructor
            // sets alpha to 1.
            item.color = new Color(0.25f, 0.25f, 0.25f);
            items[i] = item.gameObject;
        }
        return items;
    }
}
