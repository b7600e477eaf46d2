using UnityEngine;

/// <summary>
/// Base of every square on the board: its components, HP as mantissa plus step, the birth and
/// hit animations, the splash cooldown and the tap. BlockBody adds the damage rules on top.
/// </summary>
public class BlockParent : MonoBehaviour
{
    protected UserData userdata;

    [Header("Component")]
    public TextMesh _HPText;
    public SpriteRenderer m_SpriteRenderer;
    public BoxCollider2D m_CCollider;
    public ParticleSystem _SquareBoomEffect;
    public ParticleSystem m_ClickHitEffect;

    [Header("Tips & Boss")]
    public Color m_TipsColor = Color.white;
    public bool m_IsTipsSquaer;
    public bool m_IsBoss;

    [Header("Attribute")]
    public float _StartHP;
    public int _StartHPIndex;
    public float _CurrentHP;
    public int _CurrentHPIndex;
    public bool _IsDie;
    public bool m_IsClickHit;

    [Header("Animation")]
    public bool m_IsPlay;
    public bool m_IsBirth;

    // Splash cooldown: TirggerCastAge arms it for 0.2 s and Update lets it run out.
    public GameBasic.TimeCounter HitDelay = new GameBasic.TimeCounter();

    private GameBasic.TimeCounter m_Timer = new GameBasic.TimeCounter();
    private Vector3 m_StartScale = Vector3.one;

    /// <summary>
    /// A square's HP at a level: 5 at level 1, times 1.3 for each level above it, rounded up
    /// while it is below 1000 and then kept as a mantissa with its step (each step is x1000).
    /// For example, level 2 gives 7, level 20 gives 731 and level 30 about 10.08@1.
    /// </summary>
    public static float GetLevelHP(int level, out int index)
    {
        double hp = 5.0 * System.Math.Pow(1.3, level - 1);
        index = 0;
        if (hp < 1000.0)
        {
            return (float)System.Math.Ceiling(hp);
        }
        while (hp >= 1000.0 && index < GameResInfo.instance.CompanyData.Count - 1)
        {
            hp *= 0.001;
            index++;
        }
        return (float)hp;
    }

    void Awake()
    {
        // Squares are scene objects that wake after GameController has made GameMain, so the
        // save is already loaded here.
        userdata = UserData.instance;
        m_StartScale = transform.localScale;
        if (m_CCollider == null)
        {
            m_CCollider = GetComponent<BoxCollider2D>();
        }
    }

    void Update()
    {
        if (m_IsPlay)
        {
            if (m_Timer.HasTarget() && !m_Timer.ReachTarget())
            {
                m_Timer.Update();
                // Birth grows the square in from a third of its size; a hit squeezes it to 90%
                // and lets it spring back.
                if (m_IsBirth)
                {
                    transform.localScale = Vector3.Lerp(m_StartScale * 0.3f, m_StartScale, m_Timer.Completion);
                }
                else
                {
                    transform.localScale = Vector3.Lerp(m_StartScale * 0.9f, m_StartScale, m_Timer.Completion);
                }
            }
            else
            {
                transform.localScale = m_StartScale;
                m_IsPlay = false;
                m_IsBirth = false;
            }
        }

        // Once the cooldown has run out its target goes back to 0, so HasTarget is false and the
        // next splash may land.
        if (HitDelay.HasTarget())
        {
            HitDelay.Update();
            if (HitDelay.ReachTarget())
            {
                HitDelay.SetTarget(0);
            }
        }
    }

    /// <summary>
    /// A tap on a live square hits it once with the damage of ball row 1 (the first ball, whose
    /// damage equals its level).
    /// </summary>
    void OnMouseDown()
    {
        if (_IsDie)
        {
            return;
        }
        m_IsClickHit = true;
        GetComponent<BlockBody>().HitCast(userdata.currentBallDamage[1], userdata.currentBallDamageIndex[1]);
    }

    public void SetTimerTarget(float target)
    {
        m_Timer.SetTarget(target);
        m_Timer.Start();
    }

    /// <summary>
    /// Full HP of the current level; the square is alive again.
    /// </summary>
    public void ReSetStartHP()
    {
        _StartHP = GetLevelHP(userdata.level, out _StartHPIndex);
        _CurrentHP = _StartHP;
        _CurrentHPIndex = _StartHPIndex;
        _IsDie = false;
    }

    /// <summary>
    /// The colour of a square at full HP, on the same scale HitCast uses for the HP left.
    /// </summary>
    public void SetStartColor()
    {
        m_SpriteRenderer.color = ColorHSV.ChangeColorHSV(1f);
    }

    /// <summary>
    /// A short hit pulse lasting time seconds.
    /// </summary>
    public void PlayAnimation(float time)
    {
        SetTimerTarget(time);
        m_IsPlay = true;
        m_IsBirth = false;
    }

    /// <summary>
    /// A square below 1 HP is dead: its HP is cleared to 0@0 and it counts as dead for the level.
    /// </summary>
    public void CheckDie()
    {
        if (_CurrentHP < 1f)
        {
            _CurrentHP = 0f;
            _CurrentHPIndex = 0;
            _IsDie = true;
        }
    }
}
