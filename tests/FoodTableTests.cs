/*
 * Drives the running game's food tab and checks the meal table, its food buttons, the pedestal and
 * food dropped on the field. Open starts a save and taps the mode-3 icon. Tap and Drag turn world
 * positions into screen points and hand them to Game.Frames as timed input lines. B looks a button
 * up by food type among the table's children. The tests read state fields or call the nonpublic
 * IsValidFood by reflection. Most end with NoFoodTableErrors, which fails only on engine errors
 * whose stack trace names a food-table class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static System.FormattableString;
using F = Data.eFOOD_TYPE;

// The food tab (MealTable) on FoodManager, FoodButton, the pedestal (TableMini) and Food.
public class FoodTableTests
{
	/// <summary>
	/// A getter rather than a field, so every access finds the MealTable of the scene built by the
	/// latest Game.Start.
	/// </summary>
	static MealTable T { get { return Game.Find<MealTable>( "MealTable" ); } }

	// Food unlocked for grass, bait and fish; the parent's milk below 100.
	static PigManager Open( int milk = 50, int height = 1920 )
	{
		// Runs two frames after building and passes the screen height through to Game.Start.
		PigManager pm = Game.Start( new Dictionary<string, int>{ { "KEY_OPENING", 0 }, { "KEY_MILK", milk }, { "KEY_FOOD_4", 1 }, { "KEY_FOOD_3", 1 }, { "KEY_FOOD_6", 1 } }, 2, height );
		// The 30 frames after the tap let the tab open, so callers find the table already CONVEX.
		Game.Tap( "UI/Icon_MODE_3", 30 );
		return pm;
	}

	/// <summary>
	/// Searches direct children only and returns null when no FoodButton has that type; Tap and the
	/// assertions dereference the result without a check.
	/// </summary>
	static FoodButton B( F type )
	{
		foreach( Transform c in T.transform ){ FoodButton fb = c.GetComponent<FoodButton>(); if( fb != null && fb._type == type ){ return fb; } }
		return null;
	}

	/// <summary>
	/// One input line, "frame action x y", in screen coordinates; Invariant formats the floats the
	/// same way under any culture.
	/// </summary>
	static string At( int frame, string what, Vector3 world )
	{
		Vector3 s = Camera.main.WorldToScreenPoint( world );
		return Invariant( $"{frame} {what} {s.x} {s.y}" );
	}

	/// <summary>
	/// Press on frame 0 and release on frame 1 at the button's centre, then `after` more frames: 2
	/// + after in all.
	/// </summary>
	static void Tap( F type, int after = 10 )
	{
		Vector3 p = B( type ).transform.position;
		Game.Frames( 2 + after, At( 0, "down", p ), At( 1, "up", p ) );
	}

	/// <summary>
	/// Down on frame 0, four moves on frames 1 to 4 at quarter steps, up on frame 5. For example,
	/// from x 0 to x 4 the moves go to 1, 2, 3 and 4, so the pointer reaches the target on frame 4.
	/// This is 6 + after frames in all.
	/// </summary>
	static void Drag( Vector3 from, Vector3 to, int after = 5 )
	{
		List<string> input = new List<string>{ At( 0, "down", from ) };
		for( int i = 1; i <= 4; i++ ){ input.Add( At( i, "move", from + ( to - from ) * ( i / 4.0f ) ) ); }
		input.Add( At( 5, "up", to ) );
		Game.Frames( 6 + after, input.ToArray() );
	}

	static void NoFoodTableErrors()
	{
		// Plain substring tests, so "Table." also catches frames such as "MealTable." and
		// "TableMini.".
		string[] classes = { "Table.", "Food.", "FoodButton.", "FoodManager.", "PigManager.GetBgColor", "PigManager.IsRunningFriend" };
		// A null stack trace is treated as empty and so never matches.
		Assert.Empty( Engine.Errors.Where( e => classes.Any( m => ( e.StackTrace ?? "" ).Contains( m ) ) ) );
	}

	[Fact]
	public void ATapSetsTheFoodOnThePedestalAndADragOffTheTableGivesIt()
	{
		PigManager pm = Open();
		Assert.Equal( Table.eTABLE_STATE.CONVEX, T._table_state );
		// Sixty frames after the tap give the pedestal time to come up under the chosen food.
		Tap( F.GRASS, 60 );
		Assert.Same( B( F.GRASS ), T._current_food );
		TableMini pedestal = T.GetComponentInChildren<TableMini>();
		Assert.Equal( Table.eTABLE_STATE.CONVEX, pedestal._table_state );
		Assert.Equal( 1, Utils.GetChildSpriteStudioRoot( T.gameObject, "surface/food_text" ).FrameNow );
		Assert.Equal( B( F.GRASS ).transform.position.x, pedestal.transform.position.x, 3 );
		float home = B( F.BAIT ).transform.position.y;
		// Bait is unselected, so its y gives the home height; the selected grass sits 0.1 above
		// it.
		Assert.Equal( home + 0.1f, B( F.GRASS ).transform.position.y, 3 );

		// Dropped on the table it goes back; dropped on the field a grass lies there, eaten in three bites.
		Vector3 food = B( F.GRASS ).transform.position;
		// Half a unit up is still over the table: no Food is spawned and the button returns
		// exactly to where it started.
		Drag( food, food + new Vector3( 0.5f, 0.5f, 0 ) );
		Assert.Null( GameObject.Find( "Food(Clone)" ) );
		Assert.Equal( food, B( F.GRASS ).transform.position );
		// 2.5 up leaves the table, so a Food clone of the same type is made at the drop point.
		Drag( food, food + new Vector3( 0.5f, 2.5f, 0 ) );
		Food given = GameObject.Find( "Food(Clone)" ).GetComponent<Food>();
		Assert.Equal( F.GRASS, given._type );
		Assert.Equal( food.y + 2.5f, given.transform.position.y, 2 );
		// Three bites of 100 each: after two the food is still NORMAL, and the third makes it
		// EATEN and inactive.
		given.Eating( null, 100 );
		given.Eating( null, 100 );
		Assert.Equal( Food.eFOOD_STATE.NORMAL, given._food_state );
		given.Eating( null, 100 );
		Assert.Equal( Food.eFOOD_STATE.EATEN, given._food_state );
		Assert.False( given.gameObject.activeInHierarchy );
		NoFoodTableErrors();
	}

	[Theory]
	[InlineData( Data.eSEASON.SUMMER, 2, true )]
	[InlineData( Data.eSEASON.SUMMER, 3, true )]
	[InlineData( Data.eSEASON.SUMMER, 4, false )]
	[InlineData( Data.eSEASON.AUTUMN, 6, true )]
	[InlineData( Data.eSEASON.AUTUMN, 5, false )]
	[InlineData( Data.eSEASON.WINTER, 5, true )]
	[InlineData( Data.eSEASON.NONE, 2, false )]
	public void IsValidFoodBySeasonStomachAndMilk( Data.eSEASON season, int hungry, bool valid )
	{
		// Milk starts at 100, so milk alone cannot make food valid until it is lowered to 99
		// below.
		PigManager pm = Open( 100 );
		// IsValidFood is a nonpublic instance method, so it is found and invoked by reflection.
		MethodInfo isValid = typeof( MealTable ).GetMethod( "IsValidFood", BindingFlags.Instance | BindingFlags.NonPublic );
		Func<bool> check = () => (bool)isValid.Invoke( T, null );
		pm.d.season = season;
		// Empties only the stomach at index `hungry` and sets the other six to 10; with a friend
		// running, the rows show summer accepting 2 and 3 but not 4, autumn 6 but not 5, winter 5,
		// and no season accepting nothing.
		for( int i = 0; i < 7; i++ ){ pm.d.stomach[i] = ( i == hungry ) ? 0 : 10; }
		Assert.False( check() );	// no friend running, milk full
		// Slot 0 of the rabbits is cast to Chick, activated and set running, so the
		// season-and-stomach case is the one checked.
		Chick friend = (Chick)pm._rabbit[0];
		friend.gameObject.SetActive( true );
		friend.running = true;
		Assert.Equal( valid, check() );
		friend.running = false;
		// With the friend stopped, milk below 100 alone makes food valid whatever the season or
		// stomachs.
		pm.d.milk = 99;
		Assert.True( check() );
		// A sleeping parent makes food invalid even with milk at 99.
		pm._parent_pig._state = ExObject.eSTATE.SLEEP;
		Assert.False( check() );
	}

	[Fact]
	public void NobodyHungrySinksTheTableAndAHungerRaisesIt()
	{
		PigManager pm = Open( 100 );
		Script_SpriteStudio_Root text = Utils.GetChildSpriteStudioRoot( T.gameObject, "surface/food_text" );
		// With milk full and no hunger, 110 frames sink the table and switch the label to frame 2.
		Game.Frames( 110 );
		Assert.Equal( Table.eTABLE_STATE.CONCAVE, T._table_state );
		Assert.Equal( 2, text.FrameNow );
		// Lowering milk to 50 raises the table again within 15 frames, with the label on frame 0.
		pm.d.milk = 50;
		Game.Frames( 15 );
		Assert.Equal( Table.eTABLE_STATE.CONVEX, T._table_state );
		Assert.Equal( 0, text.FrameNow );
		// Leaving for the main tab sets the table to NONE and disables the button colliders.
		Game.Tap( "UI/Icon_MAIN", 30 );
		Assert.Equal( Table.eTABLE_STATE.NONE, T._table_state );
		Assert.False( B( F.GRASS )._box_collider.enabled );
		NoFoodTableErrors();
	}

	[Fact]
	public void AnotherFoodIsReservedTillThePedestalIsDown()
	{
		Open();
		TableMini pedestal = T.GetComponentInChildren<TableMini>();
		Tap( F.GRASS, 60 );
		// A second choice while the pedestal is up clears the current food, keeps grass as
		// previous and reserves bait.
		Tap( F.BAIT );
		Assert.Null( T._current_food );
		Assert.Same( B( F.GRASS ), T._prev_food );
		Assert.Same( B( F.BAIT ), T._reserve_food );
		Tap( F.GRAPE );	// locked: no change
		// Only the latest reservation is kept: fish replaces bait.
		Tap( F.FISH );
		Assert.Same( B( F.FISH ), T._reserve_food );
		Assert.Equal( Table.eTABLE_STATE.CONVEX, pedestal._table_state );
		// After 100 frames the reserved fish becomes current, both other slots are cleared, the
		// pedestal stands under fish and grass is back at home height.
		Game.Frames( 100 );
		Assert.Same( B( F.FISH ), T._current_food );
		Assert.Null( T._reserve_food );
		Assert.Null( T._prev_food );
		Assert.Equal( B( F.FISH ).transform.position.x, pedestal.transform.position.x, 3 );
		Assert.Equal( B( F.BAIT ).transform.position.y, B( F.GRASS ).transform.position.y, 3 );

		// FoodUnlock opens a locked food to a tap.
		T.FoodUnlock( F.GRAPE );
		Tap( F.GRAPE );
		Assert.Same( B( F.GRAPE ), T._reserve_food );
		NoFoodTableErrors();
	}

	// The 16:9 screen is narrower than the row; the 3:4 one holds it all, so a drag leaves it where it is.
	[Theory]
	[InlineData( 1920, "STRAWBERRY FISH APPLE GRAPE ORANGE BAIT GRASS" )]
	[InlineData( 1440, "GRAPE ORANGE BAIT GRASS STRAWBERRY FISH APPLE" )]
	public void TheRowWrapsAroundAtBothEndsOnlyWhenItOverflowsTheScreen( int height, string left )
	{
		Open( 50, height );
		// Casts 1 to 7 to food types, sorts the buttons by world x and joins their type names; a
		// value with no button would make B return null.
		Func<string> order = () => string.Join( " ", Enumerable.Range( 1, 7 ).Select( i => B( (F)i ) ).OrderBy( b => b.transform.position.x ).Select( b => b._type ) );
		Vector3 p = B( F.GRASS ).transform.position, at = p;
		// Drags 4.2 units left and waits 60 frames for the row to settle.
		Drag( p, p - new Vector3( 4.2f, 0, 0 ), 60 );
		Assert.Equal( left, order() );
		float[] x = Enumerable.Range( 1, 7 ).Select( i => B( (F)i ).transform.localPosition.x ).OrderBy( v => v ).ToArray();
		// Whatever the wrap, neighbouring buttons stay 100 local units apart.
		for( int i = 1; i < 7; i++ ){ Assert.Equal( 100.0f, x[i] - x[i-1], 3 ); }
		// Grass is left exactly in place only on the 1440-high screen, where the row fits.
		Assert.Equal( height == 1440, at == B( F.GRASS ).transform.position );
		Drag( p, p + new Vector3( 4.2f, 0, 0 ), 60 );
		Assert.Equal( "GRAPE ORANGE BAIT GRASS STRAWBERRY FISH APPLE", order() );
		// Seven buttons 100 apart span -300 to 300, so grape, first in the order, sits at -300 and
		// apple at 300.
		Assert.Equal( -300.0f, B( F.GRAPE ).transform.localPosition.x, 3 );
		NoFoodTableErrors();
	}

	[Theory]
	[InlineData( 0, -200, true )]
	[InlineData( -240, -130, true )]
	[InlineData( -260, -200, false )]
	[InlineData( 260, -200, false )]
	[InlineData( 0, -110, false )]
	[InlineData( 0, -290, false )]
	public void IsValidSetFoodInsideTheLines( float x, float y, bool inside )
	{
		// The rows put the accepted area's edges between |x| 240 and 260, between y -130 and -110
		// at the top, and between y -200 and -290 at the bottom.
		Open();
		Assert.Equal( inside, T.IsValidSetFood( new Vector2( x, y ) ) );
	}
}
