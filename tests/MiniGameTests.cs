/*
 * These tests play the room scene through Game's text commands (press, hold, wait, touch, part,
 * send) to check the panels reached from the icon row: plinko, an herb field and a platformer with
 * coins, enemies, hearts and doors. Most tests open a panel with Open, then assert on positions,
 * texts, lives and the pet's money and XP. The money figures fit a starting balance of 50.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Game;

public class MiniGameTests
{
    /// <summary>The room with the panel at that place of the icon row open.</summary>
    static ChobuStatManager Open(int icon)
    {
        ChobuStatManager pet = Room();
        // Each RightArrow press moves one place along the row. Z opens the panel there, and the
        // 0.1 s wait lets its first frames run.
        for (int i = 0; i < icon; i++) Play("press RightArrow");
        Play("press Z", "wait 0.1");
        return pet;
    }

    static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    [Fact]
    public void PlinkoBallMovesSwitchesBoardsDropsAndPaysOrTakesTheBet()
    {
        ChobuStatManager pet = Open(4);
        Play("hold RightArrow 0.5", "press DownArrow");
        Assert.Equal(5f, Position("Ball").x, 3);
        Assert.Equal("x10 x3", Get<TMP_Text>("Bet").text + " " + Get<TMP_Text>("Odds").text);

        Play("press Space");
        // Starting from 50, the drop takes a bet of 10 and gives 5 XP. A win then pays 10 × 3 =
        // 30, reaching 70 money and 15 XP, and a later floor landing leaves 60.
        Assert.Equal((40f, 5f), (pet.playerMoney, pet.playerXP));
        Assert.False(Get<IconRowController>("IconRow").enabled);
        Assert.Contains("sound: peg", Output("touch Ball Peg1"));
        Play("touch Ball Win");
        Assert.Equal((70f, 15f), (pet.playerMoney, pet.playerXP));
        // Five seconds after the win, the ball is back at (0, 4, 0) and the icon row, disabled
        // during the drop, is enabled again.
        Play("wait 5");
        Assert.Equal(new Vector3(0f, 4f, 0f), Position("Ball"));
        Assert.True(Get<IconRowController>("IconRow").enabled);

        Play("press Space", "touch Ball Floor", "wait 5");
        Assert.Equal(60f, pet.playerMoney);
    }

    [Fact]
    public void PlinkoDoesNotDropWithTooLittleMoneyOrASadPet()
    {
        ChobuStatManager pet = Open(4);
        pet.playerMoney = 4f;
        // Four money is too little, and taking 3 hunger is expected to make the pet sad. Either
        // way a lose sound plays, no money is taken and the ball stays kinematic.
        Assert.Contains("sound: lose", Output("press Space"));
        pet.playerMoney = 50f;
        pet.ChangePlayerHunger(-3);
        Assert.Contains("sound: lose", Output("press Space"));
        Assert.Equal(50f, pet.playerMoney);
        Assert.True(Get<Rigidbody2D>("Ball").isKinematic);
    }

    [Fact]
    public void HerbsGrowInsideTheFieldUpToTenAndCollectingOneMakesRoom()
    {
        ChobuStatManager pet = Open(5);
        Transform field = GameObject.Find("Field").transform;
        // The first herb appears between 0.95 and 1.05 s after opening, counting the 0.1 s wait
        // inside Open. Twelve more seconds fill the field to its limit of ten.
        Play("wait 0.85");
        Assert.Equal(0, field.childCount);
        Play("wait 0.1");
        Assert.Equal(1, field.childCount);
        Play("wait 12");
        Assert.Equal(10, field.childCount);
        foreach (Transform herb in field)
        {
            Assert.InRange(herb.position.x, -4f, 4f);
            Assert.InRange(herb.position.y, -2f, 2f);
            HerbInfo info = herb.GetComponent<HerbInfo>();
            Assert.Equal(info.herbName.ToLowerInvariant(), herb.GetComponent<SpriteRenderer>().sprite.name);
        }

        string herbName = Get<HerbInfo>("Herb(Clone)").herbName;
        Play("send Herb(Clone) HighlightHerb");
        // The Outline sprite name is the herb name in lower case plus " outline". Unhighlighting
        // removes it, so Find gives null.
        Assert.Equal(herbName.ToLowerInvariant() + " outline", Get<SpriteRenderer>("Outline").sprite.name);
        Play("send Herb(Clone) UnhighlightHerb");
        Assert.Null(GameObject.Find("Outline"));

        // Collecting gives 5 XP and makes room, so a second later the field holds 11 children.
        Play("send Herbs CollectHerb", "wait 1");
        Assert.Equal(5f, pet.playerXP);
        Assert.Equal(11, field.childCount);
    }

    [Fact]
    public void SuperChobuChanStartsUnlessSadAndCoinsScoreAndComeBack()
    {
        ChobuStatManager pet = Open(6);
        // Taking 3 energy makes the pet sad, so Z starts no run and places no coin. With the
        // energy back, Z places one coin on each platform, higher than the first platform.
        pet.ChangePlayerEnergy(-3);
        Play("press Z");
        Assert.Equal(0, GameObject.Find("CoinPlatform1").transform.childCount);
        pet.ChangePlayerEnergy(3);
        Play("press Z");
        Assert.Equal(new[] { 1, 1 }, new[] { "CoinPlatform1", "CoinPlatform2" }.Select(p => GameObject.Find(p).transform.childCount));
        Assert.True(Position("Coin(Clone)").y > Position("CoinPlatform1").y);

        // A coin touch raises the score to 1 and money by 1 and removes the coin. A new coin
        // returns within two seconds.
        Play("touch Player Coin(Clone)", "wait 0.1");
        Assert.Equal("1", Get<TMP_Text>("Score").text);
        Assert.Equal(51f, pet.playerMoney);
        Assert.Equal(0, GameObject.Find("CoinPlatform1").transform.childCount);
        Play("wait 2");
        Assert.Equal(1, GameObject.Find("CoinPlatform1").transform.childCount);
    }

    [Fact]
    public void PlayerRunsBothWaysAndJumpsOnlyOnTheGround()
    {
        Open(6);
        Rigidbody2D body = Get<Rigidbody2D>("Player");
        Play("hold LeftArrow 0.1");
        // Running gives a horizontal speed of 5, and the sprite is flipped only when facing left.
        Assert.Equal((-5f, true), (body.velocity.x, Get<SpriteRenderer>("Player").flipX));
        Play("hold RightArrow 0.1");
        Assert.Equal((5f, false), (body.velocity.x, Get<SpriteRenderer>("Player").flipX));

        // A jump needs at least one ground contact. Ground and EnemyPlatform each count, parting
        // from one while still touching the other keeps the jump, and parting from the last
        // removes it.
        Play("press Space");
        Assert.Equal(0f, body.velocity.y);
        Play("touch Player Ground", "press Space");
        Assert.Equal(10f, body.velocity.y);
        body.velocity = Vector2.zero;
        Play("touch Player EnemyPlatform", "part Player Ground", "press Space");
        Assert.Equal(10f, body.velocity.y);
        body.velocity = Vector2.zero;
        Play("part Player EnemyPlatform", "press Space");
        Assert.Equal(0f, body.velocity.y);
    }

    [Fact]
    public void EnemiesTakeLivesHeartsGiveThemBackAndTheLastLifeEndsTheRun()
    {
        ChobuStatManager pet = Open(6);
        SuperChobuChanManager manager = Get<SuperChobuChanManager>("Game");
        // From 3 lives, two enemy hits leave 1 and hide the Heart2 icon. The heart pickup present
        // after 2.1 s restores one life and the icon.
        Play("press Z", "touch Player Coin(Clone)", "touch Player Enemy", "part Player Enemy", "touch Player Enemy", "part Player Enemy");
        Assert.Equal(1, manager.playerLives);
        Assert.Null(GameObject.Find("Heart2"));
        Play("wait 2.1", "touch Player Heart(Clone)");
        Assert.Equal(2, manager.playerLives);
        Assert.NotNull(GameObject.Find("Heart2"));

        GameObject.Find("Player").transform.position = new Vector3(3f, 3f, 0f);
        // This hit takes the last life. The enemy is expected at (6, -1, 0) at once, and 0.1 s
        // later the run has reset: the player is at Door1 with 3 lives and score 0, while the 52
        // money from two coins stays.
        Play("touch Player Coin(Clone)", "touch Player Enemy", "part Player Enemy", "wait 0.1", "touch Player Enemy");
        Assert.Equal(new Vector3(6f, -1f, 0f), Position("Enemy"));
        Play("wait 0.1");
        Assert.Equal(Position("Door1"), Position("Player"));
        Assert.Equal((3, 0, "0"), (manager.playerLives, manager.score, Get<TMP_Text>("Score").text));
        Assert.NotNull(GameObject.Find("Heart3"));
        Assert.Null(GameObject.Find("Heart(Clone)"));
        Assert.Null(GameObject.Find("Coin(Clone)"));
        Assert.Equal(52f, pet.playerMoney);

        Play("wait 2", "press Z");
        Assert.Null(GameObject.Find("Heart(Clone)"));
        Assert.Equal(new[] { 1, 1 }, new[] { "CoinPlatform1", "CoinPlatform2" }.Select(p => GameObject.Find(p).transform.childCount));
    }

    [Fact]
    public void UpAtADoorFadesThePlayerOutAndMovesItToTheDestination()
    {
        Open(6);
        // A quarter second after UpArrow at a door the player is mid-fade, and by 0.75 s it stands
        // at Door2, fully opaque.
        Play("touch Player Door1", "press UpArrow", "wait 0.25");
        Assert.InRange(Get<SpriteRenderer>("Player").color.a, 0.1f, 0.9f);
        Play("wait 0.5");
        Assert.Equal(Position("Door2"), Position("Player"));
        Assert.Equal(1f, Get<SpriteRenderer>("Player").color.a);
    }

    [Fact]
    public void EnemyPatrolsItsPlatformAndTheBackgroundScrollsAndWraps()
    {
        Open(6);
        float[] enemyX = new float[120], backgroundX = new float[120];
        // 120 samples taken 0.05 s apart cover 6 s, enough to see the enemy turn near x 4 and 8
        // and the background wrap within -10 to 0.
        for (int i = 0; i < 120; i++)
        {
            Play("wait 0.05");
            enemyX[i] = Position("Enemy").x;
            backgroundX[i] = Position("Background").x;
        }
        Assert.InRange(enemyX.Max(), 8f, 8.1f);
        Assert.InRange(enemyX.Min(), 3.9f, 4f);
        Assert.InRange(backgroundX.Min(), -10f, -9f);
        Assert.InRange(backgroundX.Max(), -1f, 0f);
    }

    [Fact]
    public void CoinCollectedRaisesOnCoinCollectedForItsSubscribers()
    {
        int raised = 0;
        System.Action count = () => raised++;
        // The event is static, so the handler is removed before the second call, which must leave
        // the count at 1.
        CoinController.OnCoinCollected += count;
        CoinController.CoinCollected();
        CoinController.OnCoinCollected -= count;
        CoinController.CoinCollected();
        Assert.Equal(1, raised);
    }
}
