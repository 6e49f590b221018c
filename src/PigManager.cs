using UnityEngine;
using System.Collections;

/// <summary>
/// The game's manager: the tabs, the parent pig and the friends, the tabs' managers and the audio.
/// </summary>
public class PigManager : Module
{
	// MODE_2 status, MODE_3 food, MODE_4 collection, MODE_5 setting.
	public enum eTAB
	{
		MAIN	= 0,
		MODE_1,
		MODE_2,
		MODE_3,
		MODE_4,
		MODE_5
	}

	public enum ePIG_EVENT
	{
		NONE	= 0,
		STATUS
	}

	public eTAB _tab = eTAB.MAIN;
	public ePIG_EVENT _event = ePIG_EVENT.NONE;
	public ParentPig _parent_pig = null;
	public BgmManager _bgm = null;
	public StatusManager _status = null;
	public ArrayList _chick = new ArrayList();
	public ArrayList _duck = new ArrayList();
	public ArrayList _rabbit = new ArrayList();
	public ArrayList _penguin = new ArrayList();
	public ArrayList _bambi = new ArrayList();
	public MealTable _food = null;
	public CollectionManager _collection = null;

	public void Skipped()
	{
		// TODO J9
	}

	public void FirstAppearIcon( eTAB tab )
	{
		// TODO J4
	}

	public void AdmissionLittlePig( int no )
	{
		// TODO J4
	}

	public void AdmissionButterfly( int no )
	{
		// TODO J4
	}

	public void AdmissionHiberChicken()
	{
		// TODO J4
	}

	public void AdmissionHiberChick( int no )
	{
		// TODO J4
	}

	public void AdmissionHiberDuck()
	{
		// TODO J4
	}

	public void AdmissionHiberDuckChick( int no )
	{
		// TODO J4
	}

	public void AdmissionHiberRabbit( int no )
	{
		// TODO J4
	}

	public void AdmissionHiberPenguin( int no )
	{
		// TODO J4
	}

	public void AdmissionHiberBambi( int no )
	{
		// TODO J4
	}

	// The current tab's background colour.
	public Color GetBgColor()
	{
		return default(Color);	// TODO J6
	}

	public bool IsRunningFriend()
	{
		return false;	// TODO J6
	}

	public void AudioRestart()
	{
		// TODO J8
	}

	public void AudioStop()
	{
		// TODO J8
	}
}
