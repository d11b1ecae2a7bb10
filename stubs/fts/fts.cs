// Stand-in for the fts ballistic solver: launch velocities that make a projectile under gravity hit a point or a moving target.
#pragma warning disable CS8981 // the solver class has the all-lower-case name its callers use
using System;
using System.Collections.Generic;
using UnityEngine;

public static class fts
{
	// The launch velocities of speed proj_speed that hit a target moving at target_velocity, gravity
	// pulling down the y axis. Returns how many were found (0 to 2): s0 is the one that hits soonest
	// (the lower arc), s1 the next.
	public static int solve_ballistic_arc(Vector3 proj_pos, float proj_speed, Vector3 target_pos, Vector3 target_velocity, float gravity, out Vector3 s0, out Vector3 s1)
	{
		s0 = Vector3.zero;
		s1 = Vector3.zero;
		if (proj_speed <= 0f)
		{
			return 0;
		}

		// The shot must cover D + V t + G t^2 in time t at speed s, with G = (0, g/2, 0):
		// |D + V t + G t^2|^2 = s^2 t^2, a quartic in t.
		double dx = target_pos.x - proj_pos.x;
		double dy = target_pos.y - proj_pos.y;
		double dz = target_pos.z - proj_pos.z;
		double vx = target_velocity.x;
		double vy = target_velocity.y;
		double vz = target_velocity.z;
		double gy = gravity * 0.5;
		double s = proj_speed;

		double[] c = new double[5];
		c[4] = gy * gy;
		c[3] = 2 * gy * vy;
		c[2] = vx * vx + vy * vy + vz * vz + 2 * gy * dy - s * s;
		c[1] = 2 * (dx * vx + dy * vy + dz * vz);
		c[0] = dx * dx + dy * dy + dz * dz;

		List<double> times = new List<double>();
		foreach (double t in RealRoots(c))
		{
			if (t > 1e-9)
			{
				times.Add(t);
			}
		}
		times.Sort();

		int found = 0;
		for (int i = 0; i < times.Count && found < 2; i++)
		{
			double t = times[i];
			Vector3 v = new Vector3((float)((dx + vx * t) / t), (float)((dy + vy * t + gy * t * t) / t), (float)((dz + vz * t) / t));
			if (found == 0)
			{
				s0 = v;
			}
			else
			{
				s1 = v;
			}
			found++;
		}
		return found;
	}

	// A lob at a target moving at target_velocity, flying across at lateral_speed and peaking
	// max_height_offset above the higher of the launch point and the impact point. impact_point is
	// where the target will be when the shot lands; it is set whenever the shot can catch the target,
	// even when no arc reaches that peak (then the result is false).
	public static bool solve_ballistic_arc_lateral(Vector3 proj_pos, float lateral_speed, Vector3 target, Vector3 target_velocity, float max_height_offset, out Vector3 fire_velocity, out float gravity, out Vector3 impact_point)
	{
		fire_velocity = Vector3.zero;
		gravity = 0f;
		impact_point = Vector3.zero;
		if (lateral_speed <= 0f)
		{
			return false;
		}

		// Across the ground the shot covers Dh + Vh t at speed s: |Dh + Vh t| = s t, a quadratic in t.
		double dx = target.x - proj_pos.x;
		double dz = target.z - proj_pos.z;
		double vx = target_velocity.x;
		double vz = target_velocity.z;
		double s = lateral_speed;
		double[] c = new double[3];
		c[2] = vx * vx + vz * vz - s * s;
		c[1] = 2 * (dx * vx + dz * vz);
		c[0] = dx * dx + dz * dz;

		double time = double.MaxValue;
		foreach (double t in RealRoots(c))
		{
			if (t > 1e-9 && t < time)
			{
				time = t;
			}
		}
		if (time == double.MaxValue)
		{
			return false;
		}

		impact_point = target + target_velocity * (float)time;
		float peak = Mathf.Max(proj_pos.y, impact_point.y) + max_height_offset;
		Vector3 across = new Vector3((float)((dx + vx * time) / time), 0f, (float)((dz + vz * time) / time));
		return Lob(proj_pos.y, impact_point.y, peak, (float)time, across, out fire_velocity, out gravity);
	}

