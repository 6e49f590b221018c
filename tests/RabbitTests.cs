/*
 * Starts saves with a born count, a rabbit stomach value and rabbit tree nodes. It then checks
 * entry through the hole, slot numbers and leaders, body colour, eating bait, stopping on contact
 * and reactions to the parent. Start turns each node such as "3_0" into the key KEY_STATE_5_3_0
 * with value 2. PutBait instantiates the Food prefab under the view as bait. Most tests run frames
 * and end by asserting no engine errors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rabbits (Rabbit on Chick), brought in by PigManager.
public class RabbitTests
{
	// The rabbit's tree nodes "lv_node" mastered, rabbits born, stomach, no opening.
	static PigManager Start( int born, int stomach, params string[] nodes )
	{
		var save = new Dictionary<string, int>{ { "KEY_OPENING", 0 }, { "KEY_BORN_4", born }, { "KEY_STOMACH_4", stomach } };
		foreach( string n in nodes ){ save["KEY_STATE_5_" + n] = 2; }
		return Game.Start( save );
	}

	/// <summary>
	/// The four nodes passed when a test needs the rabbit to walk.
	/// </summary>
	static readonly string[] WALKS = { "0_0", "1_0", "2_0", "3_0" };

	[Fact]
	public void ComesInThroughTheHoleThenWalks()
	{
		PigManager pm = Start( 0, 20, WALKS );
		Rabbit rb = (Rabbit)pm._rabbit[0];
		Assert.False( rb.gameObject.activeSelf );
		// With none born the rabbit stays inactive until AdmissionHiberRabbit(0) activates it,
		// still not running.
		pm.AdmissionHiberRabbit( 0 );
		Assert.True( rb.gameObject.activeSelf && !rb.running );
		Vector3 from = rb.transform.localPosition;
		bool walked = false;
		// The flag is ORed each frame, so a single WALK frame within 600 is enough.
		for( int f = 0; f < 600; f++ ){ Game.Frames( 1 ); walked |= rb._state == ExObject.eSTATE.WALK; }
		Assert.True( rb.running && walked );
		Assert.NotEqual( (Vector2)from, (Vector2)rb.transform.localPosition );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void FindsItsSlotAndLeaderByName()
	{
		PigManager pm = Start( 0, 20 );
		Rabbit first = (Rabbit)pm._rabbit[0], third = (Rabbit)pm._rabbit[2];
		Assert.Null( first._leader );
		// Slot 0 is number 30 and slot 2 is 32; the third rabbit's list holds the first three and
		// a null fourth entry.
		Assert.Equal( 30, first.no );
		Assert.Same( first, third._leader );
		Assert.Equal( 32, third.no );
		Assert.Equal( new Chick[]{ first, (Rabbit)pm._rabbit[1], third, null }, third._chicks );
		Assert.True( third.IsRabbit() );
	}

	// Sheets "run_<colour>_…": yellow (2) alone until the colour node, then gray (1) or yellow.
	[Theory]
	[InlineData( false, "2" )]
	[InlineData( true, "12" )]
	public void DrawsItsColourOnlyAfterTheColourNode( bool colour, string seen )
	{
		PigManager pm = Start( 0, 20, colour ? new[]{ "0_0", "4_0" } : new[]{ "0_0" } );
		Rabbit rb = (Rabbit)pm._rabbit[0];
		var colours = new SortedSet<char>();
		// Character 4 is the one right after "run_", for example '2' in "run_2_…"; twenty
		// readmissions collect every colour drawn, and the SortedSet joins them in order.
		for( int i = 0; i < 20; i++ ){ rb.Admission( pm._hole, true ); colours.Add( rb._body.AnimationName()[4] ); }
		Assert.Equal( seen, string.Concat( colours ) );
	}

	static Food PutBait( Vector3 at )
	{
		Food food = ( (GameObject)UnityEngine.Object.Instantiate( Resources.Load( "prefab/Food" ) ) ).GetComponent<Food>();
		food._type = Data.eFOOD_TYPE.BAIT;
		// Parenting to the view puts the localPosition given by callers in the same space as the
		// rabbit's.
		food.transform.parent = Utils.ViewObj().transform;
		food.transform.localPosition = at;
		return food;
	}

	// Empty, it asks for bait, goes to it and eats till the kind's stomach holds 40 a rabbit born.
	[Theory]
	[InlineData( 1 )]
	[InlineData( 2 )]
	public void EatsBaitUpToTheLimitByBornCount( int born )
	{
		// Node 7_0 and an empty stomach make the rabbit expect bait after 40 frames.
		PigManager pm = Start( born, 0, "0_0", "1_0", "2_0", "3_0", "7_0" );
		Rabbit rb = (Rabbit)pm._rabbit[0];
		Game.Frames( 40 );
		Assert.Equal( Data.eFOOD_TYPE.BAIT, rb._expect_food );
		// A large amount keeps the bait from running out before the stomach limit is reached.
		PutBait( rb.transform.localPosition + new Vector3( 60, 0, 0 ) )._amount = 10000;
		bool ate = false, eating = false;
		// Stops once some rabbit has eaten and none is eating any more, or after 900 frames.
		for( int f = 0; f < 900 && !( ate && !eating ); f++ )
		{
			Game.Frames( 1 );
			eating = pm._rabbit.Cast<Rabbit>().Any( r => r._state == ExObject.eSTATE.EATING );
			ate |= eating;
		}
		Assert.True( ate );
		// The limit is 40 per rabbit born: 40 for one and 80 for two.
		Assert.Equal( 40 * born, pm.d.stomach[(int)Data.eSON.RABBIT] );
		Assert.Equal( Data.eFOOD_TYPE.NONE, rb._expect_food );
		Assert.Empty( Engine.Errors );
	}

	// Walking, it stops when more than one piglet or other friend touches it, unless it goes to the food it wants.
	[Theory]
	[InlineData( 1, 0, false, ExObject.eSTATE.WALK )]
	[InlineData( 2, 0, false, ExObject.eSTATE.STAY )]
	[InlineData( 0, 2, false, ExObject.eSTATE.STAY )]
	[InlineData( 2, 0, true, ExObject.eSTATE.WALK )]
	public void StopsWhenTouchingMoreThanOne( int pigs, int friends, bool food, ExObject.eSTATE state )
	{
		// The food case starts with an empty stomach and node 7_0 so the rabbit wants the bait put
		// 200 away.
		PigManager pm = Start( 1, food ? 0 : 20, food ? WALKS.Append( "7_0" ).ToArray() : WALKS );
		Rabbit rb = (Rabbit)pm._rabbit[0];
		Game.Frames( 40 );
		if( food ){ PutBait( rb.transform.localPosition + new Vector3( 200, 0, 0 ) ); }
		while( rb._state != ExObject.eSTATE.WALK ){ Game.Frames( 1 ); }
		// Contacts are injected directly; the rabbit stops in the one following frame only with
		// two piglets or two other friends, unless it is heading to food.
		for( int i = 0; i < pigs; i++ ){ rb._collider_list.Add( pm._parent_pig._little_pig[i] ); }
		rb._other_type_collider_friends_count = friends;
		Game.Frames( 1 );
		Assert.Equal( state, rb._state );
		Assert.Empty( Engine.Errors );
	}

	// Touching the parent: stepped around her at 60 a second when she sleeps or nurses, else pushed 1 away.
	[Theory]
	[InlineData( ExObject.eSTATE.SLEEP, ParentPig.eFEED.NONE, 1.2f )]
	[InlineData( ExObject.eSTATE.FEED, ParentPig.eFEED.FEEDING, 1.2f )]
	[InlineData( ExObject.eSTATE.FEED, ParentPig.eFEED.START, 1.0f )]
	[InlineData( ExObject.eSTATE.STAY, ParentPig.eFEED.NONE, 1.0f )]
	public void StepsAroundTheParentOrIsPushed( ExObject.eSTATE state, ParentPig.eFEED feed, float moved )
	{
		PigManager pm = Start( 1, 20, "0_0" );
		Rabbit rb = (Rabbit)pm._rabbit[0];
		ParentPig parent = pm._parent_pig;
		Game.Frames( 40 );
		// Placed 30 right of and 20 below the parent so that it touches her.
		rb.transform.localPosition = parent.transform.localPosition + new Vector3( 30, -20, 0 );
		parent._state = state;
		parent._feed_state = feed;
		Vector2 from = rb.transform.localPosition;
		Game.Frames( 1 );
		Vector2 to = rb.transform.localPosition;
		// In one frame it moves 1.2 when she sleeps or is feeding and 1.0 otherwise, and in every
		// case it ends farther from her.
		Assert.Equal( moved, Vector2.Distance( from, to ), 3 );
		Assert.True( Vector2.Distance( parent.transform.localPosition, to ) > Vector2.Distance( parent.transform.localPosition, from ) );
		Assert.Empty( Engine.Errors );
	}
}
