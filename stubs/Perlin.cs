// Stands in for the Perlin noise helper that TeslaBolt calls: smooth gradient noise over 3D space, about
// -1..1, the same value for the same point. Each corner of the unit cube around the point takes a gradient
// from an integer hash of the corner's coordinates; the corners' slopes toward the point are blended with
// weights that ease in and out, so the noise is 0 on the lattice and smooth between.
using System;

public class Perlin
{
	public float Noise(float x, float y, float z)
	{
		int cx = (int)Math.Floor(x), cy = (int)Math.Floor(y), cz = (int)Math.Floor(z);
		float fx = x - cx, fy = y - cy, fz = z - cz;
		float sum = 0;
		for (int corner = 0; corner < 8; corner++)
		{
			int dx = corner & 1, dy = (corner >> 1) & 1, dz = corner >> 2;
			sum += Weight(fx, dx) * Weight(fy, dy) * Weight(fz, dz) * Slope(cx + dx, cy + dy, cz + dz, fx - dx, fy - dy, fz - dz);
		}
		return sum;
	}

	/// <summary>How much the corner on side d (0 or 1) counts at fraction f along one axis.</summary>
	static float Weight(float f, int d)
	{
		float e = f * f * f * (f * (f * 6 - 15) + 10);
		return d == 1 ? e : 1 - e;
	}

	/// <summary>The corner's gradient, three components in -1..1 from the hash of its coordinates, along the offset (u, v, w).</summary>
	static float Slope(int i, int j, int k, float u, float v, float w)
	{
		uint h = (uint)i * 73856093u ^ (uint)j * 19349663u ^ (uint)k * 83492791u;
		h ^= h >> 13;
		h *= 0x5bd1e995u;
		h ^= h >> 15;
		return ((h & 1023) / 511.5f - 1) * u + (((h >> 10) & 1023) / 511.5f - 1) * v + (((h >> 20) & 1023) / 511.5f - 1) * w;
	}
}
