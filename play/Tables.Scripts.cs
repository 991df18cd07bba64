/*
 * Adds to the scene table the scenes for scripts that need a scene of their own. Register calls
 * ScriptScenes last among the scene groups, and only while the table is empty, so each Scene call
 * here takes the next build index after the other groups. Make turns each line into an object.
 */
using System;

/// <summary>
/// Small scenes for the scripts that no scene of the game holds (or that only run there in the middle of
/// a game), one a script or a group, named after it, with only what the scripts look up.
/// </summary>
public static partial class Tables
{
	/// <summary>
	/// The order of the calls below sets these scenes' build indices, so reordering them renumbers
	/// the scenes.
	/// </summary>
	static partial void ScriptScenes()
	{
		Scene("FacebookInGameManager",
			"GUICamera: Camera {orthographic=true}",
			"FacebookInGameManager: FacebookInGameManager");
		Scene("gametest",
			"gametest: gametest GameCenter");
		// "hud" must come before its children, because Make looks up made[parentPath] and throws
		// when the parent is missing. joystickPlane has a BoxCollider and no position of its own,
		// so it gets a separate spot when its local position is still zero.
		Scene("joysticks",
			"GUICamera #HUDCamera: Camera {orthographic=true}",
			"BPJoystick: BPJoystick {pixelInset=100 100 100 100}",
			"BoostButton: GUITexture BoostButton {pixelInset=1080 100 100 100}",
			"hud {position=-5 -3 10}",
			"hud/BackGround",
			"hud/joystickPlane: joystickPlane BoxCollider",
			"touchRotate: touchRotate {stringToEdit=0.1}",
			"targetItem");
		Scene("TunnelCar",
			"car: TunnelCar",
			"car/Hands: Animation",
			"car/particles",
			"car/particles/sparks: ParticleEmitter",
			"ramp: Ramp");
		// Objects are keyed by their full path, so "iphone/knob" is a new object, not the earlier
		// "knob".
		Scene("volumeControl",
			"Main Camera #MainCamera: Camera {orthographic=true}",
			"volumeTrack: MeshRenderer {position=0 2 10}",
			"knob: volumeControl {position=0 2 10, scale=0.5 0.5 0.5}",
			"knob/displayText: TextMesh",
			"iphone",
			"iphone/knob: volumeControlIphone {position=0 0 10, scale=0.5 0.5 0.5}",
			"iphone/knob/displayText: TextMesh");
		// position=0 0 10 makes the local position nonzero, so dragObject keeps that place instead
		// of taking a spot.
		Scene("dragObject",
			"Main Camera #MainCamera: Camera {orthographic=true}",
			"screensnap: screensnap {snappingPosition=TopRight, paddingTop=1, paddingRight=2}",
			"dragObject: dragObject BoxCollider {position=0 0 10}");
		// An editor piece's snap handle, in the editor's company: EditorLoop, and the camera it pans by CameraManager.
		Scene("sliderDragScript",
			"GUICamera #MainCamera: Camera CameraManager {orthographic=true, orthographicSize=30, position=0 0 -100, camera=GUICamera}",
			"Globals: Globals",
			"MainLoop #EditorLoop: EditorLoop GameLoop {gap[]=50, camManager=GUICamera}",
			"TheGrid",
			"Seperator: MeshRenderer {position=999 999 999}",
			"bridge",
			"bridge/leftSnap: MeshRenderer",
			"bridge/rightSnap: sliderDragScript MeshRenderer {position=0 0 0.5}");
		// Set gives each setting to the first component on the object that declares that field.
		Scene("animations",
			"Globals: Globals {arabic=true}",
			"ObjectPool: ObjectPool",
			"number: TextMesh numberAnimation SetArabic3dTextHindu {autoStart=true, finishInt=100, delayTime=0.05}",
			"typing: TextMesh textAnimation3D {textHolder=hello, delay=0.1}",
			"typingGUI: GUIText textAnimationGUI {text=hi there, delay=0.1}",
			"offsetAnim: MeshRenderer OffsetAnimation {rows=2, columns=4, totalFrames=8, framesPerSecond=10}",
			"parallax: MeshRenderer OffsetParallaxScroll {scrollSpeed=10}",
			"sprite: MeshRenderer SpriteAnimation {Auto=true, mainWaitTime=0, rows=2, columns=4, totalFrames=8, framesPerSecond=10}",
			"bullet: MeshRenderer BulletAnimation {rows=2, columns=4, totalFrames=8, framesPerSecond=10}",
			"explosion: MeshRenderer ExplosionAnimation {customLoop=true, rows=4, columns=4, customLoopB=8, frameTime=0.05}",
			"flashing: MeshRenderer flashing",
			"spinning: spinning",
			"simpleRotation: simpleRotation",
			"circles: circlesBackground",
			"dna: DNAIcon TrailRenderer",
			"dna/icon: MeshRenderer",
			"tiltBonus: TiltBonus",
			"tilt: Animation TiltAnimation");
		// The name has the form "Component.field", which Register copies into Engine.LeftEmpty.
		Empty("numberAnimation.na");
		// Settings are split only on commas, so a text value keeps its inner space and is stored
		// as given.
		Scene("arabic",
			"hindu: TextMesh SetArabic3dTextHindu {text=المستوى 12, autoInitialize=true}",
			"hindu1: TextMesh SetArabic3dTextHindu1",
			"western: SetArabic3dText TextMesh {text=المستوى 12}",
			"gui: SetArabicText GUIText {text=مرحبا}",
			"example: SetArabicTextExample GUIText {text=مرحبا}");
	}
}
