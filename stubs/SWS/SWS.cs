// Stand-in for Simple Waypoint System: waypoint paths and splineMove, which moves its object along one on the frame loop.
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
		public int detail = 10;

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

	public class splineMove : MonoBehaviour
	{
		// The path to follow.
		public PathManager pathContainer;
		// Units a second.
		public float speed = 5f;

		Vector3[] points = new Vector3[0];
		int nextPoint;
		bool moving;
		float pausedFor;

		// Puts the object on the first point of the path and moves it along from there.
		public void StartMove()
		{
			points = pathContainer != null ? pathContainer.GetPathPoints() : new Vector3[0];
			pausedFor = 0f;
			if (points.Length == 0)
			{
				moving = false;
				return;
			}
			transform.position = points[0];
			nextPoint = 1;
			moving = true;
		}

		// Stops for this many seconds, then goes on (0 stops until the next StartMove).
		public void Pause(float seconds = 0f)
		{
			pausedFor = seconds > 0f ? seconds : float.PositiveInfinity;
		}

		public void ChangeSpeed(float value)
		{
			speed = value;
		}

		void Update()
		{
			if (!moving)
			{
				return;
			}
			if (pausedFor > 0f)
			{
				pausedFor -= Time.deltaTime;
				return;
			}
			float step = speed * Time.deltaTime;
			while (step > 0f && nextPoint < points.Length)
			{
				Vector3 here = transform.position;
				Vector3 to = points[nextPoint] - here;
				float left = to.magnitude;
				if (left <= step)
				{
					transform.position = points[nextPoint];
					step -= left;
					nextPoint++;
				}
				else
				{
					transform.position = here + to * (step / left);
					step = 0f;
				}
			}
			if (nextPoint >= points.Length)
			{
				moving = false;
			}
		}
	}
}
