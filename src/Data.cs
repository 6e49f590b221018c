using UnityEngine;

/// <summary>
/// The save data: the friendship tree (DataStatus), the settings, the season and the friends' stomachs.
/// </summary>
public class Data : DataStatus
{
	public const int ON = 1;
	public const int OFF = 0;

	// The season unlocks' ids (0-3); NONE until the first one.
	public enum eSEASON
	{
		SPRING	= 0,
		SUMMER,
		AUTUMN,
		WINTER,
		NONE
	}

	// Indexes stomach[] and born[].
	public enum eSON
	{
		PIG		= 0,
		BUTTERFLY,
		CHICK,
		DUCK,
		RABBIT,
		PENGUIN,
		BAMBI
	}

	// The meal table's seven foods, in its order.
	public enum eFOOD_TYPE
	{
		NONE	= 0,
		GRAPE,
		ORANGE,
		BAIT,
		GRASS,
		STRAWBERRY,
		FISH,
		APPLE
	}

	// Indexes the store's language codes and the caption parts.
	public enum eLANG
	{
		EN	= 0,
		JA,
		KO,
		CN
	}

	public int volume = ON;
	public int review = OFF;
	public int recommend = ON;
	public int milk = 0;
	public int sleepiness = 0;
	public eLANG lang = eLANG.EN;
	public eSEASON season = eSEASON.NONE;
	public int[] stomach = new int[7];
	public int[] born = new int[7];
	public GameData.eOPENING opening = GameData.eOPENING.TITLE;	// a fresh save opens with the title
	public int[] food = new int[8];	// ON for an enabled food, by eFOOD_TYPE
	public int happy = 0;	// the happiness total

	// The tree, then the saved values.
	private void Awake()
	{
		InitCharacterData();
		volume = GetInt( "KEY_VOLUME", volume );
		review = GetInt( "KEY_REVIEW", review );
		recommend = GetInt( "KEY_RECOMMEND", recommend );
		lang = (eLANG)GetInt( "KEY_LANG", (int)lang );
		season = (eSEASON)GetInt( "KEY_SEASON", (int)season );
		milk = GetInt( "KEY_MILK", milk );
		sleepiness = GetInt( "KEY_SLEEPINESS", sleepiness );
		opening = (GameData.eOPENING)GetInt( "KEY_OPENING", (int)opening );
		happy = GetInt( "KEY_HAPPY", happy );
		for( int i = 0; i < stomach.Length; i++ ){ stomach[i] = GetInt( "KEY_STOMACH_"+i, stomach[i] ); born[i] = GetInt( "KEY_BORN_"+i, born[i] ); }
		for( int i = 0; i < food.Length; i++ ){ food[i] = GetInt( "KEY_FOOD_"+i, food[i] ); }
	}

	public void SetVolume( int onoff )
	{
		volume = onoff;
	}

	public void SetReview( int onoff )
	{
		review = onoff;
	}

	public void SetRecommend( int onoff )
	{
		recommend = onoff;
	}

	public void SetLang( eLANG l )
	{
		lang = l;
	}

	public void Save()
	{
		PlayerPrefs.SetInt( "KEY_VOLUME", volume );
		PlayerPrefs.SetInt( "KEY_REVIEW", review );
		PlayerPrefs.SetInt( "KEY_RECOMMEND", recommend );
		PlayerPrefs.SetInt( "KEY_LANG", (int)lang );
		PlayerPrefs.SetInt( "KEY_SEASON", (int)season );
		PlayerPrefs.SetInt( "KEY_MILK", milk );
		PlayerPrefs.SetInt( "KEY_SLEEPINESS", sleepiness );
		PlayerPrefs.SetInt( "KEY_OPENING", (int)opening );
		PlayerPrefs.SetInt( "KEY_HAPPY", happy );
		for( int i = 0; i < stomach.Length; i++ ){ PlayerPrefs.SetInt( "KEY_STOMACH_"+i, stomach[i] ); PlayerPrefs.SetInt( "KEY_BORN_"+i, born[i] ); }
		for( int i = 0; i < food.Length; i++ ){ PlayerPrefs.SetInt( "KEY_FOOD_"+i, food[i] ); }
		PlayerPrefs.Save();
	}

	public bool IsMaster( int id, int lv )
	{
		return IsMaster( id, lv, 0 );
	}

	public bool IsMaster( int id, int lv, int node )
	{
		return character[id].node[lv].data[node].state == eSTATE.MASTER;
	}

	// The parent's sleepiness: 0 none; it grows from 1 (over 3 she sleeps deeply).
	public void StartSleepy()
	{
		sleepiness = 1;
	}

	public void Sleepy()
	{
		sleepiness++;
	}

	public void NotSleepy()
	{
		sleepiness = 0;
	}

	// One more of that kind born.
	public void UpdateBorn( eSON son )
	{
		born[(int)son]++;
	}

	public void DecreaseStomach( eSON son )
	{
		if( stomach[(int)son] > 0 ){ stomach[(int)son]--; }
	}

	public void EnableFood( eFOOD_TYPE food )
	{
		this.food[(int)food] = ON;
	}

	public void SetSeason( eSEASON s )
	{
		season = s;
	}

	// The collection opens once the four season nodes (the parent's level 15) are mastered.
	public bool IsValidCollection()
	{
		for( int i = 0; i < character[ID_PIG].node[PIG_SEASON].data.Length; i++ ){ if( !IsMaster( ID_PIG, PIG_SEASON, i ) ){ return false; } }
		return true;
	}
}
