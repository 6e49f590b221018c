/*
 * Opens the settings tab and taps its buttons through Game, checking table states, saved prefs,
 * audio, the language label and opened URLs. Open forces KEY_OPENING to 0 on any save passed in. B
 * finds a SettingButton under Setting by name. NoSettingErrors counts only engine errors whose
 * stack trace names a setting class. For Volume and the languages, CONCAVE goes with the setting
 * that is on or chosen, and CONVEX with one that is off.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The settings panel (SettingManager) on its buttons (SettingButton, DlButton, Table) and TabManager.
public class SettingTests
{
	static PigManager Open( Dictionary<string, int> save = null )
	{
		// A null save becomes an empty dictionary; a passed one is changed in place.
		save = save ?? new Dictionary<string, int>();
		save["KEY_OPENING"] = 0;
		PigManager pm = Game.Start( save );
		Game.Tap( "UI/Icon_MODE_5", 30 );
		return pm;
	}

	static SettingButton B( string name ) { return Game.Find<SettingButton>( "Setting/" + name ); }

	static void NoSettingErrors()
	{
		// Substring matches, so "Table" also catches MealTable frames and "Setting" catches both
		// SettingManager and SettingButton.
		string[] classes = { "Setting", "Table", "DlButton", "TabManager", "PigManager.Audio" };
		Assert.Empty( Engine.Errors.Where( e => classes.Any( m => ( e.StackTrace ?? "" ).Contains( m ) ) ) );
	}

	[Fact]
	public void VolumeTapStopsAudioAndSavesOffThenRestarts()
	{
		PigManager pm = Open();
		AudioSource bgm = pm._bgm.GetComponent<AudioSource>();
		// The BGM is started explicitly so the first tap has playing audio to stop.
		pm._bgm.PlayBGM1();
		Assert.Equal( PigManager.eTAB.MODE_5, pm._tab );
		Assert.Equal( Table.eTABLE_STATE.CONCAVE, B( "Volume" )._table_state );

		// Each tap toggles volume: off stops the BGM and saves OFF, and the next tap saves ON and
		// plays again.
		Game.Tap( "Setting/Volume", 25 );
		Assert.False( bgm.isPlaying );
		Assert.Equal( Data.OFF, pm.d.volume );
		Assert.Equal( Data.OFF, PlayerPrefs.GetInt( "KEY_VOLUME" ) );
		Assert.Equal( Table.eTABLE_STATE.CONVEX, B( "Volume" )._table_state );

		Game.Tap( "Setting/Volume", 25 );
		Assert.True( bgm.isPlaying );
		Assert.Equal( Data.ON, PlayerPrefs.GetInt( "KEY_VOLUME" ) );
		Assert.Equal( Table.eTABLE_STATE.CONCAVE, B( "Volume" )._table_state );

		// Leaving the tab lowers every button.
		Game.Tap( "UI/Icon_MAIN", 110 );
		// After 110 frames on the main tab, every listed button is at NONE.
		foreach( string n in new[]{ "Volume", "Review", "Recommend", "LangEn", "LangJa" } ){ Assert.Equal( Table.eTABLE_STATE.NONE, B( n )._table_state ); }
		NoSettingErrors();
	}

	[Fact]
	public void ALanguageIsPressedTheOthersRaisedAndTheAlpacaLabelFollows()
	{
		PigManager pm = Open();
		Assert.Equal( Table.eTABLE_STATE.CONCAVE, B( "LangEn" )._table_state );
		Assert.Equal( Table.eTABLE_STATE.CONVEX, B( "LangJa" )._table_state );

		Game.Tap( "Setting/LangJa", 25 );
		Assert.Equal( Table.eTABLE_STATE.CONCAVE, B( "LangJa" )._table_state );
		// Choosing one language raises all the others.
		foreach( string n in new[]{ "LangEn", "LangKo", "LangCn" } ){ Assert.Equal( Table.eTABLE_STATE.CONVEX, B( n )._table_state ); }
		Assert.Equal( (int)Data.eLANG.JA, PlayerPrefs.GetInt( "KEY_LANG" ) );
		// The Alpaca label's frame changes with the chosen language.
		Assert.Equal( 4, B( "Alpaca" )._sprite[0].FrameNow );

		Game.Tap( "Setting/LangCn", 25 );
		Assert.Equal( Table.eTABLE_STATE.CONVEX, B( "LangJa" )._table_state );
		Assert.Equal( Data.eLANG.CN, pm.d.lang );
		Assert.Equal( 14, B( "Alpaca" )._sprite[0].FrameNow );
		NoSettingErrors();
	}

	[Fact]
	public void CallbacksWaitForTheFirstTouchThenOpenLinks()
	{
		// Review starts pressed and language 2 selected, which puts the Korean hl parameter in the
		// review URL.
		PigManager pm = Open( new Dictionary<string, int>{ { "KEY_REVIEW", 1 }, { "KEY_LANG", 2 } } );
		// Appear pressed Review and Recommend: their ends fire no link and raise no Alpaca.
		Assert.Equal( Table.eTABLE_STATE.CONCAVE, B( "Review" )._table_state );
		Assert.Empty( Application.OpenedURLs );
		Assert.Equal( Table.eTABLE_STATE.NONE, B( "Alpaca" )._table_state );

		Game.Tap( "Setting/Review", 25 );
		// Of the two Review taps, only one opens a URL.
		Game.Tap( "Setting/Review", 25 );
		Assert.Single( Application.OpenedURLs );
		Assert.Matches( "^market://details\\?id=[^&]+&hl=ko$", Application.OpenedURLs[0] );

		// Recommend off then on: the Alpaca rises and brings DL up; DL's push opens the app's page.
		Game.Tap( "Setting/Recommend", 25 );
		// Fifty frames let the Alpaca rise and bring DL up with it.
		Game.Tap( "Setting/Recommend", 50 );
		DlButton dl = Game.Find<DlButton>( "Setting/Alpaca/DL" );
		Assert.Equal( Table.eTABLE_STATE.CONVEX, B( "Alpaca" )._table_state );
		Assert.Equal( Table.eTABLE_STATE.CONVEX, dl._table_state );
		// DL's URL carries no language parameter.
		Game.Tap( "Setting/Alpaca/DL", 5 );
		Assert.Equal( 2, Application.OpenedURLs.Count );
		Assert.Matches( "^market://details\\?id=[^&]+$", Application.OpenedURLs[1] );

		// Recommend off pauses the Alpaca and closes DL.
		Game.Tap( "Setting/Recommend", 50 );
		Assert.Equal( Data.OFF, pm.d.recommend );
		Assert.Equal( Table.eTABLE_STATE.NONE, dl._table_state );
		Assert.Equal( Table.eTABLE_STATE.CONVEX, B( "Alpaca" )._table_state );
		NoSettingErrors();
	}

	[Fact]
	public void NextToButtons()
	{
		// Volume has no right neighbour and Review and Recommend no left one; Recommend pairs with
		// Alpaca, and the languages chain En, Ja, Ko, Cn with null beyond each end.
		Open();
		SettingManager sm = Game.Find<SettingManager>( "Setting" );
		var L = ExObject.eSIDE.LEFT;
		var R = ExObject.eSIDE.RIGHT;
		Assert.Null( sm.GetNextToButton( B( "Volume" ), R ) );
		Assert.Null( sm.GetNextToButton( B( "Review" ), L ) );
		Assert.Null( sm.GetNextToButton( B( "Recommend" ), L ) );
		Assert.Same( B( "Alpaca" ), sm.GetNextToButton( B( "Recommend" ), R ) );
		Assert.Same( B( "Recommend" ), sm.GetNextToButton( B( "Alpaca" ), L ) );
		Assert.Null( sm.GetNextToButton( B( "Alpaca" ), R ) );
		Assert.Null( sm.GetNextToButton( B( "LangEn" ), L ) );
		Assert.Same( B( "LangJa" ), sm.GetNextToButton( B( "LangEn" ), R ) );
		Assert.Same( B( "LangEn" ), sm.GetNextToButton( B( "LangJa" ), L ) );
		Assert.Same( B( "LangKo" ), sm.GetNextToButton( B( "LangJa" ), R ) );
		Assert.Same( B( "LangJa" ), sm.GetNextToButton( B( "LangKo" ), L ) );
		Assert.Same( B( "LangCn" ), sm.GetNextToButton( B( "LangKo" ), R ) );
		Assert.Same( B( "LangKo" ), sm.GetNextToButton( B( "LangCn" ), L ) );
		Assert.Null( sm.GetNextToButton( B( "LangCn" ), R ) );
	}
}
