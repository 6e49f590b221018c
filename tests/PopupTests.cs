/*
 * Checks the happiness popup that appears over the parent pig after 500 frames, its rise and its
 * return to blank, and that repeated Plus calls set the popup's scale rather than multiply it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The happiness popup, shown by PigManager's 10 s cycle over the parent pig.
public class PopupTests
{
	[Theory]
	[InlineData( 2, "+♥10", 10 )]
	[InlineData( 1, "", 0 )]
	public void EachCycleShowsItsGainThenBlanksBackAtTheOwnersHeight( int state, string shown, int happy )
	{
		// State 2 of the first tree slot earns 10 happiness per cycle; state 1 earns none and
		// shows nothing.
		PigManager pm = Game.Start( new Dictionary<string, int>{ { "KEY_OPENING", 0 }, { "KEY_STATE_0_0_0", state } } );
		AddPointText popup = Game.Find<AddPointText>( "AddPointText" );
		TextMesh text = popup.GetComponent<TextMesh>();
		float owner = pm._parent_pig.transform.position.y;
		Game.Frames( 500 );
		Assert.Equal( shown, text.text );
		Assert.Equal( happy, pm.d.HappyByElapse( 10 ) );
		Assert.Equal( happy, pm.d.happy );
		Assert.Equal( happy, PlayerPrefs.GetInt( "KEY_HAPPY" ) );
		TreeTests.NoErrorsIn( "AddPointText", "PigManager", "Data", "DataStatus" );
		if( happy == 0 ){ return; }
		Game.Frames( 50 );
		// After 50 more frames the popup has risen above the owner by no more than 0.055, which is
		// 0.05 plus a 10% margin.
		Assert.InRange( popup.transform.position.y - owner, 0.0001f, 0.05f * 1.1f );	// up at most 0.05 a second
		Game.Frames( 50 );
		Assert.Equal( "", text.text );
		Assert.Equal( owner, popup.transform.position.y, 4 );
	}

	[Fact]
	public void RepeatedPopupsDoNotCompoundTheScale()
	{
		PigManager pm = Game.Start( new Dictionary<string, int>{ { "KEY_OPENING", 0 } } );
		for( int i = 0; i < 2; i++ ){ pm._add_point_text.Plus( Vector2.zero, 5, 1.0f, 2.0f, Color.white ); }
		// Scale 2.0 twice gives (2, 2, 1), not (4, 4, 1).
		Assert.Equal( new Vector3( 2, 2, 1 ), pm._add_point_text.transform.localScale );
	}
}
