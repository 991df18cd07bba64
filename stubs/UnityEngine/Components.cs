// Stand-in for the Unity engine's components and assets: Camera (screen/world conversion), colliders and
// Rigidbody (values, bounds), renderers, materials, textures, text, audio, animation, particles, joints.
// No rendering, sound or solving: they hold or record their values (see shared/DESIGN.md).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f;
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>
		/// Unlike Unity, which returns the first enabled camera tagged MainCamera, this takes
		/// whatever object the tag search finds and does not check that its camera is enabled.
		/// </summary>
		public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g == null ? null : g.camera; } }
		// The camera rendering now: set only while a camera's render callbacks run (OnPostRender), else null, as in Unity.
		public static Camera current { get; internal set; }
		public static Camera[] allCameras { get { return Engine.Objects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToArray(); } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }
		float HalfHeight(float z) { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z; }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(l.z); Rect pr = pixelRect;
			return new Vector3(pr.x + (l.x / (h * aspect) * 0.5f + 0.5f) * pr.width, pr.y + (l.y / h * 0.5f + 0.5f) * pr.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float h = HalfHeight(s.z); Rect pr = pixelRect;
			Vector3 l = new Vector3(((s.x - pr.x) / pr.width - 0.5f) * 2 * h * aspect, ((s.y - pr.y) / pr.height - 0.5f) * 2 * h, s.z);
			return transform.position + transform.rotation * l;
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}
	}

	public class Collider : Component
	{
		bool isEnabled = true;
		public bool isTrigger;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }
		internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds
		{
			get
			{
				Bounds l = LocalBounds; Vector3 e = l.extents;
				Bounds b = new Bounds(transform.TransformPoint(l.center), Vector3.zero);
				for (int i = 0; i < 8; i++) b.Encapsulate(transform.TransformPoint(l.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return b;
			}
		}
		internal virtual bool LocalRaycast(Ray local, out float t) { return LocalBounds.IntersectRay(local, out t); }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center; public float radius = 0.5f;
		internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2); } }
		internal override bool LocalRaycast(Ray r, out float t)
		{
			Vector3 oc = r.origin - center; float b = Vector3.Dot(oc, r.direction), c = oc.sqrMagnitude - radius * radius, disc = b * b - c;
			t = 0; if (disc < 0) return false;
			float s = (float)Math.Sqrt(disc); t = -b - s; if (t < 0) t = -b + s;
			if (t < 0) return false; if (c < 0) t = 0; return true;
		}
	}
	/// <summary>
	/// A mesh collider here is the base class's unit cube around its object, not the shape of a
	/// mesh as in Unity.
	/// </summary>
	public class MeshCollider : Collider { }
	public struct WheelFrictionCurve { public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness; }
	public struct WheelHit { public Collider collider; public Vector3 point, normal; }
	public class WheelCollider : Collider
	{
		public Vector3 center; public float radius = 0.5f, suspensionDistance = 0.3f, mass = 1, motorTorque, brakeTorque, rpm;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;
		public JointSpring suspensionSpring;
		internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2); } }
		/// <summary>
		/// Unity simulates the wheel, but here a ground hit is the nearest collider outside this
		/// wheel's root hierarchy that a ray straight down from the wheel centre reaches within
		/// radius plus suspension distance.
		/// </summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit(); RaycastHit r;
			Vector3 origin = transform.TransformPoint(center);
			foreach (RaycastHit h in Physics.RaycastAll(new Ray(origin, -transform.up), radius + suspensionDistance).OrderBy(h => h.distance))
			{
				if (h.collider == this || h.collider.transform.IsChildOf(transform.root)) continue;
				r = h; hit.collider = r.collider; hit.point = r.point; hit.normal = r.normal; return true;
			}
			return false;
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode) { velocity += Delta(f, mode); }
		public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(transform.TransformDirection(f), mode); }
		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		public void AddTorque(Vector3 t, ForceMode mode) { angularVelocity += Delta(t, mode); }
		public void AddRelativeTorque(Vector3 t) { AddTorque(transform.TransformDirection(t)); }
		/// <summary>
		/// The position is ignored, so no torque results, unlike Unity, where a force off the
		/// centre of mass also turns the body.
		/// </summary>
		public void AddForceAtPosition(Vector3 f, Vector3 p) { AddForce(f); }
		Vector3 Delta(Vector3 f, ForceMode mode)
		{
			if (isKinematic) return Vector3.zero;
			switch (mode)
			{
				case ForceMode.Force: return f / mass * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}
		internal void Integrate(float dt)
		{
			if (isKinematic) return;
			Vector3 v = velocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			transform.position += v * dt;
			// Any one rotation-freeze flag stops all rotation here, where Unity freezes only the
			// named axes.
			if ((constraints & RigidbodyConstraints.FreezeRotation) == 0 && angularVelocity.sqrMagnitude > 0)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct JointSpring { public float spring, damper; }
	public struct SoftJointLimit { public float limit; }
	public class Joint : Component { public Rigidbody connectedBody; public float breakForce = float.PositiveInfinity; }
	public class HingeJoint : Joint { }
	public class ConfigurableJoint : Joint { public SoftJointLimit lowAngularXLimit, highAngularXLimit; }

	public class Shader : Object { }
	public class Texture : Object { public int width = 64, height = 64; }
	public class Texture2D : Texture { public Texture2D(int w, int h) { width = w; height = h; } }
	public class MeshFilter : Component { }
	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Material(string shaderSource) { shader = new Shader { name = shaderSource }; }
		/// <summary>
		/// No shader pass is set up; the stub always reports success.
		/// </summary>
		public bool SetPass(int pass) { return true; }
		public Material(Material m) { name = m.name; shader = m.shader; props = new Dictionary<string, object>(m.props); }
		internal Material() { }
		T Get<T>(string p, T d) { object v; return props.TryGetValue(p, out v) ? (T)v : d; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Color GetColor(string p) { return Get(p, Color.white); }
		public void SetColor(string p, Color c) { props[p] = c; }
		public Texture GetTexture(string p) { return Get<Texture>(p, null); }
		public void SetTexture(string p, Texture t) { props[p] = t; }
		public Vector2 GetTextureOffset(string p) { return Get(p + "_ST_offset", Vector2.zero); }
		public void SetTextureOffset(string p, Vector2 o) { props[p + "_ST_offset"] = o; }
		public void SetTextureScale(string p, Vector2 s) { props[p + "_ST_scale"] = s; }
	}

	public class Renderer : Component
	{
		bool isEnabled = true;
		Material shared, own;
		Material[] sharedList;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		/// <summary>
		/// With no material assigned, this makes a blank one named after the renderer, where Unity
		/// gives null.
		/// </summary>
		public Material sharedMaterial { get { return shared ?? (shared = new Material { name = name }); } set { shared = value; own = null; } }
		public Material material
		{
			get { if (own == null) { own = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; shared = own; } return own; }
			set { shared = value; own = value; }
		}
		public Material[] sharedMaterials { get { return sharedList ?? new[] { sharedMaterial }; } set { sharedList = value; if (value.Length > 0) sharedMaterial = value[0]; } }
		public Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.position, Vector3.zero);
				Vector3 e = transform.lossyScale * 0.5f;
				// The bounds are a unit cube under the object's transform, not the extent of a
				// mesh as in Unity.
				for (int i = 0; i < 8; i++) b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f)));
				return b;
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public bool autodestruct; }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "";
		public TextAnchor anchor;
		public TextAlignment alignment;
		public float characterSize = 1;
	}
	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement { public string text = ""; }
	/// <summary>
	/// Only pixelInset is tested, unlike Unity, which also places the texture by its transform's
	/// position.
	/// </summary>
	public class GUITexture : GUIElement { public Rect pixelInset; public bool HitTest(Vector3 p) { return pixelInset.Contains(p); } }

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time, minDistance = 1, spread;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound plays and time does not advance, so isPlaying stays true until Stop, even for a
		/// clip that does not loop; Unity clears it when a one-shot clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; time = 0; }
		public void Stop() { isPlaying = false; }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum QueueMode { CompleteOthers, PlayNow }
	public enum PlayMode { StopSameLayer, StopAll }
	public struct Keyframe { public float time, value; public Keyframe(float t, float v) { time = t; value = v; } }
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] k) { keys = k; }
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
		/// <summary>
		/// Values are interpolated linearly between keys with no tangents, unlike Unity's curves.
		/// For example, keys (0,0) and (2,10) evaluated at 0.5 give 2.5.
		/// </summary>
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time) return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}
	public class AnimationEvent
	{
		public float time;
		public string functionName = "";
	}
	public class AnimationClip : Object
	{
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public float length;
		public WrapMode wrapMode;
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}
	public class AnimationState
	{
		internal float lastTime;
		public AnimationClip clip;
		public string name;
		public float time, speed = 1;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
	}
	/// <summary>Plays its clips' AnimationEvents at their times; a placeholder clip has length 0.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		public AnimationState this[string name] { get { return State(name); } }
		AnimationState State(string name)
		{
			AnimationState s;
			if (!states.TryGetValue(name, out s))
			{
				AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
				states[name] = s = new AnimationState { name = name, clip = c, wrapMode = wrapMode };
			}
			return s;
		}
		public int GetClipCount() { return states.Count; }
		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		/// <summary>
		/// The mode is ignored, every state is stopped, and the result is always true, even for a
		/// name with no clip; Unity stops only the same layer under StopSameLayer and returns false
		/// when the clip is missing.
		/// </summary>
		public bool Play(string name, PlayMode mode)
		{
			foreach (AnimationState o in states.Values) o.enabled = false;
			AnimationState s = State(name);
			s.enabled = true; s.time = 0; s.lastTime = -1;
			Player.Track(this);
			return true;
		}
		/// <summary>
		/// There is no blend: the clip starts at once.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// Nothing is queued here. A CompleteOthers request while something plays only returns the
		/// state and never starts it, where Unity would play a copy after the others finish.
		/// </summary>
		public AnimationState PlayQueued(string name, QueueMode q) { if (q == QueueMode.PlayNow || !isPlaying) Play(name); return State(name); }
		public AnimationState CrossFadeQueued(string name, float fade, QueueMode q) { return PlayQueued(name, q); }
		public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0; }
		public void Rewind(string name) { State(name).time = 0; }
		internal void Tick(float dt)
		{
			foreach (AnimationState s in states.Values.ToList())
			{
				if (!s.enabled) continue;
				float from = s.time;
				s.time += dt * s.speed;
				foreach (AnimationEvent e in s.clip.events.ToList())
					if (e.time > from - 1e-6f && e.time <= s.time && !(s.lastTime >= e.time)) { s.lastTime = e.time; gameObject.SendMessage(e.functionName, null, SendMessageOptions.RequireReceiver); }
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip.wrapMode;
				if (s.time >= s.length)
				{
					if ((w == WrapMode.Loop || w == WrapMode.PingPong) && s.length > 0) { s.time %= s.length; s.lastTime = -1; }
					else if (w != WrapMode.ClampForever) { s.enabled = false; s.time = s.length; }
				}
			}
		}
	}
	internal static class Player
	{
		static List<Animation> playing = new List<Animation>();
		internal static void Track(Animation a) { if (!playing.Contains(a)) playing.Add(a); }
		internal static void Tick(float dt)
		{
			playing.RemoveAll(a => a.destroyed || a.gameObject == null || a.gameObject.destroyed);
			foreach (Animation a in playing.ToList()) if (a.enabled && a.gameObject.activeInHierarchy) a.Tick(dt);
		}
	}

	public struct Particle { public Vector3 position; public float energy; public Color color; }
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public Particle[] particles = new Particle[0];
		/// <summary>Records count particles at the emitter, for the script to place.</summary>
		public void Emit(int count) { particles = (particles ?? new Particle[0]).Concat(Enumerable.Repeat(new Particle { position = transform.position, color = Color.white }, count)).ToArray(); }
	}
}
