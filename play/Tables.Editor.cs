using System;
using System.Linq;

/// <summary>
/// The level editor scene: EditorLoop with the game's GameLoop beside it for test-play, the camera it edits
/// through, and for test-play the game scene's HUD, pool and HUD cameras (Tables.Game.cs).
/// </summary>
public static partial class Tables
{
	static partial void EditorScenes()
	{
		string[] cars = { "Prefabs/Region_1_Car", "Prefabs/Region_2_Car", "Prefabs/Region_3_Car", "Prefabs/Region_4_Car", "Prefabs/Region_5_Car" };
		string[] skies = { "Parallax/Jungle", "Parallax/Desert", "Parallax/Ice", "Parallax/Sky", "Parallax/Jungle" };
		string[] game = Scenes.First(s => s.Key == "game").Value;
		Scene("editor", new[] {
			"Globals: Globals",
			// Before the camera's pan, so that a drag that moves an object freezes the camera first.
			"MainLoop #EditorLoop: EditorLoop GameLoop {gap[]=50, TheCars=" + string.Join(" ", cars) + ", TheSky=" + string.Join(" ", skies) + "}",
			"Main Camera #MainCamera: Camera CameraManager CameraFollow RenderBounding {orthographic=true, orthographicSize=30, position=40 10 -100, z_distance=-34, camera=Main Camera}",
			"MainLoop {camManager=Main Camera}",
			"TheGrid",
			"Seperator: MeshRenderer {position=999 999 999}" }
			.Concat(game.Where(l => new[] { "Main Camera/", "GUICamera", "CameraHUD_Testing", "TargetLock_Weapon", "ObjectPool", "HUD" }.Any(l.StartsWith))).ToArray());
		Empty("EditorLoop.curSelObj", "EditorLoop.creationtmp", "EditorLoop.statScreen");
		LevelPrefabs();
	}
}
