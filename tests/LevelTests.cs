using UnityEngine;
using Xunit;

public class LevelTests
{
	static GameObject Player { get { return GameObject.Find("Player"); } }

	// The start: a level stands, the squirrel lands, and the level is counted.
	[Fact]
	public void LevelLoadsWithTheSquirrelOnTheGroundAndItsPickupsCounted()
	{
		Game.Load("Level1");
		Assert.Same(GameObject.Find("CameraPathController"), Camera.main.GetComponent<CameraController>().controller);
		Assert.Equal(PlayerAnimationScript.animType.Run, Player.GetComponent<PlayerAnimationScript>().CurrentAnim);
		Play.Seconds(1.5f);
		Assert.Equal(PlayerAnimationScript.animType.Idle, Player.GetComponent<PlayerAnimationScript>().CurrentAnim);
		Assert.Equal(-0.65f, Player.transform.position.y, 3);
		GUIControllerScript gui = GameObject.Find("GUIController").GetComponent<GUIControllerScript>();
		Assert.Equal(2, gui.shellTotal);
		Assert.Equal(1, gui.stoneTotal);
	}
}
