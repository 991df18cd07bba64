using System;

/// <summary>The level editor scene: EditorLoop (with the game's GameLoop for test-play) and the camera it edits through.</summary>
public static partial class Tables
{
	static partial void EditorScenes()
	{
		Scene("editor",
			"Globals: Globals",
			// Before the camera's pan, so that a drag that moves an object freezes the camera first.
			"MainLoop #EditorLoop: EditorLoop GameLoop {gap[]=50}",
			"camManager: CameraManager {position=40 10 -100}",
			"camManager/camera #MainCamera: Camera {orthographic=true, orthographicSize=30}",
			"TheGrid",
			"Seperator: MeshRenderer {position=999 999 999}");
		Empty("EditorLoop.curSelObj", "EditorLoop.creationtmp", "EditorLoop.statScreen");
		// Set while the game runs, None in the scenes.
		Empty("Globals.loop", "Globals.car", "Globals.gameCamera", "Globals.joystickObj", "Globals.HUD", "Globals.touchManager", "Globals.carScript",
			"Globals.cameraScript", "Globals.fpsScript", "Globals.TargetLock", "Globals.TargetLock_Animation");
		LevelPrefabs();
	}
}
