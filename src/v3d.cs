using System;

/// <summary>
/// A point or vector on the match engine's pitch, in metres: vx along the pitch (goal lines at
/// x = -52 and 52), vy across it (touchlines at y = -34 and 34) and vz the height above the grass.
/// </summary>
public class v3d
{
	public float vx;
	public float vy;
	public float vz;

	public v3d()
	{
	}

	public v3d(float x, float y, float z)
	{
		vx = x;
		vy = y;
		vz = z;
	}

	public static v3d add(v3d a, v3d b)
	{
		return new v3d(a.vx + b.vx, a.vy + b.vy, a.vz + b.vz);
	}

	public static v3d sub(v3d a, v3d b)
	{
		return new v3d(a.vx - b.vx, a.vy - b.vy, a.vz - b.vz);
	}

	public static v3d scale(v3d a, float s)
	{
		return new v3d(a.vx * s, a.vy * s, a.vz * s);
	}

	public static float lengthSquared(v3d a)
	{
		return a.vx * a.vx + a.vy * a.vy + a.vz * a.vz;
	}

	public static float length(v3d a)
	{
		return (float)Math.Sqrt(lengthSquared(a));
	}

	/// <summary>
	/// The point t of the way from a to b (t = 0 gives a, t = 1 gives b).
	/// </summary>
	public static v3d lerp(v3d a, v3d b, float t)
	{
		return add(a, scale(sub(b, a), t));
	}
}
