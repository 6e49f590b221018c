/*
 * Tests the opening shown on a fresh save. Game.Start builds the scene, and Game.Tap and
 * Game.Frames feed in input and time. Each test then checks the opening state, the saved
 * KEY_OPENING value and the skip button object.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The opening on a fresh save, its skip button and the bubbles that end it.
public class SkipTests
{
	/// <summary>
	/// GameObject.Find returns null for this path once the button is destroyed, and AssertEnded
	/// relies on that.
	/// </summary>
	const string SKIP = "Character/Camera/View/Skip(Clone)";

	static LittlePig Pig( PigManager pm, int n )
	{
		return (LittlePig)pm._parent_pig._little_pig[n];
	}

	/// <summary>
	/// The skip path and the bubble path must both end in this same state.
	/// </summary>
	static void AssertEnded( PigManager pm )
	{
		Assert.Equal( GameData.eOPENING.NORMAL, pm.d.opening );
		Assert.Equal( 0, PlayerPrefs.GetInt( "KEY_OPENING" ) );
		Assert.Null( GameObject.Find( SKIP ) );
		Assert.All( pm._parent_pig._little_pig.Cast<LittlePig>(), lp => Assert.False( lp.gameObject.activeSelf ) );
	}

	[Fact]
	public void AFreshSaveOpensNursingAndATapOnSkipEndsAndSavesIt()
	{
		PigManager pm = Game.Start();
		Assert.Equal( GameData.eOPENING.TITLE, pm.d.opening );
		Assert.Equal( ExObject.eSTATE.FEED, Pig( pm, 3 )._state );
		Assert.Equal( Boobs.ePOS.TOP_RR, Pig( pm, 4 )._feed_pos );
		Assert.NotNull( GameObject.Find( SKIP ) );
		Game.Tap( "Skip(Clone)" );
		AssertEnded( pm );
		Assert.Empty( Engine.Errors );

		// Only the saved KEY_OPENING is carried into the restart, so that one value alone must
		// keep the opening and its button away.
		pm = Game.Start( new Dictionary<string, int>{ { "KEY_OPENING", PlayerPrefs.GetInt( "KEY_OPENING" ) } } );
		Assert.Null( GameObject.Find( SKIP ) );
		Assert.Equal( GameData.eOPENING.NORMAL, pm.d.opening );
	}

	[Fact]
	public void WithoutASkipThePigletsTurnIntoBubblesAndTheLastEndsTheOpening()
	{
		PigManager pm = Game.Start( null, 248 );
		Assert.Null( Pig( pm, 0 )._effect );
		// After ten frames the first piglet has its effect and a MIX body colour, while the last
		// piglet is still active.
		Game.Frames( 10 );
		Assert.NotNull( Pig( pm, 0 )._effect );
		Assert.Equal( Library_SpriteStudio.KindColorOperation.MIX, Pig( pm, 0 )._cb_body.Operation );
		Assert.True( Pig( pm, 9 ).gameObject.activeSelf );
		// After 100 more frames every piglet is inactive and the body colour operation is back to
		// NON.
		Game.Frames( 100 );
		AssertEnded( pm );
		Assert.Equal( Library_SpriteStudio.KindColorOperation.NON, Pig( pm, 0 )._cb_body.Operation );
		Assert.Empty( Engine.Errors );
	}

	// A skip needs the press and the release both on the button.
	[Theory]
	[InlineData( true, false )]
	[InlineData( false, true )]
	public void APressOrReleaseOffTheButtonDoesNotSkip( bool down_on, bool up_on )
	{
		PigManager pm = Game.Start();
		Vector3 on = Camera.main.WorldToScreenPoint( GameObject.Find( SKIP ).transform.position );
		// A point near the top middle of the screen, taken as off the button.
		Vector3 off = new Vector3( Screen.width / 2, Screen.height - 10, 0 );
		Vector3 down = down_on ? on : off, up = up_on ? on : off;
		// The press comes on frame 0, the move on frame 1 and the release on frame 2, and the
		// fourth frame gives a skip time to show.
		Game.Frames( 4, "0 down " + down.x + " " + down.y, "1 move " + up.x + " " + up.y, "2 up " + up.x + " " + up.y );
		Assert.Equal( GameData.eOPENING.TITLE, pm.d.opening );
		Assert.NotNull( GameObject.Find( SKIP ) );
		Assert.Empty( Engine.Errors );
	}

	// The alpha climbs past 1 to 2.5 (held visible), then fades from 1 to 0 over 1 s, and climbs again.
	[Fact]
	public void TheSkipButtonBlinksInTwoPhases()
	{
		Game.Start( null, 1 );
		SpriteRenderer sr = GameObject.Find( SKIP ).GetComponent<SpriteRenderer>();
		List<float> a = new List<float>();
		for( int i = 0; i < 200; i++ ){ Game.Frames( 1 ); a.Add( sr.color.a ); }
		int peak = a.IndexOf( a.Max() );
		Assert.InRange( peak, 124, 126 );
		// The climb is about 0.02 per frame: 60 samples give 1.2 and the peak near sample 125
		// gives 2.5. The fade drops 0.02 per frame: 0.98 just after the peak and 1 - 25 × 0.02 =
		// 0.5 twenty-five frames later.
		Assert.Equal( 1.2f, a[59], 2 );
		Assert.Equal( 0.98f, a[peak + 1], 2 );
		Assert.Equal( 0.5f, a[peak + 25], 2 );
		int low = a.IndexOf( a.Skip( peak ).Min() );
		Assert.InRange( low - peak, 50, 51 );
		// The lowest sample may dip just under zero before the next climb step gives 0.02.
		Assert.InRange( a[low], -0.021f, 0.0f );
		Assert.Equal( 0.02f, a[low + 1], 2 );
		Assert.Equal( 0.85f, sr.color.r, 3 );
		Assert.Empty( Engine.Errors );
	}
}
