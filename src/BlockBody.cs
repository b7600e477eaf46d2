/*
 * Handles a destructible block whose hit points are stored as a value plus an index of thousands,
 * the form MathfExpand works with. Direct hits go through HitCast and area hits through
 * TirggerCastAge. Both clamp the damage to the remaining hit points, scale it by the player's
 * multipliers, credit the world hit total and the gold, and subtract it. When the hit points reach
 * zero they play the blast effect, call CheckDie and deactivate the object. After every hit the
 * label, the hue from ColorHSV and the top panel are refreshed; regular blocks reset in OnEnable
 * and bosses through BossEnable.
 */
using UnityEngine;



public class BlockBody : BlockParent
{
    float damage;
    int damageindex;

  float Damage;
  int DamageIndex;

    float Radius;
    float distance;
    float rangedamage ;

    void Start()
    {
        // On first activation Unity runs OnEnable before Start, so this branch overwrites the
        // hit-point text set there with the fixed hint label and tip color.
        if (m_IsTipsSquaer)
        {
            _HPText.text = "Hold";
            _HPText.characterSize = 0.015f;
            m_SpriteRenderer.color = m_TipsColor;
            m_IsTipsSquaer = false;
        }
        else
        {
            _HPText.text = GameMain.instance.GetCompanyStr(_CurrentHP,_CurrentHPIndex);

        }

        HitDelay.Start();
    }

    private void OnEnable()
    {
        // Bosses skip the reset here; their hit points are set by BossEnable instead.
        if (m_IsBoss) 
            return;
        SetTimerTarget(0.3f);

        m_IsPlay = true;
        m_IsBirth = true;
        ReSetStartHP();
        SetStartColor();
        _HPText.text = GameMain.instance.GetCompanyStr(_CurrentHP, _CurrentHPIndex);
    }

	/// <summary>
	/// Boss counterpart of OnEnable: start and current hit points come from the saved boss value
	/// and index rather than from ReSetStartHP.
	/// </summary>
	public void BossEnable()
	{
		SetTimerTarget (0.3f);

		m_IsPlay = true;
		m_IsBirth = true;

		_StartHP = userdata.m_BossHP;//浮点型数字部分
		_StartHPIndex = userdata.m_BossHPIndex;

		_CurrentHP = _StartHP;
		_CurrentHPIndex = _StartHPIndex;
		SetStartColor();
		_HPText.text = GameMain.instance.GetCompanyStr(_CurrentHP, _CurrentHPIndex);
	}



    public void HitCast(float damage, int damageindex)
    {
        // A block already below 1 is only marked dead and the hit does nothing else, so no gold or
        // hit damage is credited.
        if (_CurrentHP < 1f)
        {
            _CurrentHP = 0f;
            _IsDie = true;
            return;
        }



        // Clamp: when the hit is at least the remaining hit points, the hit points themselves are
        // used, e.g. a (500,1) hit on a (2,1) block counts as (2,1).
        Damage = MathfExpand.Compare(damage, damageindex, _CurrentHP, _CurrentHPIndex) ? _CurrentHP : damage;

        DamageIndex = MathfExpand.Compare(damage, damageindex, _CurrentHP, _CurrentHPIndex) ? _CurrentHPIndex : damageindex;

        //temporaryMultiple
        Damage *= (1 + userdata.temporaryMultiple + userdata.currentMultiple);

        // The multiplier is applied after clamping, so Damage can now exceed the remaining hit
        // points. GetIndex raises the index once when the product reaches 1000 and AsFloat below
        // divides the value once to match: (800,1) times 3 is 2400, index 2, value 2.4.
        DamageIndex = MathfExpand.GetIndex(Damage, DamageIndex);

        // Above 996 the factor is at least 998, so AsForFloat keeps dividing by 1000 as often as
        // needed instead of the single step of AsFloat.
        if (userdata.currentMultiple> 996)
        {
            Damage = MathfExpand.AsForFloat(Damage, DamageIndex);
            DamageIndex = MathfExpand.MathfForIndex;
        }
        else
        {
            Damage = MathfExpand.AsFloat(Damage);
        }



        // The world hit total grows only by the smaller of the damage and the remaining hit
        // points, while the gold below takes the full multiplied damage. ADD returns just the
        // value and leaves the index in ADDIndex, which is read right after each call.
        GameMain.worldRoot._CurrentHitDamage = MathfExpand.ADD(GameMain.worldRoot._CurrentHitDamage, GameMain.worldRoot._CurrentHitDamageIndex, MathfExpand.Compare(_CurrentHP, _CurrentHPIndex, Damage, DamageIndex) ? Damage : _CurrentHP, MathfExpand.Compare(_CurrentHP, _CurrentHPIndex, Damage, DamageIndex) ? DamageIndex : _CurrentHPIndex);

        GameMain.worldRoot._CurrentHitDamageIndex = MathfExpand.ADDIndex;



        GameMain.instance._CurrentGold = MathfExpand.ADD(GameMain.instance._CurrentGold, GameMain.instance._CurrentGoldIndex, Damage, DamageIndex);


        GameMain.instance._CurrentGoldIndex = MathfExpand.ADDIndex;


        // SUB gives only the value; CheckNum then borrows one step of 1000 when it drops below 1,
        // e.g. (1.2,2) minus (1.0,2) leaves 0.2, which becomes 200 at index 1, and MathfSUBIndex
        // carries that index.
        _CurrentHP = MathfExpand.SUB(_CurrentHP, _CurrentHPIndex, Damage, DamageIndex);

        _CurrentHP = MathfExpand.CheckNum(_CurrentHP,_CurrentHPIndex);

        _CurrentHPIndex = MathfExpand.MathfSUBIndex; 
        

        // Any value still under 1 here, including a negative result, ends the block.
        if (_CurrentHP < 1f)
        {

            _CurrentHP = 0f;

            _SquareBoomEffect.Play();

            _IsDie = true;
            CheckDie();
            
            
            
            
            // Tip progress counter: the first kill moves it from 0 to 1 and enlarges the label; a
            // kill while it stands at 3 closes the tips panel and moves it to 4.
            if (userdata.adoptTipsIndex == 0)
            {
                userdata.adoptTipsIndex += 1;
                _HPText.characterSize = 0.02f;
            }
            if(userdata.adoptTipsIndex == 3){
                
            GameMain.uiMain.m_Tips.CloseTips();
            userdata.adoptTipsIndex += 1;
            
            }
            
            
            
            gameObject.SetActive(false);
        }
        // The click effect plays once per flagged hit and the flag is then cleared.
        if (m_IsClickHit)
        {
            m_ClickHitEffect.Play();
            m_IsClickHit = false;
        }


         




        PlayAnimation(0.2f);

        _HPText.text = GameMain.instance.GetCompanyStr(_CurrentHP, _CurrentHPIndex);
         

         // CompareMax scales the current hit points to the start index to give the remaining
         // fraction as the hue position: start (5,2) and current (500,1) give 0.5 / 5 = 0.1.
         m_SpriteRenderer.color = ColorHSV.ChangeColorHSV(MathfExpand.CompareMax(_CurrentHP, _CurrentHPIndex,_StartHPIndex) / _StartHP);

         

        GameMain.uiMain.UpdateTopPanelInfo();


    }
    
