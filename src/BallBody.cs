/*
 * Runs one ball in play. Start sets its speed from the game data and launches it. UpdateBallInfo
 * recomputes level, damage and cost from the saved user values. FixedUpdate flags a stalled ball
 * and rerolls its heading; if the flag is still set when the shared m_Timer reaches its target,
 * Update moves the ball to the world origin and relaunches it. With m_NewGameEffect set, the same
 * timer drives a shrink toward the screen center instead, which ends in Destroy.
 */
using UnityEngine;

public class BallBody : BallParent
{
    [Header ("Individual")]
    private float _BallSize;
    private TrailRenderer m_BallEffect;
    [Header("Is NewGameEffect")]
    public bool m_NewGameEffect;
    private Vector3 oneSetPos;
    private Vector3 oneSetSize;
    private Vector2 m_BallPos = Vector2.zero;
    private Vector3 m_Center;

    void Start()
    {
        SetTimerTarget(0);
        if (_CCollider == null && !_IsBigBall)
        {
            _CCollider = transform.GetComponent<CircleCollider2D>();
        }
        if (_IsBigBall)
        {
            // _Force is the speed for every later AutoSetVelocity and TargetShoot call. It is
            // doubled while SpeedDoubleTime is above zero, so a data speed of 5 becomes 10.
            _Force = UserData.instance.SpeedDoubleTime > 0 ? GameResInfo.instance.BigBallBodyData[_BallID].speed * 2 : GameResInfo.instance.BigBallBodyData[_BallID].speed;
        }
        else
        {
            _Force = UserData.instance.SpeedDoubleTime > 0 ? GameResInfo.instance.BallBodyData[_BallID].speed * 2 : GameResInfo.instance.BallBodyData[_BallID].speed;
            m_BallEffect = Resources.Load<TrailRenderer>("Prefabs/BallTrail/trail_Rocket_" + _BallID);
            if (m_BallEffect != null)
            {
                TrailRenderer fab = Instantiate(m_BallEffect, transform.position, transform.rotation);
                fab.sortingOrder = -1;
                fab.transform.parent = transform;
                fab.transform.localScale = Vector3.one;
            }
        }
        // The launch has to come after _Force is set, because AutoSetVelocity scales the random
        // heading by it.
        AutoSetVelocity();
        AutoShoot(UserData.instance.AutoATKTime > 0);
        m_Center = GameMain.uiMain._ScreenCenter.position;
    }
    /// <summary>
    /// Starts from the UserData values for this ID and scales damage and cost by one step. Each
    /// float stays paired with its index, and GetIndex receives the scaled product before AsFloat
    /// overwrites it.
    /// </summary>
    public void UpdateBallInfo()
    {

        _Level = UserData.instance.currentBallLevel[_BallID];
        _Damage = UserData.instance.currentBallDamage[_BallID];
        _DamageIndex = UserData.instance.currentBallDamageIndex[_BallID];
        _Cost = UserData.instance.currentBallCost[_BallID];
        _CostIndex = UserData.instance.currentBallCostIndex[_BallID];

        // For IDs 2 to 5 at level 1, the cost is replaced by a fixed base before the 1.1 step
        // below. ID 3, for example, becomes 1.8 with index 1, then 1.98.
        if(_BallID >1 && _BallID <6)
        {
			if(UserData.instance.currentBallLevel [_BallID] == 1) {
				switch (_BallID) {
				case 2:
					_Cost = 300;
					_CostIndex = 0;
					break;
				case 3:
					_Cost = 1.8f;
					_CostIndex = 1;
					break;
				case 4:
					_Cost = 10.8f;
					_CostIndex = 1;
					break;
				case 5:
					_Cost = 64.8f;
					_CostIndex = 1;
					break;
				}
			}




        }

        if (_BallID == 1)
        {
            if (_Level <= 62)
            {
                _Damage = _Level;
            }
            else
            {
                _Damage *= Mathf.Exp(0.0675f);
                _DamageIndex = MathfExpand.GetIndex(_Damage, _DamageIndex);
                _Damage = MathfExpand.AsFloat(_Damage);
            }

            // For levels up to 3 the cost is rebuilt from the formula. Level 2 gives
            // 9.0939·e^0.1906 ≈ 11.00, which the step below raises to about 12.10. Level 1 ends at
            // 0.
            if (_Level <= 3)
            {
                _Cost = 9.0939f * Mathf.Exp(_Level * 0.0953f);
            }

            if (_Level < 2)
            {
                _Cost = 0;
            }
            else
            {
                _Cost *= Mathf.Exp(0.0953f);
                _CostIndex = MathfExpand.GetIndex(_Cost, _CostIndex);
                _Cost = MathfExpand.AsFloat(_Cost);
            }
        }
        else
        {
            // Every other ID grows damage by 7% and cost by 10% per call, so a damage of 50
            // becomes 53.5.
            _Damage *= 1.07f;
            _DamageIndex = MathfExpand.GetIndex(_Damage, _DamageIndex);
            _Damage = MathfExpand.AsFloat(_Damage);

            _Cost *= 1.1f;
            _CostIndex = MathfExpand.GetIndex(_Cost, _CostIndex);
            _Cost = MathfExpand.AsFloat(_Cost);
        }

        _BallSize = GameResInfo.instance.BallBodyData[_BallID].size;

        SetBallSize(_BallSize);
    }
    public void SetBallSize(float size)
    {
        transform.localScale = new Vector3(size, size, 1);
    }
    void Update()
    {
        if (m_NewGameEffect)
        {
            // At the start of the effect the ball leaves physics, loses its collider and draws
            // behind other sprites. It also gets a timer target of 3 to 7, because the integer
            // Range excludes 8.
            if (!m_Timer.HasTarget())
            {
                SetTimerTarget(Random.Range(3, 8));
                _RigidBody.simulated = false;
                _RigidBody.velocity = Vector2.zero;
                _CCollider.enabled = false;
                _Sprite.sortingOrder = -1;
                oneSetPos = transform.position;
                oneSetSize = _Sprite.transform.localScale;
            }
            if (m_Timer.HasTarget() && !m_Timer.ReachTarget())
            {
                m_Timer.Update();
                // Each frame lerps from the current color, scale and position by the timer's
                // completion, so the approach speeds up as completion grows.
                _Sprite.color = Color.Lerp(_Sprite.color, Color.gray, m_Timer.Completion);
                _Sprite.transform.localScale = Vector3.Lerp(_Sprite.transform.localScale, Vector3.zero, m_Timer.Completion);
                transform.position = Vector2.Lerp(transform.position, m_Center, m_Timer.Completion);
            }
            if (m_Timer.HasTarget() && m_Timer.ReachTarget())
            {
                SetTimerTarget(0);
            }
            if (Vector2.Distance(transform.position, m_Center) <0.1f)
            {
                Destroy(gameObject);
            }
        }
        // FixedUpdate sets this flag and clears it as soon as the ball moves again. Only a stall
        // that lasts until the timer reaches its target sends the ball to the origin with a fresh
        // launch.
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
        if (m_AutoShootTimed != null)
        {
            m_AutoShootTimed.Update();
        }
    }
    void FixedUpdate()
    {
        // This also fires for fast motion along one axis, since only one component has to be under
        // 0.1. A ball shrinking away for a new game stands still on purpose and is not stalled.
        if (!m_NewGameEffect && CheckVelocityZero())
        {
            if (!m_NeedReSetPos)
            {
                m_NeedReSetPos = true;
                // The countdown of 2 starts only on the first stalled step. Later stalled steps
                // keep rerolling the heading without restarting it.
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
    public void AutoShoot(bool onoff)
    {
        if (onoff)
        {
            m_AutoShootTimed = new GameBasic.TimedAction(() => { TargetShoot(GameMain.worldRoot.GetLifeSquarePos()); }, 0.2f, 0.2f, null, null);
        }
        else
        {
            m_AutoShootTimed = null;
        }
    }
}
