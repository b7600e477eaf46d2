/*
 * Serializable records for configuration data: ball types, shop offers, timed gains, language
 * strings and company entries. Large amounts are stored as a float plus an index, the
 * value-and-thousands form MathfExpand handles.
 */
using UnityEngine;

[System.Serializable]
public class BallBodyData {

	public int id;				//id
	public string cnname;
	public string enname;
	public bool islock;			//是否锁住
	public float size;			//体积
	public float speed;			//移动速度
	public float damage;		//伤害
	public float cost;			//消耗金币
	/// <summary>
	/// Pairs with damage; the index counts steps of 1000, so damage 2.5 with index 1 means 2500.
	/// </summary>
	public int damageindex;
	public int costindex;
}

[System.Serializable]
public class BigBallBodyData {

	public int  id;
	public bool islock;
	public string cnname;		//中文名字
	public string enname;       //英文名字
	public float size;			//体积
	public float speed;			//移动速度
	public float damage;		//伤害
	public float cost;			//消耗金币,解锁价格
	public int needlevel;		//解锁需要等级
	public float damageRadius;	//伤害范围
	public int damageindex;
	public int costindex;
}

/// <summary>
/// MathfExpand.AsForFloat stops raising an index once it reaches the number of these entries.
/// </summary>
[System.Serializable]
public class CompanyData {

	public int id;
	public string company;
}


[System.Serializable]
public class GameLanguageData{

	/// <summary>
	/// Lookup key; Cn and En hold the text for each language.
	/// </summary>
	public string id;
	public string Cn;
	public string En;
}



[System.Serializable]
public class ShopInfo {

	public int id;
	public string content;
	public string pricetext;
	public int multiple;
	public int price;
}

[System.Serializable]
public class GainInfo {

	public int id;
	public string cnname;
	public string enname;
	public string buttext;		//按钮上的提示文字
	public float value;			//持续秒数
}