    /// <summary>
    /// Area damage falls off linearly with distance: 100 at radius 4 and distance 1 gives 75, and
    /// beyond the radius nothing happens. Unlike HitCast there is no early dead check, click effect
    /// or tip handling.
    /// </summary>
    public void TirggerCastAge(float damage, int damageindex, float Radius, float distance)
    {
        if (distance > Radius)
            return;

        //根据与被攻击者的距离来衰减伤害
        rangedamage = damage * (Radius - distance) / Radius;
        
        //防止出现意外，导致伤害连1都没有
        if (MathfExpand.Compare(1,0,rangedamage,damageindex))
        {
            // Reached only when damageindex is 0 and the falloff result is 1 or less; a higher
            // index always passes this check.
            rangedamage = 0f;
            return;
        }

        // Throttle: while HitDelay has a target the hit is ignored; otherwise a 0.2 target is set
        // and started and this hit goes through.
        if (!HitDelay.HasTarget())
        {
            HitDelay.SetTarget(0.2f);
            HitDelay.Start();
        }
        else
        {
            return;
        }

        //在地图中伤害的是血量比较小的居多

        Damage = MathfExpand.Compare(_CurrentHP, _CurrentHPIndex, rangedamage, damageindex) ? rangedamage : _CurrentHP;

        // Same clamp as HitCast with the comparison reversed, so the smaller of hit points and
        // falloff damage is used; the falloff keeps the incoming damageindex.
        DamageIndex = MathfExpand.Compare(_CurrentHP, _CurrentHPIndex, rangedamage, damageindex) ? damageindex : _CurrentHPIndex;

        Damage *= (1 + userdata.temporaryMultiple + userdata.currentMultiple);

        DamageIndex = MathfExpand.GetIndex(Damage, DamageIndex);

        if (userdata.currentMultiple > 996)
        {
            Damage = MathfExpand.AsForFloat(Damage, DamageIndex);
            DamageIndex = MathfExpand.MathfForIndex;
        }
        else
        {
            Damage = MathfExpand.AsFloat(Damage);
        }



        // From here the steps match HitCast: the hit total gets the smaller amount, gold the full
        // amount, and ADDIndex is read after each ADD.
        GameMain.worldRoot._CurrentHitDamage = MathfExpand.ADD(GameMain.worldRoot._CurrentHitDamage, GameMain.worldRoot._CurrentHitDamageIndex, MathfExpand.Compare(_CurrentHP, _CurrentHPIndex, Damage, DamageIndex) ? Damage : _CurrentHP, MathfExpand.Compare(_CurrentHP, _CurrentHPIndex, Damage, DamageIndex) ? DamageIndex : _CurrentHPIndex);

        GameMain.worldRoot._CurrentHitDamageIndex = MathfExpand.ADDIndex;



        GameMain.instance._CurrentGold = MathfExpand.ADD(GameMain.instance._CurrentGold, GameMain.instance._CurrentGoldIndex, Damage, DamageIndex);


        GameMain.instance._CurrentGoldIndex = MathfExpand.ADDIndex;


        _CurrentHP = MathfExpand.SUB(_CurrentHP, _CurrentHPIndex, Damage, DamageIndex);

        _CurrentHP = MathfExpand.CheckNum(_CurrentHP, _CurrentHPIndex);

        _CurrentHPIndex = MathfExpand.MathfSUBIndex;


        if (_CurrentHP < 1f)
        {
            _CurrentHP = 0f;
            _SquareBoomEffect.Play();

            _IsDie = true;

            CheckDie();

            gameObject.SetActive(false);
        }



        PlayAnimation(0.2f);

        _HPText.text = GameMain.instance.GetCompanyStr(_CurrentHP, _CurrentHPIndex);


        m_SpriteRenderer.color = ColorHSV.ChangeColorHSV(MathfExpand.CompareMax(_CurrentHP, _CurrentHPIndex, _StartHPIndex) / _StartHP);



        GameMain.uiMain.UpdateTopPanelInfo();




    }

   

}
