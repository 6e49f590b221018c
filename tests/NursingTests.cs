using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The parent's nursing at her teats, the piglets' pushes while feeding, and their play's gates.
public class NursingTests
{
	// The parent and born piglets stand and walk; more save entries on top.
	static PigManager Start( int born, int frames, params (string key, int value)[] more )
	{
		var save = new Dictionary<string, int>{ { "KEY_OPENING", 0 }, { "KEY_STATE_0_0_0", 2 }, { "KEY_STATE_0_3_0", 2 }, { "KEY_STATE_1_1_0", 2 }, { "KEY_STATE_1_3_0", 2 }, { "KEY_STATE_1_9_0", 2 }, { "KEY_BORN_0", born } };
		foreach( var m in more ){ save[m.key] = m.value; }
		return Game.Start( save, frames );
	}

	static LittlePig Pig( PigManager pm, int no ) => (LittlePig)pm._parent_pig._little_pig[no];

	static object Call( object o, string name, params object[] args ) => typeof( LittlePig ).GetMethod( name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ).Invoke( o, args );

	// Piglet 0 fed at teat pos while the parent holds still.
	static LittlePig Feeding( PigManager pm, Boobs.ePOS pos )
	{
		LittlePig a = Pig( pm, 0 );
		pm._parent_pig.running = false;
		a._feed_pos = pos;
		pm._parent_pig._boobs._taken[(int)pos] = 0;
		a.StartFeed();
		return a;
	}

	// From the start: her milk full she lies down; the piglets take distinct teats, nose on them, and feed the milk into their
	// stomach; the milk gone they let go, she stands up, sleepier.
	[Fact]
	public void PigletsNurseAtDistinctTeats()
	{
		PigManager pm = Start( 10, 450, ( "KEY_MILK", 100 ), ( "KEY_STOMACH_0", 40 ) );
		ParentPig pp = pm._parent_pig;
		Assert.Equal( ParentPig.eFEED.FEEDING, pp._feed_state );
		var feeding = pp._little_pig.Cast<LittlePig>().Where( lp => lp._state == ExObject.eSTATE.FEED ).ToList();
		Assert.True( feeding.Count >= 3 );
		Assert.Equal( feeding.Count, feeding.Select( lp => lp._feed_pos ).Distinct().Count() );
		Assert.All( feeding, lp => Assert.Equal( lp.no, pp._boobs._taken[(int)lp._feed_pos] ) );
		Assert.All( feeding, lp => Assert.True( Vector2.Distance( lp.PartsPos( global::Pig.ePARTS.NOSE ), pp._boobs.GetBoobsCorrectPosition( lp._feed_pos ) ) < 1 ) );
		Assert.True( pm.d.milk < 100 && pm.d.stomach[0] > 40 );
		Game.Frames( 600 );
		Assert.NotEqual( ExObject.eSTATE.FEED, pp._state );
		Assert.Equal( 0, pm.d.milk );
		Assert.DoesNotContain( pp._little_pig.Cast<LittlePig>(), lp => lp._state == ExObject.eSTATE.FEED );
		Assert.All( pp._boobs._taken, t => Assert.Equal( -1, t ) );
		Assert.Equal( 1, pm.d.sleepiness );
		Assert.Empty( Engine.Errors );
	}

	// The nearest free teat to a nose; a teat stays its piglet's however far its nose, never another's; NONE when all are taken.
	[Fact]
	public void GetNearBoobsKeepsATakenTeat()
	{
		Boobs b = Start( 0, 2 )._parent_pig._boobs;
		Vector2 c = Utils.InverseToWorldPosition( b.GetBoobsCorrectPosition( Boobs.ePOS.TOP_C ) );
		Vector2 far = Utils.InverseToWorldPosition( b.GetBoobsCorrectPosition( Boobs.ePOS.BOTTOM_RR ) );
		Assert.Equal( Boobs.ePOS.TOP_C, b.GetNearBoobs( 1, c, Boobs.ePOS.IGNORE ) );
		Assert.Equal( Boobs.ePOS.TOP_C, b.GetNearBoobs( 1, far, Boobs.ePOS.TOP_C ) );
		Boobs.ePOS other = b.GetNearBoobs( 2, c, Boobs.ePOS.TOP_C );
		Assert.NotEqual( Boobs.ePOS.TOP_C, other );
		Assert.Equal( Boobs.ePOS.BOTTOM_RR, b.GetNearBoobs( 1, far, Boobs.ePOS.IGNORE ) );
		Assert.Equal( -1, b._taken[(int)Boobs.ePOS.TOP_C] );
		for( int no = 3; no < 11; no++ ){ b.GetNearBoobs( no, c, Boobs.ePOS.IGNORE ); }
		Assert.Equal( Boobs.ePOS.NONE, b.GetNearBoobs( 11, c, Boobs.ePOS.IGNORE ) );
		b.ReleaseBoobs( other );
		Assert.Equal( other, b.GetNearBoobs( 11, c, Boobs.ePOS.IGNORE ) );
	}

