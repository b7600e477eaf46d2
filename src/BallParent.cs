/*
 * Holds state and behaviour shared by both ball kinds: component references, speed, and level,
 * damage and cost each kept as a float with an index. Awake fills in missing components and, for
 * big balls, the damage radius. Velocity is always set at magnitude _Force. Collisions damage
 * blocks, spread damage for big balls, and after repeated misses aim the ball at a live square.
 */
using UnityEngine;
using System;

public class BallParent : MonoBehaviour
{

    public int _BallID;
    public bool _IsBigBall;
    [Header("Component")]
    public Rigidbody2D _RigidBody;
    public SpriteRenderer _Sprite;
    public CircleCollider2D _CCollider;
    public CircleCollider2D _CTCollider;
    public bool _CTColliderBool;
    public float _Force;

    [Header("Attribute")]
    public int _Level = 1;
    public float _Damage
    {
        get { return _damage; }
        set { _damage = value; }
    }
    private float _damage = 1;


    private int _damageindex;
    public int _DamageIndex
    {
        get { return _damageindex; }
        set { _damageindex = value; }
    }

    public float _Cost
    {
        get { return _cost; }
        set { _cost = value; }
    }
    private float _cost = 1;

    private int _costindex;
    public int _CostIndex
    {
        get { return _costindex; }
        set { _costindex = value; }
    }

    public float Radius;
    public Transform m_TarGet;
    public GameBasic.TimeCounter m_Timer = new GameBasic.TimeCounter();

    private float thisx;
    private float thisy;
    private Vector2 _CurrentDir;
    private int _NotHitCount;
    public Collision2D _HitOther;
    public bool m_NeedReSetPos;
    private object[] massage = new object[2];
    public GameBasic.TimedAction m_AutoShootTimed;
    private Vector2 radiusDistance;
    private float distance;
    void Awake()
    {
        if (_RigidBody == null)
        {
            _RigidBody = GetComponent<Rigidbody2D>();
        }
        if (_CCollider == null)
        {
            _CCollider = GetComponent<CircleCollider2D>();
        }
        if (_Sprite == null)
        {
            _Sprite = GetComponent<SpriteRenderer>();
        }
        if (_IsBigBall)
        {
            Radius = GameResInfo.instance.BigBallBodyData[_BallID].damageRadius;
            if (_CTCollider == null)
            {
                // The second CircleCollider2D is a big ball's damage-area collider. It starts at
                // radius 0 here, and BigBallBody.Start widens it.
                _CTCollider = GetComponents<CircleCollider2D>()[1];
                _CTCollider.radius = 0;
            }
        }
        SetTimerTarget(0);
    }
    /// <summary>
    /// Setting a target also restarts the count. The stall reset and BallBody's new-game effect
    /// share this one timer.
    /// </summary>
    public void SetTimerTarget(float target)
    {
        m_Timer.SetTarget(target);
        m_Timer.Start();
    }
    public void AutoSetVelocity()
    {
        thisx = transform.position.x;
        thisy = transform.position.y;
        // The random point lies within ±1 of the position, and its direction from the ball becomes
        // the heading, so any direction can come up. Speed is always _Force.
        _CurrentDir = new Vector2(UnityEngine.Random.Range(thisx - 1, thisx + 1), UnityEngine.Random.Range(thisy - 1, thisy + 1));
        _CurrentDir = (_CurrentDir - new Vector2(thisx, thisy)).normalized;
        _RigidBody.velocity = _CurrentDir * _Force;
    }
    public void ReSetVelocity()
    {
        if (CheckVelocityZero())
        {
            AutoSetVelocity();
        }
    }
    public bool CheckVelocity()
    {
        if ((_RigidBody.velocity.x > -0.2f) && (_RigidBody.velocity.x < 0.2f))
        {
            return true;
        }
        else if ((_RigidBody.velocity.y > -0.2f) && (_RigidBody.velocity.y < 0.2f))
        {
            return true;
        }
        return false;
    }
    public bool CheckVelocityZero()
    {
        if ((_RigidBody.velocity.x > -0.1f) && (_RigidBody.velocity.x < 0.1f))
        {
            return true;
        }
        else if ((_RigidBody.velocity.y > -0.1f) && (_RigidBody.velocity.y < 0.1f))
        {
            return true;
        }
        return false;
    }
    void TargetShoot()
    {
        Vector3 _TargetDir;
        _TargetDir = GetOneTarget() - transform.position;
        _TargetDir = (_TargetDir).normalized;
        _RigidBody.velocity = _TargetDir * _Force;
    }
    public void TargetShoot(Vector3 targetpos)
    {
        Vector3 _TargetDir;
        _TargetDir = targetpos - transform.position;
        _TargetDir = (_TargetDir).normalized;
        _RigidBody.velocity = _TargetDir * _Force;
    }
    /// <summary>
    /// Returns the first square that is not dead. When none is left it returns the ball's own
    /// position, so TargetShoot gets a zero direction and a zero velocity, which the stall check
    /// then picks up.
    /// </summary>
    Vector3 GetOneTarget()
    {
        for (int i = 0; i < GameMain.worldRoot._squareParent.Count; i++)
        {
            if (!GameMain.worldRoot._squareParent[i]._IsDie)
            {
                return GameMain.worldRoot._squareParent[i].transform.position;
            }
        }
        return transform.position;

    }
    void OnCollisionEnter2D(Collision2D other)
    {
        _HitOther = other;
        // Objects on layer 10 are read as BlockBody and take one hit of this ball's damage and
        // index.
        if (other.gameObject.layer == 10)
        {
            BlockBody hitother = other.transform.GetComponent<BlockBody>();
            hitother.HitCast(_damage, _damageindex);
            // A big ball also passes its damage, Radius and a distance to each square's parent on
            // to every live square through TirggerCastAge. The square whose m_CCollider is the
            // collider just hit is skipped, so it is not hit twice.
            if (_IsBigBall)
            {
                for (int i =0; i<GameMain.worldRoot._squareParent.Count; i++)
                {
                    if (!GameMain.worldRoot._squareParent[i]._IsDie)
                    {
                        radiusDistance = transform.position- GameMain.worldRoot._squareParent[i].transform.position;
                        distance = Vector2.Distance(transform.position, GameMain.worldRoot._squareParent[i].transform.parent.position);
                        if (_HitOther.collider != GameMain.worldRoot._squareParent[i].m_CCollider)
                        {
                            GameMain.worldRoot._squareParent[i].TirggerCastAge(_damage, _damageindex, Radius, distance);
                        }
                    }
                }
            }
            _NotHitCount = 0;
            if (!_IsBigBall)
            {
                AutoSetVelocity();
            }
        }
        else
        {
            // Each non-block contact counts as a miss, and the threshold is drawn anew each time
            // from 4 to 8. A retarget becomes possible after 4 misses and happens on every contact
            // from 8 until a block is hit.
            _NotHitCount += 1;
            if (_NotHitCount >= UnityEngine.Random.Range(4, 9))
            {
                TargetShoot();
            }
            // Renormalizing restores the speed to _Force after the physics response. A regular
            // ball needs this only here, since AutoSetVelocity already sets it on block hits.
            if (!_IsBigBall)
            {
                _RigidBody.velocity = _RigidBody.velocity.normalized * _Force;
            }

        }
        if (_IsBigBall)
        {
            _RigidBody.velocity = _RigidBody.velocity.normalized * _Force;
        }
    }
}
