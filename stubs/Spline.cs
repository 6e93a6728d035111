// Replacement for SuperSplines' Spline: a path through its node transforms (its children, in order), straight
// from node to node, with the parameter 0..1 running along its length. Written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

public class Spline : MonoBehaviour
{
	List<Vector3> Nodes
	{
		get
		{
			var nodes = new List<Vector3>();
			for (int i = 0; i < transform.childCount; i++) nodes.Add(transform.GetChild(i).position);
			return nodes;
		}
	}

	/// <summary>The segment at param and how far along it, 0..1.</summary>
	void Locate(float param, out Vector3 start, out Vector3 end, out float along)
	{
		List<Vector3> nodes = Nodes;
		float total = 0;
		for (int i = 1; i < nodes.Count; i++) total += Vector3.Distance(nodes[i - 1], nodes[i]);
		float left = Mathf.Clamp01(param) * total;
		start = end = nodes[0];
		along = 0;
		for (int i = 1; i < nodes.Count; i++)
		{
			start = nodes[i - 1];
			end = nodes[i];
			float length = Vector3.Distance(start, end);
			if (left <= length || i == nodes.Count - 1)
			{
				along = length == 0 ? 1 : Mathf.Clamp01(left / length);
				return;
			}
			left -= length;
		}
	}

	public Vector3 GetPositionOnSpline(float param)
	{
		Vector3 start, end;
		float along;
		Locate(param, out start, out end, out along);
		return Vector3.Lerp(start, end, along);
	}

	/// <summary>Facing along the path.</summary>
	public Quaternion GetOrientationOnSpline(float param)
	{
		Vector3 start, end;
		float along;
		Locate(param, out start, out end, out along);
		return Quaternion.LookRotation(end - start);
	}

	/// <summary>Samples start..end by step, then narrows around the best sample iterations times.</summary>
	public float GetClosestPointParam(Vector3 point, int iterations, float start, float end, float step)
	{
		float best = start;
		float bestDistance = Vector3.Distance(GetPositionOnSpline(best), point);
		for (int i = 0; i < iterations; i++)
		{
			for (float param = start; param <= end + step / 2; param += step)
			{
				float distance = Vector3.Distance(GetPositionOnSpline(param), point);
				if (distance < bestDistance)
				{
					best = param;
					bestDistance = distance;
				}
			}
			start = Mathf.Clamp01(best - step);
			end = Mathf.Clamp01(best + step);
			step /= 10;
		}
		return best;
	}
}
