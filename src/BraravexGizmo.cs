/*
 * Gizmo helpers for OnDrawGizmos.
 */
using UnityEngine;

public static class BraravexGizmo
{
	/// <summary>
	/// Draws the axis-aligned rectangle of half-size extents around center, in the XY plane.
	/// </summary>
	public static void DrawRect(Vector3 center, Vector3 extents, Color color)
	{
		Gizmos.color = color;
		Vector3 a = center + new Vector3(-extents.x, -extents.y, 0);
		Vector3 b = center + new Vector3(extents.x, -extents.y, 0);
		Vector3 c = center + new Vector3(extents.x, extents.y, 0);
		Vector3 d = center + new Vector3(-extents.x, extents.y, 0);
		Gizmos.DrawLine(a, b);
		Gizmos.DrawLine(b, c);
		Gizmos.DrawLine(c, d);
		Gizmos.DrawLine(d, a);
	}
}
