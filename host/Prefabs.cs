// Plays the Unity engine's part: the prefabs that a Unity project keeps in Resources ("Prefabs/<type>"), the
// ones that the level maps name, and the layer names (of its project settings) that the game looks up.
using UnityEngine;

static class Layers
{
    // Ignore Raycast (2) and Monsters (9) are fixed by the game's code. A Tile raycasts with its tilesLayer mask:
    // walls (Blocks 3) and boxes (Box 4) hide its hint, so that mask is 8 | 16 = 24. GosmaController's masks each
    // hold the one layer that it puts the tiles on: Tiles (12) while goo is placed, Ignore Raycast (2) after.
    public const int Blocks = 3, Box = 4, Monsters = 9, Special = 10, Gosma = 11, Tiles = 12, SwipeArea = 13, GooTiles = 14;
    public const int TilesMask = (1 << Blocks) | (1 << Box), TilesOff = 1 << 2;

    public static void Register()
    {
        Engine.SetLayerName(Box, "Box");
        Engine.SetLayerName(Special, "Special");
        Engine.SetLayerName(SwipeArea, "SwipeArea");
    }
}

static class Prefabs
{
    public static void Register()
    {
        // The trail first: the monster's template refers to it.
        Engine.RegisterPrefab("Prefabs/Trail", t => { t.AddComponent<Animation>(); t.AddComponent<MovementAnimation>(); });
        Engine.RegisterPrefab("Prefabs/Monster", Monster);
        Engine.RegisterPrefab("Prefabs/Wall", t => Piece(t, "Wall", Layers.Blocks, false));
        Engine.RegisterPrefab("Prefabs/Box", t => { Piece(t, "Wall", Layers.Box, false); t.AddComponent<Animation>(); });
        Engine.RegisterPrefab("Prefabs/BreakBox", t =>
        {
            Piece(t, "BreakBox", Layers.Blocks, false);
            t.AddComponent<Animator>();
            t.AddComponent<FeedbackTile>().mainSprite = Child(t, "Sprite");
        });
        Engine.RegisterPrefab("Prefabs/Hole", t => Piece(t, "Hole", Layers.Special, true));
        Engine.RegisterPrefab("Prefabs/Finish", t => Piece(t, "Finish", Layers.Special, true));
        Engine.RegisterPrefab("Prefabs/Gosma", t => Piece(t, "Gosma", Layers.Gosma, false));
        Engine.RegisterPrefab("Prefabs/TileGosma", t => Piece(t, "TileGosma", Layers.GooTiles, true));
        Engine.RegisterPrefab("Prefabs/Tile", t =>
        {
            t.tag = "Tile";
            Tile tile = t.AddComponent<Tile>();
            tile.sprite = Child(t, "sprite");
            tile.tilesLayer = Layers.TilesMask;
            tile.disabledTilesLayer = Layers.TilesOff;
        });
        foreach (string pad in new[] { "1a", "1b", "2a", "2b" })
            Engine.RegisterPrefab("Prefabs/Teleport" + pad, t =>
            {
                Piece(t, "Teletransport", Layers.Special, true);
                Teletransport tp = t.AddComponent<Teletransport>();
                tp.light = Child(t, "Light");
            });
    }

    // A one-tile piece of the map with its collider.
    static void Piece(GameObject t, string tag, int layer, bool trigger)
    {
        t.tag = tag;
        t.layer = layer;
        BoxCollider2D box = t.AddComponent<BoxCollider2D>();
        box.size = Vector2.one;
        box.isTrigger = trigger;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static void Monster(GameObject t)
    {
        t.tag = "Monster";
        Animator animator = t.AddComponent<Animator>();
        MoveMonsterKinematic m = t.AddComponent<MoveMonsterKinematic>();
        m.animator = animator;

        m.monsterCollider = Child(t, "Collider");
        m.monsterCollider.tag = "Player";
        m.monsterCollider.layer = Layers.Monsters;
        m.monsterCollider.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.9f);
        m.monsterCollider.AddComponent<MonsterCollisions>();

        m.swipeCollideArea = Child(t, "SwipeArea");
        m.swipeCollideArea.tag = "SwipeCollider";
        m.swipeCollideArea.layer = Layers.SwipeArea;
        BoxCollider2D area = m.swipeCollideArea.AddComponent<BoxCollider2D>();
        area.size = Vector2.one;
        area.isTrigger = true;
        m.swipeCollideArea.AddComponent<MonsterSwipeHandler>();

        m.tutorialMove = Child(t, "TutorialMove");
        m.zzz = Child(t, "Zzz");
        m.zzz.SetActive(false);
        m.animHorizontalUp = Child(t, "HitUp").AddComponent<Animation>();
        m.animHorizontalDown = Child(t, "HitDown").AddComponent<Animation>();
        m.animVerticalLeft = Child(t, "HitLeft").AddComponent<Animation>();
        m.animVerticalRight = Child(t, "HitRight").AddComponent<Animation>();
        m.animEncaixe = Child(t, "Encaixe").AddComponent<Animator>();
        m.imageError = new GameObject[0];
        m.MovementAnimationsPrefab = Resources.Load<GameObject>("Prefabs/Trail");

        m.layerMaskBlocks = Layers.TilesMask;
        m.layerMaskMonsters = 1 << Layers.Monsters;
        m.layerCollidable = Layers.TilesMask | (1 << Layers.Monsters) | (1 << Layers.Gosma);
        m.layerSpecial = 1 << Layers.Special;
    }
}
