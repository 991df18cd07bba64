// Replaces GoKit's GoTweenConfig (Prime31 GoKit): what a GoTween moves, to which values, with
// which easing and how many iterations.
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig {
	// One value moved: 0 localPosition, 1 position, 2 localScale, 3 local euler angles, 4 material
	// colour. The start is taken when the tween first runs; a relative end is added to it.
	internal class Prop {
		public int kind;
		public bool relative;
		public Vector3 from, to;
		public Color fromC, toC;
	}

	internal List<Prop> props = new List<Prop>();
	internal GoEaseType easeType;
	internal int iterations = 1;
	internal GoLoopType loopType;

	GoTweenConfig add(int kind, Vector3 to, bool relative) {
		props.Add(new Prop { kind = kind, to = to, relative = relative });
		return this;
	}

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) {
		return add(0, endValue, isRelative);
	}

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false) {
		return add(1, endValue, isRelative);
	}

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false) {
		return add(2, endValue, isRelative);
	}

	public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false) {
		return add(3, endValue, isRelative);
	}

	// GoMaterialColorType.Color is the material's main colour, the only one there is.
	public GoTweenConfig materialColor(Color endValue, GoMaterialColorType colorType = GoMaterialColorType.Color, bool isRelative = false) {
		props.Add(new Prop { kind = 4, toC = endValue, relative = isRelative });
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType) {
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig setIterations(int iterations, GoLoopType loopType = GoLoopType.RestartFromBeginning) {
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}
}