	// A lob at a still target, flying across at lateral_speed with its highest point at the height
	// max_height.
	public static bool solve_ballistic_arc_lateral(Vector3 proj_pos, float lateral_speed, Vector3 target, float max_height, out Vector3 fire_velocity, out float gravity)
	{
		fire_velocity = Vector3.zero;
		gravity = 0f;
		if (lateral_speed <= 0f)
		{
			return false;
		}
		Vector3 across = new Vector3(target.x - proj_pos.x, 0f, target.z - proj_pos.z);
		float distance = across.magnitude;
		if (distance <= 1e-6f)
		{
			return false;
		}
		float time = distance / lateral_speed;
		return Lob(proj_pos.y, target.y, max_height, time, across * (lateral_speed / distance), out fire_velocity, out gravity);
	}

	// The gravity and upward speed of the arc that leaves height fromY, tops out at peak and comes
	// down to toY after time seconds: rising a = peak - fromY takes sqrt(2a/g) and falling
	// b = peak - toY takes sqrt(2b/g), so sqrt(g) = (sqrt(2a) + sqrt(2b)) / time.
	static bool Lob(float fromY, float toY, float peak, float time, Vector3 across, out Vector3 fire_velocity, out float gravity)
	{
		fire_velocity = Vector3.zero;
		gravity = 0f;
		double rise = peak - fromY;
		double fall = peak - toY;
		if (time <= 0f || rise < 0 || fall < 0 || rise + fall <= 0)
		{
			return false;
		}
		double root = (Math.Sqrt(2 * rise) + Math.Sqrt(2 * fall)) / time;
		double g = root * root;
		gravity = (float)g;
		fire_velocity = new Vector3(across.x, (float)Math.Sqrt(2 * g * rise), across.z);
		return true;
	}

	// The real roots of c[0] + c[1] t + ... + c[n] t^n. Between two turning points (the roots of the
	// derivative) the polynomial is monotone, so each such stretch holds at most one root, found by
	// halving.
	static List<double> RealRoots(double[] c)
	{
		List<double> roots = new List<double>();
		double largest = 0;
		for (int i = 0; i < c.Length; i++)
		{
			largest = Math.Max(largest, Math.Abs(c[i]));
		}
		if (largest == 0)
		{
			return roots;
		}
		int n = c.Length - 1;
		while (n > 0 && Math.Abs(c[n]) <= largest * 1e-12)
		{
			n--;
		}
		if (n == 0)
		{
			return roots;
		}
		if (n == 1)
		{
			roots.Add(-c[0] / c[1]);
			return roots;
		}

		double[] derivative = new double[n];
		for (int i = 0; i < n; i++)
		{
			derivative[i] = (i + 1) * c[i + 1];
		}
		double bound = 1;
		for (int i = 0; i < n; i++)
		{
			bound = Math.Max(bound, 1 + Math.Abs(c[i] / c[n]));
		}
		List<double> points = new List<double>();
		points.Add(-bound);
		List<double> turns = RealRoots(derivative);
		turns.Sort();
		foreach (double x in turns)
		{
			if (x > -bound && x < bound)
			{
				points.Add(x);
			}
		}
		points.Add(bound);

		for (int i = 0; i < points.Count; i++)
		{
			double x = points[i];
			if (Math.Abs(Eval(c, n, x)) <= 1e-12 * Magnitude(c, n, x))
			{
				AddRoot(roots, x);
			}
			if (i + 1 < points.Count)
			{
				double a = x;
				double b = points[i + 1];
				double fa = Eval(c, n, a);
				double fb = Eval(c, n, b);
				if (fa * fb < 0)
				{
					for (int k = 0; k < 200; k++)
					{
						double m = 0.5 * (a + b);
						double fm = Eval(c, n, m);
						if (fm == 0)
						{
							a = m;
							b = m;
							break;
						}
						if (fa * fm < 0)
						{
							b = m;
						}
						else
						{
							a = m;
							fa = fm;
						}
					}
					AddRoot(roots, 0.5 * (a + b));
				}
			}
		}
		return roots;
	}

	static void AddRoot(List<double> roots, double x)
	{
		foreach (double r in roots)
		{
			if (Math.Abs(r - x) <= 1e-9 * Math.Max(1, Math.Abs(x)))
			{
				return;
			}
		}
		roots.Add(x);
	}

	static double Eval(double[] c, int n, double x)
	{
		double v = 0;
		for (int i = n; i >= 0; i--)
		{
			v = v * x + c[i];
		}
		return v;
	}

	// The size of the terms summed at x, to judge when a value is zero.
	static double Magnitude(double[] c, int n, double x)
	{
		double m = 0;
		double p = 1;
		double ax = Math.Abs(x);
		for (int i = 0; i <= n; i++)
		{
			m += Math.Abs(c[i]) * p;
			p *= ax;
		}
		return m;
	}
}
