using System;
using System.IO;
using UnityEngine;
using Xunit;

// The board. A ball hits a square, the splash and its cooldown, levels, ball level-ups and the
// prestige restart, on the real scene. The tap is BoardAndPanelsTests.TapHitsTheHoldSquare's.
public class WorldTests : IDisposable
{
    private readonly string m_DataPath = TestGame.Start();

    private WorldRoot World => GameMain.worldRoot;
    private UserData Data => UserData.instance;

    public WorldTests()
    {
        // Let the squares finish their birth animation (full size) before anything hits them.
        PlayerHost.Run("frames 30");
    }

    public void Dispose()
    {
        Directory.Delete(m_DataPath, true);
    }

    private BallBody BuyBall(int index)
    {
        Data.gold = 999;
        Data.goldIndex = 3;
        GameMain.uiMain.GetBallPanel().BallOnClick(index);
        Engine.Frame();
        return World._CurrentBallList[index];
    }

    // The free space right of square 3 (left column), where a ball touches nothing.
    private Vector3 Launch => World._squareParent[3].transform.parent.position + new Vector3(0.9f, 0.05f, 0);

    // Sends the ball from there at square 3 and runs frames until the square has been hit.
    private BlockBody FlyAtSquare(BallParent ball)
    {
        BlockBody target = World._squareParent[3];
        float hp = target._CurrentHP;
        ball.transform.position = Launch;
        ball._RigidBody.velocity = new Vector2(-ball._Force, 0.4f);
        for (int i = 0; i < 30 && target._CurrentHP == hp; i++)
        {
            Engine.Frame();
        }
        return target;
    }

    [Fact]
    public void ABallTakesItsDamageOffASquareAndPaysIt()
    {
        BallBody ball = BuyBall(1);
        Assert.Equal(1f, ball._Damage);
        float gold = GameMain.instance._CurrentGold;

        BlockBody square = FlyAtSquare(ball);
        Assert.Equal(4f, square._CurrentHP);
        Assert.Equal(gold + 1f, GameMain.instance._CurrentGold);
        Assert.Equal(1f, World._CurrentHitDamage);

        // A new heading points anywhere around the ball, not only away from the world origin.
        ball.transform.position = new Vector3(2, 2, 0);
        int back = 0;
        for (int i = 0; i < 40; i++)
        {
            ball.AutoSetVelocity();
            back += ball._RigidBody.velocity.x < 0 ? 1 : 0;
        }
        Assert.InRange(back, 1, 39);
    }

    [Fact]
    public void BigBallSplashesWithinItsRadiusOnceEvery02Seconds()
    {
        BigBallBody big = UnityEngine.Object.Instantiate(GameMain.instance._BigBallBody, Launch, Quaternion.identity);
        big._Damage = 50;
        big.SetBallSize(GameResInfo.instance.BigBallBodyData[0].size);
        Engine.Frame();
        BlockBody struck = FlyAtSquare(big);
        Assert.True(struck._IsDie);

        int inside = 0;
        int outside = 0;
        foreach (BlockBody square in World._squareParent)
        {
            float distance = Vector2.Distance(big.transform.position, square.transform.parent.position);
            if (square == struck || Mathf.Abs(distance - big.Radius) < 0.2f)
            {
                continue;
            }
            if (distance < big.Radius)
            {
                inside++;
                Assert.True(square._CurrentHP < 5f);
            }
            else
            {
                outside++;
                Assert.Equal(5f, square._CurrentHP);
            }
        }
        Assert.True(inside > 0 && outside > 0);

        // The cooldown: a second splash within 0.2 s is ignored.
        BlockBody splashed = World._squareParent[5];
        splashed.TirggerCastAge(2, 0, 2f, 0f);
        splashed.TirggerCastAge(2, 0, 2f, 0f);
        Assert.Equal(3f, splashed._CurrentHP);
        Assert.True(splashed.HitDelay.HasTarget());
        PlayerHost.Run("wait 0.25");
        Assert.False(splashed.HitDelay.HasTarget());
        splashed.TirggerCastAge(2, 0, 2f, 0f);
        Assert.Equal(1f, splashed._CurrentHP);
    }

    [Fact]
    public void LevelGoesUpOnlyWhenEverySquareIsDead()
    {
        for (int i = 1; i < World._squareParent.Count; i++)
        {
            World._squareParent[i].HitCast(999, 3);
        }
        World.CheckLevel();
        Assert.Equal(1, Data.level);

        World._squareParent[0].HitCast(999, 3);
        World.CheckLevel();

        Assert.Equal(2, Data.level);
        Assert.Equal(0f, World._CurrentHitDamage);
        Assert.All(World._squareParent, s => Assert.True(s.gameObject.activeSelf && !s._IsDie && s._CurrentHP > 5f));
    }

    [Fact]
    public void BallLevelUpWritesBackAndNewGameSendsTheBallsAway()
    {
        BallBody ball = BuyBall(2);
        float damage = Data.currentBallDamage[2];
        float cost = Data.currentBallCost[2];
        World.BallLevelUp(2);
        Assert.Equal(2, Data.currentBallLevel[2]);
        Assert.Equal(damage * 1.07f, Data.currentBallDamage[2], 3);
        Assert.Equal(cost * 1.1f, Data.currentBallCost[2], 3);
        Assert.Equal(ball._Damage, Data.currentBallDamage[2]);

        // Prestige from level 2 with a square half broken.
        foreach (BlockBody square in World._squareParent)
        {
            square.HitCast(999, 3);
        }
        World.CheckLevel();
        World._squareParent[2].HitCast(3, 0);
        Assert.Equal(2, Data.level);

        GameMain.uiMain.GetBigBallPanel().CreateNewGame();

        Assert.True(ball.m_NewGameEffect);
        Assert.All(World._CurrentBallList, b => Assert.True(b == null));
        Assert.Equal(1, Data.level);
        Assert.All(World._squareParent, s => Assert.Equal(5f, s._CurrentHP));
        // The shrink keeps its own 3 to 7 s; the still ball is not taken for a stalled one.
        PlayerHost.Run("frames 3");
        Assert.InRange(ball.m_Timer.target, 3f, 7f);
        Assert.False(ball.m_NeedReSetPos);
        PlayerHost.Run("wait 10");
        Assert.True(ball == null);
    }
}
