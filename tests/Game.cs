using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Starts the game as the start does, on a save given as PlayerPrefs ints, and drives it.
public static class Game
{
	public static PigManager Start( Dictionary<string, int> save = null, int frames = 2, int height = 1920 )
	{
		PlayerPrefs.Load( null );
		PlayerPrefs.DeleteAll();
		if( save != null ){ foreach( var kv in save ){ PlayerPrefs.SetInt( kv.Key, kv.Value ); } }
		Screen.width = 1080;
		Screen.height = height;
		Random.InitState( 1 );
		Application.OpenedURLs.Clear();
		Program.Build();
		Frames( frames );
		return GameObject.Find( "Character" ).GetComponent<PigManager>();
	}

	public static void Frames( int n, params string[] input )
	{
		Program.Run( n, input, null );
	}

	// Presses on the object at path, releases on the next frame, then runs a few more frames.
	public static void Tap( string path, int after = 2 )
	{
		Frames( 2 + after, "0 tap Character/Camera/View/" + path );
	}

	public static T Find<T>( string path ) where T : Component
	{
		return GameObject.Find( "Character/Camera/View/" + path ).GetComponent<T>();
	}
}
