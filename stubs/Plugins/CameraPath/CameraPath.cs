// Stand-in for Camera Path Animator (camera paths): path arithmetic on the path's points, joined by straight lines.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CameraPath : MonoBehaviour
{
	// The path's points in world space, in order.
	public List<Vector3> points = new List<Vector3>();
	// A looped path goes from its last point back to its first.
	public bool loop;

	// The percentage (0 to 1) of the path's point nearest to a position: by distance along the path,
	// or, with ignoreNormalisation, an equal share per section. The nearest point is computed
	// exactly, so refinements is not needed.
	public float GetNearestPoint(Vector3 fromPosition, bool ignoreNormalisation, int refinements)
	{
		int sections = SectionCount();
		if (sections == 0) return 0f;
		float total = TotalLength();
		float bestDistance = float.MaxValue;
		float bestPercentage = 0f;
		float lengthBefore = 0f;
		for (int i = 0; i < sections; i++)
		{
			Vector3 a = points[i];
			Vector3 b = points[(i + 1) % points.Count];
			Vector3 ab = b - a;
			float lengthSquared = Dot(ab, ab);
			float u = lengthSquared > 0f ? Math.Max(0f, Math.Min(1f, Dot(fromPosition - a, ab) / lengthSquared)) : 0f;
			float distance = Vector3.Distance(fromPosition, a + ab * u);
			float length = (float)Math.Sqrt(lengthSquared);
			if (distance < bestDistance)
			{
				bestDistance = distance;
				bestPercentage = ignoreNormalisation || total == 0f ? (i + u) / sections : (lengthBefore + u * length) / total;
			}
			lengthBefore += length;
		}
		return bestPercentage;
	}

	public Vector3 GetPathPosition(float percentage, bool ignoreNormalisation)
	{
		if (SectionCount() == 0) return points[0];
		float u;
		int i = Section(percentage, !ignoreNormalisation, out u);
		Vector3 a = points[i];
		return a + (points[(i + 1) % points.Count] - a) * u;
	}

	public Vector3 GetPathDirection(float percentage)
	{
		return GetPathDirection(percentage, true);
	}

	// The unit direction of the path at percentage (by distance along the path when normalisePercent).
	public Vector3 GetPathDirection(float percentage, bool normalisePercent)
	{
		if (SectionCount() == 0) return Vector3.forward;
		float u;
		int i = Section(percentage, normalisePercent, out u);
		Vector3 ab = points[(i + 1) % points.Count] - points[i];
		float length = (float)Math.Sqrt(Dot(ab, ab));
		return length > 0f ? ab * (1f / length) : Vector3.forward;
	}

	int SectionCount()
	{
		if (points.Count < 2) return 0;
		return loop ? points.Count : points.Count - 1;
	}

	float TotalLength()
	{
		float total = 0f;
		for (int i = 0; i < SectionCount(); i++)
		{
			total += Vector3.Distance(points[i], points[(i + 1) % points.Count]);
		}
		return total;
	}

	// The section a percentage falls in, and how far along it (0 to 1). A looped path wraps the
	// percentage round; an open one holds it between 0 and 1.
	int Section(float percentage, bool byDistance, out float u)
	{
		int sections = SectionCount();
		if (loop) percentage = percentage - (float)Math.Floor(percentage);
		else percentage = Math.Max(0f, Math.Min(1f, percentage));
		float total = TotalLength();
		if (byDistance && total > 0f)
		{
			float distance = percentage * total;
			for (int i = 0; i < sections; i++)
			{
				float length = Vector3.Distance(points[i], points[(i + 1) % points.Count]);
				if (distance <= length || i == sections - 1)
				{
					u = length > 0f ? Math.Min(1f, distance / length) : 0f;
					return i;
				}
				distance -= length;
			}
		}
		float position = percentage * sections;
		int section = Math.Min((int)Math.Floor(position), sections - 1);
		u = position - section;
		return section;
	}

	static float Dot(Vector3 a, Vector3 b)
	{
		return a.x * b.x + a.y * b.y + a.z * b.z;
	}
}