	// A push from the side starts one change of pose, none more while it plays, the pose swapped after it; a push along the
	// heading does not; a sibling rolling from a feed along it rolls it forward off its teat.
	[Fact]
	public void PushedOnFeedingOncePerAnimation()
	{
		PigManager pm = Start( 1, 60 );
		LittlePig a = Feeding( pm, Boobs.ePOS.TOP_C ), b = Pig( pm, 1 );
		Game.Frames( 30 );
		Assert.Equal( LittlePig.eFEED_STATE.FEEDING, a._feed_state );
		float heading = Utils.GetStandardAngle( a._direction, a._side );
		b._angle = heading + 90;
		Call( a, "AvoidIndividual", b, 1 );
		Call( a, "AvoidIndividual", b, 1 );
		Assert.Equal( 1, a._pushed_count );
		Assert.StartsWith( "feed_chg_NORMAL", a._sprite.AnimationName() );
		Game.Frames( 30 );
		Assert.False( a._turn_animation );
		Assert.Equal( Boobs.eFEED_TYPE.A, a._feed_type );
		Call( a, "AvoidIndividual", b, 1 );
		Assert.Equal( 2, a._pushed_count );
		Game.Frames( 30 );
		b._angle = heading;
		Call( a, "AvoidIndividual", b, 1 );
		Assert.Equal( 2, a._pushed_count );
		b._prev_state = ExObject.eSTATE.FEED;
		Call( a, "AvoidIndividual", b, 1 );
		Assert.Equal( ExObject.eSTATE.ROLLING, a._state );
		Assert.Equal( LittlePig.eROLLING_STATE.ROLLING_LONGER_START, ((EventLittlePig)a)._rolling_state );
		Assert.Equal( -1, pm._parent_pig._boobs._taken[(int)Boobs.ePOS.TOP_C] );
		Assert.Empty( Engine.Errors );
	}

	// Feeding, the upper body shows the forefeet (and a back foot) that lie over her as her direction and the teat say, else all.
	[Theory]
	[InlineData( ExObject.eDIR.DOWNWARD, Boobs.ePOS.TOP_R, Boobs.eFEED_TYPE.NORMAL, true, false )]
	[InlineData( ExObject.eDIR.DOWNWARD, Boobs.ePOS.TOP_C, Boobs.eFEED_TYPE.A, true, true )]
	[InlineData( ExObject.eDIR.DOWNWARD, Boobs.ePOS.TOP_C, Boobs.eFEED_TYPE.NORMAL, false, true )]
	[InlineData( ExObject.eDIR.HORIZONTAL, Boobs.ePOS.TOP_RR, Boobs.eFEED_TYPE.NORMAL, true, false )]
	[InlineData( ExObject.eDIR.UPWARD_SIDE, Boobs.ePOS.TOP_C, Boobs.eFEED_TYPE.NORMAL, false, true )]
	public void FeedPartsByParentDirection( ExObject.eDIR dir, Boobs.ePOS pos, Boobs.eFEED_TYPE type, bool upper_hidden, bool backfoot )
	{
		PigManager pm = Start( 1, 60 );
		pm._parent_pig._direction = dir;
		LittlePig a = Feeding( pm, pos );
		a._feed_type = type;
		Game.Frames( 30 );
		Script_SpriteStudio_Root up = a._upper_sprite;
		Assert.Equal( upper_hidden, up.IsHidden( 0 ) );
		Assert.False( up.IsHidden( up.IDGetParts( "forefoot_l" ) ) );
		Assert.Equal( backfoot, !up.IsHidden( up.IDGetParts( "backfoot_l" ) ) );
		Assert.Empty( a._sprite.HiddenParts );
	}

	// The first stay's end that may sit does sit, once the sitting node is mastered (the tree is asked first).
	[Fact]
	public void FirstSittingAlwaysSits()
	{
		PigManager pm = Start( 1, 60 );
		LittlePig a = Pig( pm, 0 );
		a._is_first_sitting = true;
		for( int master = 0; master < 2; master++ )
		{
			if( master == 1 ){ pm.d.character[1].node[10].data[0].state = DataStatus.eSTATE.MASTER; }
			a._state = ExObject.eSTATE.STAY;
			a._stay_state = ExObject.eSTAY.NONE;
			a._sprite.AnimationStop();
			Game.Frames( 1 );
			Assert.Equal( master == 1, a._stay_state == ExObject.eSTAY.SITTING );
			Assert.Equal( master == 0, a._is_first_sitting );
		}
		Assert.StartsWith( "sitting_start_", a._sprite.AnimationName() );
	}

	// Scratching needs the scratch node and a face to the front or up; without the node no scratch plays.
	[Fact]
	public void ScratchGate()
	{
		PigManager pm = Start( 1, 60 );
		LittlePig a = Pig( pm, 0 );
		var faces = new[]{ PigAnimation.eFACE_DIR.FRONT, PigAnimation.eFACE_DIR.UP, PigAnimation.eFACE_DIR.FRONT_L, PigAnimation.eFACE_DIR.DOWN };
		Assert.All( faces, f => Assert.False( (bool)Call( a, "IsPossibleToScratch", f ) ) );
		Call( a, "SetScratchAnimation", ExObject.eSIDE.LEFT );
		Assert.DoesNotContain( "scratch", a._sprite.AnimationName() );
		pm.d.character[1].node[13].data[0].state = DataStatus.eSTATE.MASTER;
		Assert.Equal( new[]{ true, true, false, false }, faces.Select( f => (bool)Call( a, "IsPossibleToScratch", f ) ) );
		Call( a, "SetScratchAnimation", ExObject.eSIDE.LEFT );
		Assert.Equal( "scratch_" + a._direction + "_LEFT", a._sprite.AnimationName() );
	}
}
