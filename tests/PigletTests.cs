/*
 * Starts saves with born piglets and part of their tree open, then places piglets relative to the
 * parent and checks several behaviours: entry through the hole, oink pitch, migration around her,
 * shortest paths, screen limits, chase targets and trigger bookkeeping. Piglet moves a piglet to
 * an offset from the parent's local position. Call reaches nonpublic LittlePig methods by
 * reflection. Tests that run frames end by asserting Engine.Errors is empty.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The parent pig and her piglets in the field. The parent lies (HIBER) where she is built.
public class PigletTests
{
	// A save past the opening, born piglets, their tree open to standing and walking.
	static PigManager Start( int born = 0 )
	{
		// Uses Game.Start's defaults: two frames at 1920 high.
		return Game.Start( new Dictionary<string, int>{ { "KEY_OPENING", 0 }, { "KEY_BORN_0", born }, { "KEY_STATE_1_0_0", 2 }, { "KEY_STATE_1_1_0", 2 }, { "KEY_STATE_1_3_0", 2 } } );
	}

	/// <summary>
	/// Sets only the position; activating the piglet is left to the caller, as in the trigger test.
	/// </summary>
	static LittlePig Piglet( PigManager pm, int no, float x, float y )
	{
		LittlePig lp = (LittlePig)pm._parent_pig._little_pig[no];
		lp.transform.localPosition = pm._parent_pig.transform.localPosition + new Vector3( x, y, 0 );
		return lp;
	}

	static object Call( LittlePig lp, string method, params object[] args )
	{
		// Only nonpublic instance methods are searched, so a public name yields null and Invoke
		// throws.
		return typeof(LittlePig).GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( lp, args );
	}

	[Fact]
	public void ABornPigletComesInThroughTheHoleStandsAndMoves()
	{
		PigManager pm = Start( 1 );
		LittlePig lp = (LittlePig)pm._parent_pig._little_pig[0];
		Assert.True( lp.gameObject.activeSelf );
		Assert.Equal( ExObject.eSTATE.HIBER, lp._state );
		Assert.Equal( Hole.eHOLE_STATE.ADMISSION, pm._hole._state );
		// At first the piglet waits at z 3500 while the hole admits it; 40 frames later it stands,
		// runs and has come forward to a z below that.
		Assert.Equal( 3500.0f, lp.transform.localPosition.z );
		Game.Frames( 40 );
		Assert.Equal( Hole.eHOLE_STATE.NONE, pm._hole._state );
		Assert.True( lp.running );
		Assert.Equal( ExObject.eSTATE.STAY, lp._state );
		Vector2 at = lp.transform.localPosition;
		Assert.True( lp.transform.localPosition.z < 3500.0f );
		Game.Frames( 600 );
		Assert.NotEqual( at, (Vector2)lp.transform.localPosition );
		// With one born, slot 1 stays inactive.
		Assert.False( ((LittlePig)pm._parent_pig._little_pig[1]).gameObject.activeSelf );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void AnOinkVariesItsPitchOnlySlightly()
	{
		LittlePig lp = (LittlePig)Start( 1 )._parent_pig._little_pig[0];
		HashSet<float> pitch = new HashSet<float>();
		// Samples the pitch every frame for 3000 frames; the set needs more than two distinct
		// values, all within 0.8 to 1.0.
		for( int f = 0; f < 3000; f++ ){ Game.Frames( 1 ); pitch.Add( lp._audio_oink.pitch ); }
		Assert.True( pitch.Count > 2 );
		Assert.All( pitch, p => Assert.InRange( p, 0.8f, 1.0f ) );
	}

	// Facing right at the parent's side, the way is blocked: the first free one turning to the preferred side; none from inside her.
	[Theory]
	[InlineData( -80, ExObject.eSIDE.LEFT, true, ExObject.eDIR.HORIZONTAL_UPWARD )]
	[InlineData( -80, ExObject.eSIDE.RIGHT, true, ExObject.eDIR.DIAGONAL_DOWNWARD )]
	[InlineData( 0, ExObject.eSIDE.LEFT, false, ExObject.eDIR.IGNORE )]
	public void ChkEnableMigrationSearchesTheSidesThenGivesUp( float x, ExObject.eSIDE prefer, bool open, ExObject.eDIR dir )
	{
		PigManager pm = Start();
		// Six below the parent's position and facing right at speed 1. At x -80 the preferred left
		// side opens HORIZONTAL_UPWARD and the right side DIAGONAL_DOWNWARD; at x 0 the search
		// fails and leaves IGNORE.
		LittlePig lp = Piglet( pm, 0, x, -6 );
		lp._chk_collision_side = prefer;
		Assert.Equal( open, (bool)Call( lp, "ChkEnableMigration", ExObject.eDIR.HORIZONTAL, ExObject.eSIDE.RIGHT, 1.0f ) );
		Assert.Equal( dir, lp._enable_migration.dir );
	}

	// From her left to a target on her right at the same height: round her on the nearer side, or straight when she is not in the way.
	[Theory]
	[InlineData( 8, ExObject.eSIDE.LEFT )]
	[InlineData( -20, ExObject.eSIDE.RIGHT )]
	[InlineData( -60, ExObject.eSIDE.IGNORE )]
	public void ChkShortestPathGoesRoundTheParent( float y, ExObject.eSIDE side )
	{
		PigManager pm = Start();
		// The piglet starts 120 left of the parent and the target is 120 right, both at height y.
		// At y 8 it goes round on the left, at -20 on the right, and at -60 it goes straight with
		// IGNORE.
		LittlePig lp = Piglet( pm, 0, -120, y );
		lp._force_target.Set( pm._parent_pig.transform.localPosition + new Vector3( 120, y, 0 ), Utils.ePURPOSE.NONE );
		Assert.Equal( side, (ExObject.eSIDE)Call( lp, "ChkShortestPath" ) );
	}

	[Fact]
	public void IsFitScreenAllowsFiftyPastTheSidesAndTopAndHundredTenBelow()
	{
		PigManager pm = Start();
		LittlePig lp = (LittlePig)pm._parent_pig._little_pig[0];
		Vector3 lt = lp._AREA_LIMIT_L_TOP.transform.localPosition, rb = lp._AREA_LIMIT_R_BOTTOM.transform.localPosition;
		// Each row holds x, y and 1 or 0 for inside; rows test one axis with the other at 0. For
		// example, at the left edge 49 beyond is inside and 51 beyond is outside, while at the
		// bottom the cut lies between 109 and 111.
		float[,] at = { { lt.x - 49, 0, 1 }, { lt.x - 51, 0, 0 }, { rb.x + 49, 0, 1 }, { rb.x + 51, 0, 0 }, { 0, lt.y + 49, 1 }, { 0, lt.y + 51, 0 }, { 0, rb.y - 109, 1 }, { 0, rb.y - 111, 0 } };
		for( int i = 0; i < at.GetLength( 0 ); i++ )
		{
			lp.transform.localPosition = new Vector3( at[i, 0], at[i, 1], 0 );
			Assert.Equal( at[i, 2] == 1, lp.IsFitScreen() );
		}
	}

	// The part nearest the screen's centre (whole units, the first on a tie); the centre itself when she is off the screen.
	[Theory]
	[InlineData( 0, 50, "HEAD" )]
	[InlineData( 0, 200, "FOOT_R" )]
	[InlineData( -150, 100, "TAIL_A" )]
	[InlineData( -250, 100, "" )]
	public void ThePigletChasesTheParentsNearestPart( float x, float y, string part )
	{
		PigManager pm = Start();
		pm._parent_pig.transform.localPosition = new Vector3( x, y, 0 );
		LittlePig lp = (LittlePig)pm._parent_pig._little_pig[0];
		lp.DoChaseParent();
		// An empty part name stands for the screen centre expected when the parent is off screen.
		Vector2 want = ( part == "" ) ? AreaLimit._screen_center : (Vector2)pm._parent_pig.PartsPos( (Pig.ePARTS)System.Enum.Parse( typeof(Pig.ePARTS), part ) );
		Assert.Equal( want, lp._force_target.pos );
		Assert.Equal( 10, lp._chase_pig );
	}

	[Fact]
	public void TriggersKeepTheCountsAndTheParentsPlateListsInStep()
	{
		PigManager pm = Start();
		ParentPig parent = pm._parent_pig;
		// a and b are 10 apart and touch; c and e sit 78 either side of the parent.
		LittlePig a = Piglet( pm, 0, 150, -150 ), b = Piglet( pm, 1, 160, -150 ), c = Piglet( pm, 2, -78, 0 ), e = Piglet( pm, 3, 78, 0 );
		foreach( LittlePig lp in new[]{ a, b, c, e } ){ lp.gameObject.SetActive( true ); }
		Game.Frames( 1 );
		Assert.Equal( new[]{ 1, 1 }, new[]{ a._collider_count, b._collider_count } );
		// Each list is indexed by the other piglet's number, so a flags slot 1 and b flags slot 0.
		Assert.True( a._collider_list[1] && b._collider_list[0] );
		Assert.Equal( new object[]{ c }, parent._L_collider_list.ToArray() );
		Assert.Equal( new object[]{ e }, parent._R_collider_list.ToArray() );
		Assert.True( e._from_back );
		// One frame after moving b 100 away and c and e 200 up, every count, flag and parent list
		// is cleared.
		b.transform.localPosition += new Vector3( 100, 0, 0 );
		c.transform.localPosition += new Vector3( 0, 200, 0 );
		e.transform.localPosition += new Vector3( 0, 200, 0 );
		Game.Frames( 1 );
		Assert.Equal( new[]{ 0, 0 }, new[]{ a._collider_count, b._collider_count } );
		Assert.False( a._collider_list[1] || b._collider_list[0] );
		Assert.Empty( parent._L_collider_list );
		Assert.Empty( parent._R_collider_list );
		Assert.False( e._from_back );
		Assert.Empty( Engine.Errors );
	}
}
