using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board: the squares and the boss, the balls flying over them, the level they belong to and
/// the flying coin effects. Restores the run from UserData on start.
/// </summary>
public class WorldRoot : MonoBehaviour
{
    [Header("Squares")]
    public List<BlockBody> _squareParent = new List<BlockBody>();
    public BlockBody m_BossBlock;
    public Color m_StartColor;
    public Color m_EndColor;

    [Header("Balls")]
    public GameObject _BallList;
    public GameObject _BigBallList;
    public List<BallBody> _CurrentBallList = new List<BallBody>();
    public List<BigBallBody> _CurrentBigBallList = new List<BigBallBody>();

    [Header("Effects")]
    public BezierBase m_GoldEffectPrefab;
    public BezierBase m_DiamondEffectPrefab;
    public Transform m_EffectParent;

    [Header("Level")]
    public float _CurrentHitDamage;
    public int _CurrentHitDamageIndex;
    public float _LifeSquareTotalHP;
    public int _LifeSquareTotalHPIndex;
    public int totalDamageIndex;

    // Every tenth level has the boss, with ten times a square's HP.
    private const int BOSS_LEVEL_STEP = 10;
    private const float BOSS_HP_MULTIPLE = 10f;

    private UserData userdata;

    void Awake()
    {
        GameMain.worldRoot = this;
        userdata = UserData.instance;

        // Squares take their colour in OnEnable, so the colours must be ready before any square
        // wakes: this object comes before the squares in the scene.
        ColorHSV.m_StartColor = m_StartColor;
        ColorHSV.m_EndColor = m_EndColor;
        ColorHSV.StartHSV();

        _CurrentBallList.Clear();
        for (int i = 0; i < userdata.unlockBall.Count; i++)
        {
            _CurrentBallList.Add(null);
        }
        _CurrentBigBallList.Clear();
        for (int i = 0; i < userdata.unlockBigBall.Count; i++)
        {
            _CurrentBigBallList.Add(null);
        }
    }

    /// <summary>
    /// Restores the run: owned balls and big balls with their saved stats, the level's squares
    /// and boss with their saved HP (0 = dead), the damage dealt so far and the auto attack.
    /// </summary>
    void Start()
    {
        // Row 0 is the auto attack offer, not a ball.
        for (int i = 1; i < _CurrentBallList.Count; i++)
        {
            if (!userdata.unlockBall[i])
            {
                CreateBall(i);
            }
        }
        for (int i = 0; i < _CurrentBigBallList.Count; i++)
        {
            if (!userdata.unlockBigBall[i])
            {
                CreateBigBall(i);
            }
        }

        if (userdata._SquareTotalHP == 0)
        {
            // A total of 0 means this level's squares have not been started yet. They woke with
            // this level's HP, so only the totals and the boss are set up.
            StartLevel(false);
        }
        else
        {
            for (int i = 0; i < _squareParent.Count; i++)
            {
                RestoreSquare(_squareParent[i], userdata.currentSquareHPList[i], userdata.currentSquareHPIndexList[i]);
            }
            if (HasBoss(userdata.level) && userdata.m_BossHP >= 1f)
            {
                BringUpBoss();
            }
            else
            {
                KillBlock(m_BossBlock);
            }
            _LifeSquareTotalHP = userdata._SquareTotalHP;
            _LifeSquareTotalHPIndex = userdata._SquareTotalHPIndex;
            _CurrentHitDamage = userdata._CurrentHitDamage;
            _CurrentHitDamageIndex = userdata._CurrentHitDamageIndex;
        }

        AutoTap(userdata.AutoATKTime > 0);
    }

    private void CreateBall(int index)
    {
        BallBody ball = Instantiate(GameMain.instance._BallBody, Vector3.zero, Quaternion.identity);
        ball.transform.parent = _BallList.transform;
        ball._Sprite.sprite = GameController.instance.GetBall_Prestige_Sprite("RocketBall_" + index);
        ball._BallID = index;
        ball._Force = GameResInfo.instance.BallBodyData[index].speed;

        // The saved stats are this level's; UpdateBallInfo would grow them one step further.
        ball._Level = userdata.currentBallLevel[index];
        ball._Damage = userdata.currentBallDamage[index];
        ball._DamageIndex = userdata.currentBallDamageIndex[index];
        ball._Cost = userdata.currentBallCost[index];
        ball._CostIndex = userdata.currentBallCostIndex[index];
        ball.SetBallSize(GameResInfo.instance.BallBodyData[index].size);

        _CurrentBallList[index] = ball;
    }

    private void CreateBigBall(int index)
    {
        BigBallBody ball = Instantiate(GameMain.instance._BigBallBody, Vector3.zero, Quaternion.identity);
        ball.transform.parent = _BigBallList.transform;
        ball._Sprite.sprite = GameController.instance.GetBall_Prestige_Sprite("BigRocket_" + index);
        ball._BallID = index;
        ball._Force = GameResInfo.instance.BigBallBodyData[index].speed;

        ball._Level = userdata.currentBigBallLevel[index];
        ball._Damage = userdata.currentBigBallDamage[index];
        ball._DamageIndex = userdata.currentBigBallDamageIndex[index];
        ball._Cost = userdata.currentBigBallCost[index];
        ball._CostIndex = userdata.currentBigBallCostIndex[index];
        ball.SetBallSize(GameResInfo.instance.BigBallBodyData[index].size);

        _CurrentBigBallList[index] = ball;
    }

