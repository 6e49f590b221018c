/*
 * Drives the bonus balloon through a started game: PigManager's timer launching it, its bobbing,
 * pausing and resuming with the tabs, a tap sending it off with or without sound, and the shadow
 * tints per tab. Each test ends by requiring no logged exception from Balloon or PigManager code.
 */
using System.Collections.Generic;
using Library_SpriteStudio;
using UnityEngine;
using Xunit;

// The bonus balloon, joined from PigManager (timer, tab changes, the tap on it).
public class BalloonTests
{
	/// <summary>
	/// Matches each logged exception by the type declaring the method that threw it, so errors
	/// raised elsewhere in the game do not fail these tests.
	/// </summary>
	static void NoBalloonErrors()
	{
		Assert.DoesNotContain( Engine.Errors, e => e.TargetSite?.DeclaringType == typeof(Balloon) || e.TargetSite?.DeclaringType == typeof(PigManager) );
	}

	// A save past the opening.
	static PigManager Start()
	{
		return Game.Start( new Dictionary<string, int>{ { "KEY_OPENING", 0 } } );
	}

	/// <summary>
	/// Makes the balloon appear on demand and gives it 10 frames before the test acts on it.
	/// </summary>
	static Balloon Appeared( PigManager pm )
	{
		pm._balloon.Appear();
		Game.Frames( 10 );
		return pm._balloon;
	}

	[Fact]
	public void TheTimerSendsABalloonAcrossThatLeaves()
	{
		Balloon b = Start()._balloon;
		int f = 0;
		for( ; !b.running; f++ ){ Game.Frames( 1 ); }
		// The first launch must come between about 30 and 60 seconds of game time, counted as
		// frames until running times Time.deltaTime.
		Assert.InRange( f * Time.deltaTime, 29.9f, 60.1f );
		float x = b.transform.localPosition.x;
		Assert.Equal( x < 0 ? AreaLimit._screen_left - 100.0f : AreaLimit._screen_right + 100.0f, x, 3 );
		// The cap of 10000 frames keeps a balloon that never leaves NORMAL from hanging the test.
		// It must stop 100 units past the edge opposite its start.
		for( f = 0; b._state == Balloon.eSTATE.NORMAL && f < 10000; f++ ){ Game.Frames( 1 ); }
		Assert.Equal( x < 0 ? AreaLimit._screen_right + 100.0f : AreaLimit._screen_left - 100.0f, b.transform.localPosition.x, 3 );
		Assert.Equal( Balloon.eSTATE.EXIT, b._state );
		Game.Frames( 10 );
		Assert.False( b.gameObject.activeSelf );
		Assert.False( b.running );
		Assert.Equal( Balloon.eSTATE.NONE, b._state );
		NoBalloonErrors();
	}

	[Fact]
	public void TheBobFlipsWithinOneUnitOfItsHeight()
	{
		PigManager pm = Start();
		pm._balloon.Appear();
		float path = pm._balloon.transform.localPosition.y, min = path, max = path;
		for( int f = 0; f < 300; f++ )
		{
			Game.Frames( 1 );
			min = Mathf.Min( min, pm._balloon.transform.localPosition.y );
			max = Mathf.Max( max, pm._balloon.transform.localPosition.y );
		}
		// Heads 1 up, flips 3 down at 0.9 off, flips 3 up at -2: it swings between -2 and +2.
		Assert.InRange( min - path, -2.15f, -1.85f );
		Assert.InRange( max - path, 1.85f, 2.15f );
		NoBalloonErrors();
	}

	[Fact]
	public void PauseHoldsUntilTheFieldComesBackWhileExitPutsItAway()
	{
		PigManager pm = Start();
		Balloon b = Appeared( pm );
		CircleCollider2D c = b.GetComponent<CircleCollider2D>();
		// Tapping the MODE_5 tab pauses the balloon in place: it stays active but stops running,
		// and its collider radius drops to 0.
		Game.Tap( "UI/Icon_MODE_5", 30 );
		Vector3 held = b.transform.localPosition;
		Assert.Equal( Balloon.eSTATE.PAUSE, b._state );
		Assert.True( b.gameObject.activeSelf );
		Assert.False( b.running );
		Assert.Equal( 0.0f, c.radius );
		Assert.Equal( -1.0f, Utils.GetChildSpriteStudioRoot( b.gameObject, "balloon" ).Rate );
		Game.Frames( 30 );
		Assert.Equal( held, b.transform.localPosition );
		Game.Tap( "UI/Icon_MAIN", 10 );
		Assert.Equal( Balloon.eSTATE.NORMAL, b._state );
		Assert.True( b.running );
		Assert.Equal( 30.0f, c.radius );
		Assert.NotEqual( held.x, b.transform.localPosition.x );
		b.Exit();
		Game.Frames( 30 );
		Assert.False( b.gameObject.activeSelf );
		Assert.Equal( Balloon.eSTATE.NONE, b._state );
		NoBalloonErrors();
	}

	[Theory]
	[InlineData( 1, true )]
	[InlineData( 0, false )]
	public void ATapMakesItLeaveWithTheSoundOnlyAtVolumeOne( int volume, bool sound )
	{
		PigManager pm = Start();
		pm.d.volume = volume;
		Balloon b = Appeared( pm );
		Game.Tap( "Balloon", 0 );
		Assert.Equal( Balloon.eSTATE.EXIT, b._state );
		Assert.Equal( sound, b.GetComponent<AudioSource>().isPlaying );
		NoBalloonErrors();
	}

	[Fact]
	public void TheLowerShadowTakesTheTabsTint()
	{
		PigManager pm = Start();
		Balloon b = Appeared( pm );
		var upper = b.transform.GetChild( 1 ).GetComponent<Script_SpriteStudio_Root>().DataGetColorBlendOverwrite();
		var lower = b.transform.GetChild( 2 ).GetComponent<Script_SpriteStudio_Root>().DataGetColorBlendOverwrite();
		pm.FirstAppearIcon( PigManager.eTAB.MODE_4 );
		// For each tab, only the lower shadow is tinted, by multiplying with that tab's shadow
		// colour, while the upper keeps Utils.Color(255, 10, 10, 1). MODE_3 turns both overrides
		// off.
		foreach( (PigManager.eTAB tab, Color color) in new[]{ ( PigManager.eTAB.MODE_2, Table.COLOR_STATUS_SHADOW ), ( PigManager.eTAB.MODE_4, Table.COLOR_COLLECTION_SHADOW ), ( PigManager.eTAB.MODE_5, Table.COLOR_SETTING_SHADOW ) } )
		{
			Game.Tap( "UI/Icon_" + tab, 0 );
			Assert.Equal( KindColorOperation.MUL, lower.Operation );
			Assert.Equal( color, lower.Color );
			Assert.Equal( Utils.Color( 255.0f, 10.0f, 10.0f, 1.0f ), upper.Color );
		}
		pm.FirstAppearIcon( PigManager.eTAB.MODE_3 );
		Game.Tap( "UI/Icon_MODE_3", 0 );
		Assert.Equal( KindColorOperation.NON, lower.Operation );
		Assert.Equal( KindColorOperation.NON, upper.Operation );
		NoBalloonErrors();
	}
}
