/*
 * Big-ball variant of BallParent. Start attaches this ID's effect prefab, sizes the damage
 * collider and Radius from BigBallBodyData, sets _Force and launches the ball. UpdateBigBallInfo
 * scales the stored damage and cost. Update and FixedUpdate repeat the stall reset, without the
 * new-game effect or auto-shoot.
 */
using UnityEngine;

public class BigBallBody : BallParent
{
    [Header("Individual")]
    public float _BallSize;
    private GameObject _BigBallEffect;


    void Start()
    {
        SetTimerTarget(0);
        // The first CircleCollider2D is the contact collider and the second is the damage area,
        // the same order BallParent.Awake assumes.
        if (_CCollider == null)
        {
            _CCollider = transform.GetComponents<CircleCollider2D>()[0];
        }
        if (_CTCollider == null)
        {
            _CTCollider = transform.GetComponents<CircleCollider2D>()[1];
        }
        if (_IsBigBall)
        {
            _BigBallEffect = Resources.Load<GameObject>("Prefabs/BigBallEffect/BigBallEffect_" + _BallID);
            GameObject fab = Instantiate(_BigBallEffect, transform.position, transform.rotation);
            fab.transform.parent = transform;
            fab.transform.localScale = Vector3.one;
            // Both values come from damageRadius, so the area that touches squares matches the
            // radius handed to TirggerCastAge.
            _CTCollider.radius = GameResInfo.instance.BigBallBodyData[_BallID].damageRadius;
            Radius = GameResInfo.instance.BigBallBodyData[_BallID].damageRadius;
        }
        if (_IsBigBall)
        {
            _Force = UserData.instance.SpeedDoubleTime > 0 ? GameResInfo.instance.BigBallBodyData[_BallID].speed * 2 : GameResInfo.instance.BigBallBodyData[_BallID].speed;
        }
        else
        {
            _Force = UserData.instance.SpeedDoubleTime > 0 ? GameResInfo.instance.BallBodyData[_BallID].speed * 2 : GameResInfo.instance.BallBodyData[_BallID].speed;
        }
        AutoSetVelocity();
    }

    public void UpdateBigBallInfo()
    {
        _Level = UserData.instance.currentBigBallLevel[_BallID];
        _Damage = UserData.instance.currentBigBallDamage[_BallID];
        _DamageIndex = UserData.instance.currentBigBallDamageIndex[_BallID];
        _Cost = UserData.instance.currentBigBallCost[_BallID];
        _CostIndex = UserData.instance.currentBigBallCostIndex[_BallID];

        // Each call raises damage by 11% and cost by 15%, so a cost of 200 becomes 230 before
        // GetIndex and AsFloat.
        _Damage *= 1.11f;
        _DamageIndex = MathfExpand.GetIndex(_Damage, _DamageIndex);
        _Damage = MathfExpand.AsFloat(_Damage);
        _Cost *=1.15f;
        _CostIndex = MathfExpand.GetIndex(_Cost, _CostIndex);
        _Cost = MathfExpand.AsFloat(_Cost);

        _BallSize = GameResInfo.instance.BigBallBodyData[_BallID].size;

        SetBallSize(_BallSize);
    }
    public void SetBallSize(float size)
    {
        transform.localScale = new Vector3(size, size, 1);
    }
    void Update()
    {
        if (m_NeedReSetPos)
        {
            if (m_Timer.HasTarget() && !m_Timer.ReachTarget())
            {
                m_Timer.Update();
            }
            if (m_Timer.HasTarget() && m_Timer.ReachTarget())
            {
                if (m_NeedReSetPos)
                {
                    transform.position = Vector3.zero;
                    AutoSetVelocity();
                }
                SetTimerTarget(0);
            }
        }

    }
    void FixedUpdate()
    {
        // There is no m_NewGameEffect guard here, so any stall starts the countdown of 2 and
        // rerolls the heading.
        if (CheckVelocityZero())
        {
            if (!m_NeedReSetPos)
            {
                m_NeedReSetPos = true;
                SetTimerTarget(2);
            }
            AutoSetVelocity();
        }
        else
        {
            if (m_NeedReSetPos)
            {
                m_NeedReSetPos = false;
            }
        }

        transform.up = _RigidBody.velocity;
    }
}