    private void RestoreSquare(BlockBody square, float hp, int hpindex)
    {
        if (hp < 1f)
        {
            KillBlock(square);
            return;
        }

        // OnEnable already gave the square this level's start HP; only the HP left is saved.
        square._CurrentHP = hp;
        square._CurrentHPIndex = hpindex;
        square._IsDie = false;
        if (!square.m_IsTipsSquaer)
        {
            square._HPText.text = GameMain.instance.GetCompanyStr(hp, hpindex);
            square.m_SpriteRenderer.color = ColorHSV.ChangeColorHSV(MathfExpand.CompareMax(hp, hpindex, square._StartHPIndex) / square._StartHP);
        }
    }

    private void KillBlock(BlockBody block)
    {
        block._CurrentHP = 0f;
        block._CurrentHPIndex = 0;
        block._IsDie = true;
        block.gameObject.SetActive(false);
    }

    private bool HasBoss(int level)
    {
        return level % BOSS_LEVEL_STEP == 0;
    }

    /// <summary>
    /// Brings every square back with the current level's HP, and the boss on a boss level, and
    /// makes their HP the level's total. Squares come back through OnEnable: hidden ones always,
    /// live ones too when resetLive is set.
    /// </summary>
    private void StartLevel(bool resetLive)
    {
        _LifeSquareTotalHP = 0f;
        _LifeSquareTotalHPIndex = 0;

        for (int i = 0; i < _squareParent.Count; i++)
        {
            BlockBody square = _squareParent[i];
            if (resetLive)
            {
                square.gameObject.SetActive(false);
            }
            // OnEnable resets HP and colour.
            square.gameObject.SetActive(true);
            _LifeSquareTotalHP = MathfExpand.ADD(_LifeSquareTotalHP, _LifeSquareTotalHPIndex, square._StartHP, square._StartHPIndex);
            _LifeSquareTotalHPIndex = MathfExpand.ADDIndex;
        }

        if (HasBoss(userdata.level))
        {
            int index;
            float hp = BlockParent.GetLevelHP(userdata.level, out index) * BOSS_HP_MULTIPLE;
            userdata.m_BossHPIndex = MathfExpand.GetIndex(hp, index);
            userdata.m_BossHP = MathfExpand.AsFloat(hp);

            BringUpBoss();

            _LifeSquareTotalHP = MathfExpand.ADD(_LifeSquareTotalHP, _LifeSquareTotalHPIndex, m_BossBlock._StartHP, m_BossBlock._StartHPIndex);
            _LifeSquareTotalHPIndex = MathfExpand.ADDIndex;
        }
        else
        {
            KillBlock(m_BossBlock);
        }
    }

    /// <summary>
    /// The boss comes up alive with userdata.m_BossHP.
    /// </summary>
    private void BringUpBoss()
    {
        m_BossBlock._IsDie = false;
        m_BossBlock.gameObject.SetActive(true);
        m_BossBlock.BossEnable();
    }

    /// <summary>
    /// Called every second by GameMain. When every square (and the boss on a boss level) is dead,
    /// the level goes up and the squares come back with the new level's HP.
    /// </summary>
    public void CheckLevel()
    {
        for (int i = 0; i < _squareParent.Count; i++)
        {
            if (!_squareParent[i]._IsDie)
            {
                return;
            }
        }
        if (!m_BossBlock._IsDie)
        {
            return;
        }

        userdata.level += 1;
        userdata.levelTime = 0;
        _CurrentHitDamage = 0f;
        _CurrentHitDamageIndex = 0;

        StartLevel(true);

        GameMain.uiMain.UpdateLevelSliderInfo();
        GameMain.uiMain.UpdateTopPanelInfo();
        GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();
        GameMain.uiMain.CheckmPrestigeTips();

        // The rating prompt: at most once a session (m_Evalue), never after the player has rated,
        // and only when GameMain allows it for the slot of the big balls owned so far.
        if (GameMain.uiMain.m_Evalue && !userdata.InGetEvaluat && GameMain.instance.EvaluateBool(userdata.GetPrestigeCount()))
        {
            GameMain.uiMain.m_Evalue = false;
            GameMain.uiMain._EvaluatePanel.SetActive(true);
        }
    }

    /// <summary>
    /// Prestige: UserData has already started the new run. The small balls leave the board, and
    /// the board returns to level 1.
    /// </summary>
    public void CreateNewGame()
    {
        for (int i = 0; i < _CurrentBallList.Count; i++)
        {
            BallBody ball = _CurrentBallList[i];
            if (ball != null)
            {
                // BallBody.Update shrinks it toward the screen centre and destroys it.
                ball.AutoShoot(false);
                ball.m_NewGameEffect = true;
            }
            _CurrentBallList[i] = null;
        }

        _CurrentHitDamage = 0f;
        _CurrentHitDamageIndex = 0;
        StartLevel(true);
    }

