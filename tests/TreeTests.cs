/*
 * Tests the friendship tree in two ways: through taps on the running status tab, and directly on a
 * Data component built from a prepared save. Master returns sUNLOCK entries, and Kinds flattens
 * them into one string. NoErrorsIn lets a test fail only on exceptions raised in the classes it
 * names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using U = DataStatus.sUNLOCK;

// The friendship tree, its status tab, its handlers' targets and the happiness per cycle.
public class TreeTests
{
	// Fails on an exception thrown in one of the given classes; others may throw.
	public static void NoErrorsIn( params string[] classes )
	{
		// The first stack frame outside System and UnityEngine decides which class threw, and that
		// frame is the failure message. If every frame is in those namespaces, First throws
		// instead.
		foreach( Exception e in Engine.Errors )
		{
			string top = e.StackTrace.Split( '\n' ).First( l => !l.Contains( " System." ) && !l.Contains( " UnityEngine." ) );
			Assert.True( !classes.Any( c => top.Contains( " " + c + "." ) ), top );
		}
	}

	static Data NewData( params (string key, int value)[] save )
	{
		// Reset and clearing come first, so keys from an earlier test never leak into this save.
		Engine.Reset();
		PlayerPrefs.Load( null );
		PlayerPrefs.DeleteAll();
		foreach( var kv in save ){ PlayerPrefs.SetInt( kv.key, kv.value ); }
		// Data is added only after the keys are written, because the tests read its fields
		// straight away.
		return new GameObject( "Manager" ).AddComponent<Data>();
	}

	static string Kinds( ArrayList list )
	{
		// An entry with a callback shows as the method name, and any other shows as
		// type:id_lv_node, for example UNLOCK:0_0_1 or LEVEL_UP:0_1_-1.
		return string.Join( " ", list.Cast<U>().Select( u => u.callback != null ? u.callback.Method.Name : u.type + ":" + u.id + "_" + u.lv + "_" + u.node ) );
	}

	[Theory]
	[InlineData( 500, 1, true, true )]
	[InlineData( 500, 0, true, false )]
	[InlineData( 499, 1, false, false )]
	public void TheStatusTabMastersACoveredNodeAndRunsItsHandler( int happy, int volume, bool mastered, bool playing )
	{
		// 499 happiness leaves 0_1_0 at state 1 with no unlock key, while 500 masters it and
		// unlocks 0_2_0. The volume only decides whether the BGM plays.
		PigManager pm = Game.Start( new Dictionary<string, int>{ { "KEY_OPENING", 0 }, { "KEY_HAPPY", happy }, { "KEY_VOLUME", volume }, { "KEY_STATE_0_1_0", 1 } } );
		Game.Tap( "UI/Icon_MODE_2" );
		Game.Tap( "Status/Character_0" );
		Game.Tap( "Status/Level_1" );
		Game.Tap( "Status/Node_0" );
		Assert.Equal( PigManager.ePIG_EVENT.STATUS, pm._event );
		Assert.Equal( mastered ? 2 : 1, PlayerPrefs.GetInt( "KEY_STATE_0_1_0" ) );
		Assert.Equal( mastered, PlayerPrefs.HasKey( "KEY_UNLOCK_0_2_0" ) );
		Assert.Equal( playing, Game.Find<AudioSource>( "BGM" ).isPlaying );
		Assert.Equal( mastered, data.MASTER_DATA.IsMaster( 0, 1, 0 ) );
		Assert.Equal( new[]{ 6, 6, 5, 4, 7, 3 }, new[]{ pm._chick, pm._duck, pm._butterfly, pm._rabbit, pm._penguin, pm._bambi }.Select( l => l.Count ) );
		NoErrorsIn( "Data", "DataStatus", "StatusManager", "BgmManager", "PigManager" );
	}

	[Fact]
	public void AHandlerThatHoldsTheWalkGoesOnAtTheNextTapAndNothingRunsTwice()
	{
		List<string> log = new List<string>();
		Game.Start( new Dictionary<string, int>{ { "KEY_OPENING", 0 }, { "KEY_HAPPY", 100 } } );
		Debug.Sink = log.Add;
		Game.Tap( "UI/Icon_MODE_2" );
		Game.Tap( "Status/Node_0" );
		// Here held counts the log lines written when the first tap stops. Two of those lines are
		// unlocks.
		int held = log.Count;
		Game.Tap( "Status/Node_1" );
		Game.Tap( "Status/Node_0" );
		// The sink is restored before the assertions, because a failing assertion would skip this
		// line.
		Debug.Sink = Console.WriteLine;
		List<string> walk = log.Where( l => l.StartsWith( "unlock" ) ).ToList();
		// Across all three taps each unlock is logged once, so resuming never replays the handlers
		// that already ran.
		Assert.Equal( new[]{ "unlock MasterParentPigNewStand", "unlock MasterParentPigStandup", "unlock UNLOCK 0_0_1", "unlock UNLOCK 0_0_2" }, walk );
		Assert.Equal( 2, log.Take( held ).Count( l => l.StartsWith( "unlock" ) ) );
		Assert.Equal( 2, PlayerPrefs.GetInt( "KEY_STATE_0_0_0" ) );
		Assert.Equal( 1, PlayerPrefs.GetInt( "KEY_STATE_0_0_1" ) );	// the resuming tap masters nothing
		NoErrorsIn( "Data", "DataStatus", "StatusManager", "PigManager" );
	}

	[Fact]
	public void EveryCharacterLevelAndNodeHasAButtonAndOnlyTheShownCharactersLevelsShow()
	{
		// Huge happiness lets any tapped node be mastered, so 0_2_5 and 5_0_0 must each go from
		// state 1 to 2.
		Transform status = Game.Start( new Dictionary<string, int>{ { "KEY_OPENING", 0 }, { "KEY_HAPPY", 100000 }, { "KEY_STATE_0_2_5", 1 }, { "KEY_STATE_5_0_0", 1 } } )._status.transform;
		Game.Tap( "UI/Icon_MODE_2" );
		Game.Tap( "Status/Level_2" );
		Game.Tap( "Status/Node_5" );
		Assert.Equal( 2, PlayerPrefs.GetInt( "KEY_STATE_0_2_5" ) );
		// Only the shown character's levels are active: Level_15 but not Level_16 for character 0,
		// and later Level_7 but not Level_8 for character 5.
		Assert.Equal( ( true, false ), ( status.FindChild( "Level_15" ).gameObject.activeSelf, status.FindChild( "Level_16" ).gameObject.activeSelf ) );
		Assert.NotNull( status.FindChild( "Node_8" ) );
		Game.Tap( "Status/Character_5" );
		Assert.Equal( ( true, false ), ( status.FindChild( "Level_7" ).gameObject.activeSelf, status.FindChild( "Level_8" ).gameObject.activeSelf ) );
		Game.Tap( "Status/Node_0" );
		Assert.Equal( 2, PlayerPrefs.GetInt( "KEY_STATE_5_0_0" ) );
		NoErrorsIn( "Data", "DataStatus", "StatusManager", "PigManager" );
	}

	[Fact]
	public void ANewStartBringsBackTheSavesFriendsBySlot()
	{
		// Slot 1 brings back two butterflies, slot 2 four chicks and slot 6 one bambi. Ducks have
		// no saved count and show none.
		PigManager pm = Game.Start( new Dictionary<string, int>{ { "KEY_OPENING", 0 }, { "KEY_BORN_1", 2 }, { "KEY_BORN_2", 4 }, { "KEY_BORN_6", 1 } } );
		Func<ArrayList, int, IEnumerable<bool>> shown = ( list, n ) => list.Cast<Chick>().Take( n ).Select( c => c.gameObject.activeSelf );
		Assert.Equal( new[]{ true, true, false }, shown( pm._butterfly, 3 ) );
		Assert.Equal( new[]{ true, true, true, true, false }, shown( pm._chick, 5 ) );
		Assert.Equal( new[]{ true, false, false }, shown( pm._bambi, 2 ).Concat( shown( pm._duck, 1 ) ) );
		NoErrorsIn( "PigManager", "DataStatus", "Chick" );
	}

	[Fact]
	public void TheTableIsBuiltFromTheCsvAndTheSaveAndSavesBack()
	{
		Data d = NewData( ( "KEY_STATE_0_0_1", 2 ), ( "KEY_SEASON", 2 ), ( "KEY_STOMACH_4", 7 ) );
		Assert.Equal( 230, d.character.Sum( c => c.node.Sum( n => n.data.Length ) ) );
		DataStatus.sNODE_DATA n0 = d.character[0].node[0].data[0], n8 = d.character[1].node[15].data[8], last = d.character[9].node[7].data[0];
		Assert.Equal( new[]{ 50, 1, 1, 78000, 5, 10, 143000, 0, 100 }, new[]{ n0.need_point, n0.cycle, n0.point, n8.need_point, n8.cycle, n8.point, last.need_point, last.cycle, last.point } );
		Assert.Equal( DataStatus.eSTATE.ENABLED, n0.state );
		// Node 0_0_1 is saved as state 2 and reads as mastered, while level 0 as a whole is not.
		Assert.True( d.IsMaster( 0, 0, 1 ) && !d.IsMaster( 0, 0 ) );
		Assert.Equal( new[]{ 1, 0 }, new[]{ d.character[0].level, d.character[1].level } );
		Assert.Equal( 5, d.cycle_happy[4] );
		Assert.Equal( ( Data.eSEASON.AUTUMN, 7 ), ( d.season, d.stomach[4] ) );
		// Changes reach the second Data only through Save.
		d.happy = 42; d.born[1] = 2; d.EnableFood( Data.eFOOD_TYPE.FISH ); d.StartSleepy(); d.Sleepy();
		d.Save();
		Data e = new GameObject( "Manager" ).AddComponent<Data>();
		Assert.Equal( ( 42, 2, Data.ON, 2 ), ( e.happy, e.born[1], e.food[(int)Data.eFOOD_TYPE.FISH], e.sleepiness ) );
	}

	[Fact]
	public void MasteringUnlocksItsLevelAndLevelsUpOnlyWhenTheWholeLevelIsMastered()
	{
		Data d = NewData();
		// Mastering the first node runs two handlers and unlocks its two siblings, which makes
		// 0_0_2 ENABLED.
		Assert.Equal( "MasterParentPigNewStand MasterParentPigStandup UNLOCK:0_0_1 UNLOCK:0_0_2", Kinds( d.Master( 0, 0, 0 ) ) );
		Assert.Equal( DataStatus.eSTATE.ENABLED, d.character[0].node[0].data[2].state );
		Assert.Equal( "MasterParentPigNewStand", Kinds( d.Master( 0, 0, 1 ) ) );
		// Node 0_1_1 already counts one unlock but stays DISABLED. The level-wide UNLOCK:0_1_-1
		// from finishing level 0 then enables it, raises the level to 2 and saves KEY_LEVEL_0.
		Assert.Equal( ( 1, 1, DataStatus.eSTATE.DISABLED ), ( d.character[0].level, d.character[0].node[1].data[1].unlock_count, d.character[0].node[1].data[1].state ) );
		Assert.Equal( "LEVEL_UP:0_1_-1 UNLOCK:0_1_-1 MasterParentPigNewStand", Kinds( d.Master( 0, 0, 2 ) ) );
		Assert.Equal( ( 2, 2, DataStatus.eSTATE.ENABLED ), ( d.character[0].level, PlayerPrefs.GetInt( "KEY_LEVEL_0" ), d.character[0].node[1].data[1].state ) );
		Assert.Equal( 30, d.HappyByElapse( 10 ) );	// cycle 1 pays 1 ten times, cycle 5 pays 5+5 twice
		Assert.Equal( "UNLOCK:7_3_1 UNLOCK:7_3_2 MasterDuckNewWalk", Kinds( d.Master( 7, 3, 0 ) ) );	// the duck chick's walk faces
	}

	[Fact]
	public void ACrossCharacterUnlockRaisesALevel0CharacterAndTheLastSiblingGetsTheGoldCrown()
	{
		Data d = NewData();
		// A node of character 0 unlocks character 1 as a whole, which lifts it from level 0 to 1
		// and enables its first node.
		Assert.Equal( "UNLOCK:1_-1_-1", Kinds( d.Master( 0, 13, 0 ) ) );
		Assert.Equal( ( 1, 1, DataStatus.eSTATE.ENABLED ), ( d.character[1].level, PlayerPrefs.GetInt( "KEY_LEVEL_1" ), d.character[1].node[0].data[0].state ) );
		// Only the last of the four siblings under 0_15 yields the gold crown.
		for( int i = 0; i < 3; i++ ){ Assert.DoesNotContain( "GOLD_CROWN", Kinds( d.Master( 0, 15, i ) ) ); }
		Assert.Contains( "GOLD_CROWN:0_15_-1", Kinds( d.Master( 0, 15, 3 ) ) );
	}

	[Fact]
	public void SuspendAndResumeTouchMemoryOnly()
	{
		Data d = NewData( ( "KEY_STATE_0_1_1", 1 ) );
		// Suspend changes memory only, and DataStatus.ALL covers every node of the level.
		d.Suspend( 0, 0, 0 );
		d.Suspend( 0, 1, DataStatus.ALL );
		Assert.Equal( DataStatus.eSTATE.DISABLED, d.character[0].node[0].data[0].state );
		Assert.Equal( DataStatus.eSTATE.DISABLED, d.character[0].node[1].data[1].state );
		Assert.False( PlayerPrefs.HasKey( "KEY_STATE_0_0_0" ) );
		d.Resume( 0, 0, 0 );
		Assert.Equal( DataStatus.eSTATE.ENABLED, d.character[0].node[0].data[0].state );
		// A fresh Data still sees 0_1_1 as ENABLED, because the suspension was never saved.
		Assert.Equal( DataStatus.eSTATE.ENABLED, new GameObject( "Manager" ).AddComponent<Data>().character[0].node[1].data[1].state );
	}

	[Theory]
	[InlineData( 25, 130 )]
	[InlineData( 9, 0 )]
	public void HappyByElapsePaysEachSlotPerWhole10Seconds( int elapse, int happy )
	{
		Data d = NewData();
		// Only two slots get a cycle here. 9 seconds is under one whole 10-second step and pays
		// nothing.
		d.cycle_happy[0] = 5;
		d.cycle_happy[1] = 3;
		Assert.Equal( happy, d.HappyByElapse( elapse ) );
	}
}
