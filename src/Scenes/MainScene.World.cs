using UnityEngine;

public static partial class MainScene
{
    const int SQUARE_LAYER = 10;
    const float BOARD_WIDTH = 6f;
    const float BOARD_HEIGHT = 8f;
    const float SQUARE_SIZE = 0.8f;

    /// <summary>
    /// The board, about 6 x 8 units round the origin: four walls, the squares on their slots in
    /// rows of three (the origin, where balls start, stays free), the boss above them, the ball
    /// parents and the flying coin and diamond pieces.
    /// </summary>
    static void BuildWorld()
    {
        WorldRoot world = new GameObject("WorldRoot").AddComponent<WorldRoot>();
        Transform root = world.transform;
        world.m_StartColor = new Color(0.3f, 0.85f, 0.45f);
        world.m_EndColor = new Color(0.95f, 0.3f, 0.25f);

        Wall(root, "WallLeft", new Vector2(-(BOARD_WIDTH + 1) / 2, 0), new Vector2(1, BOARD_HEIGHT + 2));
        Wall(root, "WallRight", new Vector2((BOARD_WIDTH + 1) / 2, 0), new Vector2(1, BOARD_HEIGHT + 2));
        Wall(root, "WallTop", new Vector2(0, (BOARD_HEIGHT + 1) / 2), new Vector2(BOARD_WIDTH + 2, 1));
        Wall(root, "WallBottom", new Vector2(0, -(BOARD_HEIGHT + 1) / 2), new Vector2(BOARD_WIDTH + 2, 1));

        for (int i = 0; i < UserData.SquareCount; i++)
        {
            int column = i % 3;
            int row = i / 3;
            Transform slot = Child(root, "Slot_" + i).transform;
            slot.position = new Vector3((column - 1) * 1.8f, 2.1f - row * 1.4f, 0);
            BlockBody square = Square(slot, "Square");
            // The tutorial's first target (the first live square) says "Hold".
            square.m_IsTipsSquaer = i == 0;
            world._squareParent.Add(square);
        }

        Transform bossSlot = Child(root, "BossSlot").transform;
        bossSlot.position = new Vector3(0, 3.2f, 0);
        world.m_BossBlock = Square(bossSlot, "Boss");
        world.m_BossBlock.m_IsBoss = true;
        world.m_BossBlock.gameObject.SetActive(false);

        world._BallList = Child(root, "BallList");
        world._BigBallList = Child(root, "BigBallList");
        world.m_EffectParent = Child(root, "EffectParent").transform;

        world.m_GoldEffectPrefab = EffectPiece("GoldEffect");
        world.m_DiamondEffectPrefab = EffectPiece("DiamondEffect");
    }

    /// <summary>
    /// A wall: its rect has the wall's size, and SelfAdaption fits its collider to that rect.
    /// </summary>
    static void Wall(Transform parent, string name, Vector2 position, Vector2 size)
    {
        RectTransform wall = UI(parent, name);
        wall.position = position;
        wall.sizeDelta = size;
        wall.gameObject.AddComponent<BoxCollider2D>();
        wall.gameObject.AddComponent<SelfAdaption>();
    }

    /// <summary>
    /// A square: layer 10 (balls hit squares by layer), its collider, sprite, HP text and effects.
    /// </summary>
    static BlockBody Square(Transform slot, string name)
    {
        GameObject go = Child(slot, name);
        go.layer = SQUARE_LAYER;
        go.AddComponent<BoxCollider2D>().size = new Vector2(SQUARE_SIZE, SQUARE_SIZE);
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        BlockBody square = go.AddComponent<BlockBody>();
        square.m_SpriteRenderer = sprite;
        square._HPText = Child(go.transform, "HPText").AddComponent<TextMesh>();
        square._SquareBoomEffect = Child(go.transform, "BoomEffect").AddComponent<ParticleSystem>();
        square.m_ClickHitEffect = Child(go.transform, "ClickHitEffect").AddComponent<ParticleSystem>();
        return square;
    }

    static BezierBase EffectPiece(string name)
    {
        GameObject piece = new GameObject(name, typeof(SpriteRenderer));
        BezierBase bezier = piece.AddComponent<BezierBase>();
        Engine.MakePrefab(piece);
        return bezier;
    }
}
