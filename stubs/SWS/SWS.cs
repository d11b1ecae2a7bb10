// Stand-in for Simple Waypoint System: waypoint paths, and splineMove, which would move its object along one.
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
	public class PathManager : MonoBehaviour
	{
		// The waypoints, in order.
		public Transform[] waypoints = new Transform[0];

		// The points an object moving on the path passes, in world units.
		public virtual Vector3[] GetPathPoints()
		{
			List<Vector3> points = new List<Vector3>();
			for (int i = 0; i < waypoints.Length; i++)
			{
				if (waypoints[i] != null)
				{
					points.Add(waypoints[i].position);
				}
			}
			return points.ToArray();
		}
	}

	// A path drawn as a curve through its waypoints.
	public class BezierPathManager : PathManager
	{
		// Points set along each stretch between two waypoints.
		int detail = 10;

		// Each stretch is a cubic Bezier whose handles follow the neighbouring waypoints, so the curve
		// passes through every waypoint smoothly.
		public override Vector3[] GetPathPoints()
		{
			Vector3[] corners = base.GetPathPoints();
			if (corners.Length < 3 || detail < 1)
			{
				return corners;
			}
			List<Vector3> points = new List<Vector3>();
			for (int i = 0; i < corners.Length - 1; i++)
			{
				Vector3 p0 = corners[i];
				Vector3 p3 = corners[i + 1];
				Vector3 before = i > 0 ? corners[i - 1] : p0;
				Vector3 after = i + 2 < corners.Length ? corners[i + 2] : p3;
				Vector3 p1 = p0 + (p3 - before) / 6f;
				Vector3 p2 = p3 - (after - p0) / 6f;
				for (int k = 0; k < detail; k++)
				{
					float t = (float)k / detail;
					float u = 1f - t;
					points.Add(p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t));
				}
			}
			points.Add(corners[corners.Length - 1]);
			return points.ToArray();
		}
	}

	// Moves its object along the path that a scene sets; no scene data is loaded here, so it has no path and
	// its object stays where it is.
	public class splineMove : MonoBehaviour
	{
		// Units a second.
		public float speed = 5f;

		public void StartMove()
		{
		}

		public void Pause(float seconds = 0f)
		{
		}

		public void ChangeSpeed(float value)
		{
			speed = value;
		}
	}
}
