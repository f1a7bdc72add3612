using System.Collections.Generic;
using UnityEngine;

public static class DrawingUtilities
{
	/// <summary>
	/// Orders points by x, then by y.
	/// </summary>
	public static int SortVector3(Vector3 a, Vector3 b)
	{
		int byX = a.x.CompareTo(b.x);
		return byX != 0 ? byX : a.y.CompareTo(b.y);
	}

	/// <summary>
	/// A closed fan of triangles from the center through the points in order, moved by zOffset.
	/// </summary>
	public static Mesh MeshFromPoints(Vector3 center, List<Vector3> points, Vector3 zOffset)
	{
		Mesh mesh = new Mesh();
		Vector3[] vertices = new Vector3[points.Count + 1];
		int[] triangles = new int[points.Count * 3];
		vertices[0] = center + zOffset;
		for (int i = 0; i < points.Count; i++)
		{
			vertices[i + 1] = points[i] + zOffset;
			triangles[i * 3] = 0;
			triangles[i * 3 + 1] = i + 1;
			triangles[i * 3 + 2] = (i + 1) % points.Count + 1;
		}
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		return mesh;
	}
}
