using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene, built in code: the objects, components and references the scripts bind in the
/// editor, and the prefabs they load. Objects wake in the order they are made, so GameController
/// comes first (its Awake makes GameMain and loads the save), then the ad bridge, the world (its
/// Awake sets the square colours before the squares wake) and the canvas.
/// </summary>
public static partial class MainScene
{
    public static void Load()
    {
        Engine.BeginLoad();

        GameObject controllerObject = new GameObject("GameController");
        GameController controller = controllerObject.AddComponent<GameController>();
        controller.m_AudioSource = controllerObject.AddComponent<AudioSource>();
        controller.m_Purchaser = controllerObject.AddComponent<Purchaser>();
        controller.m_PPTextureManage = new CommonWorkFlow.PPTextureManage();

        // Android sends its replies to this object by name.
        new GameObject("UnityADSClass").AddComponent<UnityADSClass>();

        BuildWorld();
        controller.m_MainCanvas = BuildCanvas();

        BuildBallPrefabs();
        Resources.Register("Prefabs/UI/BottomPanel", BuildBottomPanelPrefab());

        Engine.EndLoad();
    }

    /// <summary>
    /// The balls GameMain loads, and the blank effects a big ball carries.
    /// </summary>
    static void BuildBallPrefabs()
    {
        GameObject ball = new GameObject("BallBody", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer));
        ball.AddComponent<BallBody>();
        Resources.Register("Prefabs/BallBody/BallBody", ball);

        // Collider [0] is the body, [1] the trigger of the damage area.
        GameObject bigBall = new GameObject("BigBallBody", typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(CircleCollider2D));
        bigBall.AddComponent<CircleCollider2D>().isTrigger = true;
        bigBall.AddComponent<BigBallBody>()._IsBigBall = true;
        Resources.Register("Prefabs/BallBody/BigBallBody", bigBall);

        for (int i = 0; i < 5; i++)
        {
            Resources.Register("Prefabs/BigBallEffect/BigBallEffect_" + i, new GameObject("BigBallEffect_" + i));
        }
    }

    /// <summary>
    /// A plain child object (a root when parent is null).
    /// </summary>
    static GameObject Child(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A UI child object: it has a RectTransform.
    /// </summary>
    static RectTransform UI(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go.GetComponent<RectTransform>();
    }

    static T UI<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return UI(parent, name, active).gameObject.AddComponent<T>();
    }

    static Text Label(Transform parent, string name, bool active = true)
    {
        return UI<Text>(parent, name, active);
    }

    static Button NewButton(Transform parent, string name, bool active = true)
    {
        RectTransform rect = UI(parent, name, active);
        rect.gameObject.AddComponent<Image>();
        return rect.gameObject.AddComponent<Button>();
    }
}