    /// <summary>
    /// The damage of all current balls and big balls added together; its step is left in
    /// totalDamageIndex.
    /// </summary>
    public float StatisticsBallDamage()
    {
        float total = 0f;
        totalDamageIndex = 0;
        for (int i = 0; i < _CurrentBallList.Count; i++)
        {
            if (_CurrentBallList[i] != null)
            {
                total = MathfExpand.ADD(total, totalDamageIndex, _CurrentBallList[i]._Damage, _CurrentBallList[i]._DamageIndex);
                totalDamageIndex = MathfExpand.ADDIndex;
            }
        }
        for (int i = 0; i < _CurrentBigBallList.Count; i++)
        {
            if (_CurrentBigBallList[i] != null)
            {
                total = MathfExpand.ADD(total, totalDamageIndex, _CurrentBigBallList[i]._Damage, _CurrentBigBallList[i]._DamageIndex);
                totalDamageIndex = MathfExpand.ADDIndex;
            }
        }
        return total;
    }

    /// <summary>
    /// Where a live square is (the boss when only it is left); the centre when none is.
    /// </summary>
    public Vector3 GetLifeSquarePos()
    {
        for (int i = 0; i < _squareParent.Count; i++)
        {
            if (!_squareParent[i]._IsDie)
            {
                return _squareParent[i].transform.position;
            }
        }
        if (!m_BossBlock._IsDie)
        {
            return m_BossBlock.transform.position;
        }
        return Vector3.zero;
    }

    public void AutoTap(bool onoff)
    {
        for (int i = 0; i < _CurrentBallList.Count; i++)
        {
            if (_CurrentBallList[i] != null)
            {
                _CurrentBallList[i].AutoShoot(onoff);
            }
        }
    }

    /// <summary>
    /// While on, every ball flies at its table speed times multiple; off, at its table speed.
    /// </summary>
    public void AllBallSpeedDouble(bool onoff, float multiple)
    {
        for (int i = 0; i < _CurrentBallList.Count; i++)
        {
            BallBody ball = _CurrentBallList[i];
            if (ball != null)
            {
                float speed = GameResInfo.instance.BallBodyData[ball._BallID].speed;
                ball._Force = onoff ? speed * multiple : speed;
                ball._RigidBody.velocity = ball._RigidBody.velocity.normalized * ball._Force;
            }
        }
        for (int i = 0; i < _CurrentBigBallList.Count; i++)
        {
            BigBallBody ball = _CurrentBigBallList[i];
            if (ball != null)
            {
                float speed = GameResInfo.instance.BigBallBodyData[ball._BallID].speed;
                ball._Force = onoff ? speed * multiple : speed;
                ball._RigidBody.velocity = ball._RigidBody.velocity.normalized * ball._Force;
            }
        }
    }

    /// <summary>
    /// Level +1 in UserData; UpdateBallInfo grows the saved stats one step, and the grown damage
    /// and cost go back into UserData.
    /// </summary>
    public void BallLevelUp(int index)
    {
        BallBody ball = _CurrentBallList[index];
        userdata.currentBallLevel[index] += 1;
        ball.UpdateBallInfo();

        userdata.currentBallDamage[index] = ball._Damage;
        userdata.currentBallDamageIndex[index] = ball._DamageIndex;
        userdata.currentBallCost[index] = ball._Cost;
        userdata.currentBallCostIndex[index] = ball._CostIndex;
    }

    public void BigBallLevelUp(int index)
    {
        BigBallBody ball = _CurrentBigBallList[index];
        userdata.currentBigBallLevel[index] += 1;
        ball.UpdateBigBallInfo();

        userdata.currentBigBallDamage[index] = ball._Damage;
        userdata.currentBigBallDamageIndex[index] = ball._DamageIndex;
        userdata.currentBigBallCost[index] = ball._Cost;
        userdata.currentBigBallCostIndex[index] = ball._CostIndex;
    }

    /// <summary>
    /// count coins fly from `from` to `to`; big ones are half again as large.
    /// </summary>
    public void StartGoldEffectOBJ(int count, Vector3 from, Vector3 to, bool big = false)
    {
        StartEffect(m_GoldEffectPrefab, count, from, to, big ? 1.5f : 1f);
    }

    public void StartDiamondsEffect(int count, Vector3 from, Vector3 to)
    {
        StartEffect(m_DiamondEffectPrefab, count, from, to, 1f);
    }

    private void StartEffect(BezierBase prefab, int count, Vector3 from, Vector3 to, float scale)
    {
        for (int i = 0; i < count; i++)
        {
            BezierBase piece = Instantiate(prefab, m_EffectParent);
            piece.transform.localScale = piece.transform.localScale * scale;
            piece.StartMove(from, to);
        }
    }
}
