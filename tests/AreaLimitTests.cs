/*
 * Checks the screen fit at 1080x2160 and then at 1080x1920. It builds Manager and a
 * Character/Camera/View chain, with UI and both AREA_LIMIT markers under View, then runs one
 * frame. It then checks the scales, View's offset, one screen position and the AreaLimit edges.
 * The expected 0.889 is 1920/2160, and at 1080x1920 the same scale is 1.
 */
using UnityEngine;
using Xunit;

// The screen fit. The objects AreaLimit looks up, the two markers under the scaled view.
public class AreaLimitTests
{
	[Fact]
	public void FitsTheScreenAndFollowsANewResolution()
	{
		Engine.Reset();
		Screen.width = 1080;
		Screen.height = 2160;
		GameObject manager = new GameObject( "Manager" );
		GameObject view = new GameObject( "View" );
		Transform character = new GameObject( "Character" ).transform;
		GameObject camera = new GameObject( "Camera" );
		camera.transform.parent = character;
		view.transform.parent = camera.transform;
		GameObject ui = new GameObject( "UI" );
		ui.transform.parent = view.transform;
		GameObject lt = new GameObject( "AREA_LIMIT_L_TOP" );
		GameObject rb = new GameObject( "AREA_LIMIT_R_BOTTOM" );
		lt.transform.parent = view.transform;
		rb.transform.parent = view.transform;
		lt.AddComponent<AreaLimit>();
		rb.AddComponent<AreaLimit>();
		Engine.Step();

		Assert.Equal( 0.889f, manager.transform.localScale.x, 3 );
		Assert.Equal( 5.56f, view.transform.localPosition.y, 2 );
		Assert.Equal( 0.86f, view.transform.localScale.x, 2 );
		Assert.Equal( 168.75f, Camera.main.WorldToScreenPoint( ui.transform.position ).y, 2 );
		AssertEdges( view.transform );

		Screen.width = 1080;
		Screen.height = 1920;
		Engine.Step();
		Assert.Equal( 1.0f, manager.transform.localScale.x, 3 );
		Assert.Equal( 0.0f, view.transform.localPosition.y, 3 );
		AssertEdges( view.transform );
		Assert.Empty( Engine.Errors );
	}

	/// <summary>
	/// Projects screen points through Camera.main into the given transform's local space, and
	/// requires AreaLimit's statics to match within 3 decimals. Left and top come from the top-left
	/// corner, right and bottom from the right edge at a quarter of the height (540 at 2160), and
	/// the centre from mid-width at 60% height.
	/// </summary>
	static void AssertEdges( Transform parent )
	{
		Vector3 lt = parent.InverseTransformPoint( Camera.main.ScreenToWorldPoint( new Vector2( 0, Screen.height ) ) );
		Vector3 rb = parent.InverseTransformPoint( Camera.main.ScreenToWorldPoint( new Vector2( Screen.width, Screen.height / 4 ) ) );
		Vector3 c = parent.InverseTransformPoint( Camera.main.ScreenToWorldPoint( new Vector2( Screen.width / 2, Screen.height * 0.6f ) ) );
		Assert.Equal( lt.x, AreaLimit._screen_left, 3 );
		Assert.Equal( lt.y, AreaLimit._screen_top, 3 );
		Assert.Equal( rb.x, AreaLimit._screen_right, 3 );
		Assert.Equal( rb.y, AreaLimit._screen_bottom, 3 );
		Assert.Equal( c.x, AreaLimit._screen_center.x, 3 );
		Assert.Equal( c.y, AreaLimit._screen_center.y, 3 );
	}
}
