// The room's mini-game panels: the Plinko board, the herb field and Super Chobu Chan, with the
// prefabs that their spawners clone, kept under the inactive Prefabs object.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the three mini-game panels in the order Plinko, Herbs, Super Chobu Chan, which is the
    /// order their icons take after the room's own panels. The Prefabs object is not returned, so
    /// it gets no icon; it only holds templates for the spawners.
    /// </summary>
    static GameObject[] MiniGames(ChobuStatManager stats, AudioSource sfx, IconRowController iconRowController)
    {
        // Panel leaves Prefabs inactive, so the coin, heart and herb templates under it never show
        // or run until they are cloned.
        GameObject prefabs = Panel("Prefabs");
        return new[] { Plinko(stats, sfx, iconRowController), Herbs(stats, prefabs), SuperChobuChan(stats, sfx, prefabs) };
    }

    static GameObject Plinko(ChobuStatManager stats, AudioSource sfx, IconRowController iconRowController)
    {
        GameObject plinko = Panel("Plinko");
        GameObject ball = Solid("Ball", plinko, 0f, 4f, "ball", "Untagged", false);
        ball.AddComponent<Rigidbody2D>();
        // The floor sits one unit below the win zones at y -4 and becomes the ball's resetObject.
        GameObject floor = Solid("Floor", plinko, 0f, -5f, "floor", "Untagged", false);

        // Bets and odds pair by index: board 1 bets 5 at odds 2, board 2 bets 10 at 3, and board 3
        // bets 20 at 5.
        int[] bets = { 5, 10, 20 };
        int[] odds = { 2, 3, 5 };
        var boards = new Board[bets.Length];
        for (int i = 0; i < boards.Length; i++)
        {
            GameObject board = Make("Board" + (i + 1), plinko);
            // Each board's win trigger sits at x = 2i - 2, so boards 1 to 3 put it at -2, 0 and 2.
            Solid("Win", board, 2f * i - 2f, -4f, "win", "PlinkoWin", true);
            for (int peg = 1; peg <= 2; peg++)
            {
                // The two pegs sit at x = 2peg - 3, that is -1 and 1, on every board, and each
                // plays the peg clip through CollisionSound.
                Solid("Peg" + peg, board, 2f * peg - 3f, 0f, "peg", "Untagged", false).AddComponent<CollisionSound>().collisionSound = Clip("peg");
            }
            // Only the first board starts active, which matches boards[0] and its bet of 5.
            board.SetActive(i == 0);
            boards[i] = new Board { betAmount = bets[i], oddsAmount = odds[i], boardObject = board };
        }

        PlinkoBallController ballController = ball.AddComponent<PlinkoBallController>();
        ballController.chobuStatManager = stats;
        ballController.moneyText = Text("Money", plinko, "", Color.black);
        ballController.resetObject = floor;
        ballController.activityBar = iconRowController;
        ballController.boards = boards;
        ballController.betText = Text("Bet", plinko, "", Color.black);
        ballController.oddsText = Text("Odds", plinko, "", Color.black);
        ballController.sfxSource = sfx;
        ballController.winClip = Clip("win");
        ballController.loseClip = Clip("lose");
        ballController.resetClip = Clip("reset");
        ballController.toggleClip = Clip("toggle");
        return plinko;
    }

    static GameObject Herbs(ChobuStatManager stats, GameObject prefabs)
    {
        GameObject herbs = Panel("Herbs");
        SpriteRenderer field = Art("Field", herbs, 0f, 0f, "field");
        // With the stub's one-unit sprites, this makes the field's bounds 10 by 6 around the
        // origin (x -5 to 5, y -3 to 3), and that is the area the spawner receives as
        // squareSprite.
        field.transform.localScale = new Vector3(10f, 6f, 1f);

        // The herb template lives under the inactive Prefabs object, with its outline as a child.
        SpriteRenderer herb = Art("Herb", prefabs, 0f, 0f, "herb");
        HerbInfo herbInfo = herb.gameObject.AddComponent<HerbInfo>();
        herbInfo.herbOutline = Art("Outline", herb.gameObject, 0f, 0f, "outline").gameObject;
        herbInfo.herbSpriteRenderer = herb;
        string[] names = { "Mint", "Basil", "Sage" };
        for (int i = 0; i < names.Length; i++)
        {
            string sprite = names[i].ToLowerInvariant();
            // Values rise with the index: Mint 1, Basil 2, Sage 3. Sprite names are the
            // lower-cased herb name, for example "basil" and "basil outline".
            herbInfo.herbDataList.Add(new HerbData { herbName = names[i], herbValue = i + 1, herbSprite = new Sprite { name = sprite }, outlineSprite = new Sprite { name = sprite + " outline" } });
        }

        HerbSpawner herbSpawner = herbs.AddComponent<HerbSpawner>();
        herbSpawner.herbPrefab = herb.gameObject;
        herbSpawner.squareSprite = field;
        herbSpawner.herbParent = field.transform;
        herbSpawner.chobuStatManager = stats;
        return herbs;
    }

    static GameObject SuperChobuChan(ChobuStatManager stats, AudioSource sfx, GameObject prefabs)
    {
        GameObject superChobuChan = Panel("SuperChobuChan");
        Art("Background", superChobuChan, 0f, 0f, "background").gameObject.AddComponent<ScrollBackground>();
        // The ground shares the Ground tag with every platform that Platform makes, and a scale of
        // 40 makes it 40 units wide.
        Solid("Ground", superChobuChan, 0f, -4f, "ground", "Ground", false).transform.localScale = new Vector3(40f, 1f, 1f);
        GameObject coin = Solid("Coin", prefabs, 0f, 0f, "coin", "CoinSCC", true);
        GameObject heart = Solid("Heart", prefabs, 0f, 0f, "heart", "HeartSCC", true);
        // Coin platforms are 3 wide and heart platforms 2 wide; each spawner is given only its own
        // pair.
        Transform[] coinPlatforms = { Platform("CoinPlatform1", superChobuChan, -4f, -1f, 3f), Platform("CoinPlatform2", superChobuChan, 2f, 1f, 3f) };
        Transform[] heartPlatforms = { Platform("HeartPlatform1", superChobuChan, -1f, 2f, 2f), Platform("HeartPlatform2", superChobuChan, 5f, 3f, 2f) };

        GameObject enemy = Solid("Enemy", superChobuChan, 6f, -1f, "enemy", "EnemySCC", true);
        EnemyControllerSCC enemyController = enemy.AddComponent<EnemyControllerSCC>();
        // The enemy's platform is 6 wide at y -2, one unit under the enemy at (6, -1).
        enemyController.platform = Platform("EnemyPlatform", superChobuChan, 6f, -2f, 6f);
        enemyController.spriteRenderer = enemy.GetComponent<SpriteRenderer>();

        var doors = new DoorControllerSCC[2];
        for (int i = 0; i < doors.Length; i++)
        {
            // Door 1 lands at (-8, -3) and door 2 at (8, 2). With DoorDestination = 2 - i, door 1
            // leads to door 2 and door 2 leads back to door 1.
            doors[i] = Solid("Door" + (i + 1), superChobuChan, 16f * i - 8f, 5f * i - 3f, "door", "Untagged", true).AddComponent<DoorControllerSCC>();
            doors[i].DoorNumber = i + 1;
            doors[i].DoorDestination = 2 - i;
            doors[i].sfxSource = sfx;
            doors[i].doorClip = Clip("door");
        }

        // The player starts at (-8, -3), the same spot as door 1.
        GameObject player = Solid("Player", superChobuChan, -8f, -3f, "chobu side", "Player", false);
        player.AddComponent<Rigidbody2D>();
        GameObject game = Make("Game", superChobuChan);
        SuperChobuChanManager manager = game.AddComponent<SuperChobuChanManager>();
        CoinSpawnerSCC coinSpawner = game.AddComponent<CoinSpawnerSCC>();
        HeartSpawnerSCC heartSpawner = game.AddComponent<HeartSpawnerSCC>();
        coinSpawner.coinPrefab = coin;
        coinSpawner.platforms = coinPlatforms;
        coinSpawner.chobuStatManager = stats;
        heartSpawner.heartPrefab = heart;
        heartSpawner.platforms = heartPlatforms;
        heartSpawner.superChobuChanManager = manager;

        // SuperChobuChanManager.Start sets playerLives to this length, so a run has three lives;
        // the icons start active, which matches a full set.
        manager.heartIcons = new GameObject[3];
        for (int i = 0; i < manager.heartIcons.Length; i++)
        {
            manager.heartIcons[i] = Picture("Heart" + (i + 1), superChobuChan, Color.red).gameObject;
        }
        manager.scoreText = Text("Score", superChobuChan, "", Color.black);
        manager.chobuStatManager = stats;
        manager.coinSpawnerSCC = coinSpawner;
        manager.heartSpawnerSCC = heartSpawner;
        // Only door 1 is handed over, and EndRun calls TeleportToStartDoor on it.
        manager.doorControllerSCC = doors[0];

        ChobuSideController playerController = player.AddComponent<ChobuSideController>();
        playerController.sfxSource = sfx;
        playerController.jumpClip = Clip("jump");
        playerController.damageClip = Clip("damage");
        playerController.heartClip = Clip("heart");
        playerController.coinClip = Clip("coin");
        playerController.animator = player.AddComponent<Animator>();
        playerController.spriteRenderer = player.GetComponent<SpriteRenderer>();
        playerController.coinSpawnerSCC = coinSpawner;
        playerController.heartSpawnerSCC = heartSpawner;
        playerController.superChobuChanManager = manager;
        return superChobuChan;
    }

    /// <summary>A sprite with a tag and a collider, a trigger or not.</summary>
    static GameObject Solid(string name, GameObject parent, float x, float y, string sprite, string tag, bool isTrigger)
    {
        GameObject solid = Art(name, parent, x, y, sprite).gameObject;
        solid.tag = tag;
        // Every Solid gets one Collider2D. isTrigger picks between a trigger, as for coins,
        // hearts, win zones, doors and the enemy, and a blocking collider, as for the ball, pegs,
        // ground and platforms.
        solid.AddComponent<Collider2D>().isTrigger = isTrigger;
        return solid;
    }

    static Transform Platform(string name, GameObject parent, float x, float y, float width)
    {
        Transform platform = Solid(name, parent, x, y, "platform", "Ground", false).transform;
        // Platforms are half a unit thick and width units wide, and all of them take the Ground
        // tag.
        platform.localScale = new Vector3(width, 0.5f, 1f);
        return platform;
    }
}
