using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stroke of a drawing: its points and a mesh band of its thickness along them, rebuilt whenever
/// the points change.
/// </summary>
public class Line : DrawingMesh
{
	/// <summary>
	/// How far toward the camera each zIndex step pushes a line, so later lines draw in front.
	/// </summary>
	private const float ZStep = 0.01f;

	public List<Vector3> abstractPoints = new List<Vector3>();

	public float thickness;

	public int zIndex;

	public bool simplified;

	public Rect meshBounds2d;

	private LineMeshType _meshType;

	public Line(Shader shader, Color color, float thickness, LineMeshType meshType, Transform parent)
	{
		material = new Material(shader);
		material.color = color;
		this.thickness = thickness;
		_meshType = meshType;
		SetMesh(new Mesh(), parent);
	}

	public void AddSinglePoint(Vector3 point)
	{
		abstractPoints.Add(point);
		RebuildMesh();
	}

	public void AddSegment(Vector3 from, Vector3 to)
	{
		if (abstractPoints.Count == 0 || abstractPoints[abstractPoints.Count - 1] != from)
		{
			abstractPoints.Add(from);
		}
		abstractPoints.Add(to);
		RebuildMesh();
	}

	public void LoadVector3List(List<Vector3> points)
	{
		abstractPoints = new List<Vector3>(points);
		RebuildMesh();
	}

	public void LoadLineData(LineData lineData)
	{
		thickness = lineData.thickness;
		zIndex = lineData.zIndex;
		simplified = lineData.simplified;
		material.color = new Color(lineData.color.x, lineData.color.y, lineData.color.z, lineData.color.w);
		LoadVector3List(lineData.points.ConvertAll(point => point.ToVector3()));
	}

	/// <summary>
	/// Drops the points nearer than half the thickness to the last point kept; a line is simplified
	/// only once.
	/// </summary>
	public void Complete()
	{
		if (simplified)
		{
			return;
		}
		List<Vector3> kept = new List<Vector3>();
		foreach (Vector3 point in abstractPoints)
		{
			if (kept.Count == 0 || Vector3.Distance(point, kept[kept.Count - 1]) >= thickness / 2f)
			{
				kept.Add(point);
			}
		}
		simplified = true;
		LoadVector3List(kept);
	}

	/// <summary>
	/// Moves each point by up to the amount across the line.
	/// </summary>
	public void MakeJaggy(float amount)
	{
		List<Vector3> points = new List<Vector3>();
		for (int i = 0; i < abstractPoints.Count; i++)
		{
			points.Add(abstractPoints[i] + Across(abstractPoints, i) * Random.Range(-amount, amount));
		}
		LoadVector3List(points);
	}

	private Vector3 Across(List<Vector3> points, int i)
	{
		if (_meshType == LineMeshType.XZ)
		{
			return new Vector3(0f, 0f, 1f);
		}
		Vector3 along = points[Mathf.Min(i + 1, points.Count - 1)] - points[Mathf.Max(i - 1, 0)];
		return new Vector3(0f - along.y, along.x, 0f).normalized;
	}

	private void RebuildMesh()
	{
		float half = thickness / 2f;
		List<Vector3> points = abstractPoints;
		// A single point is drawn as a square dot: a band of the thickness along x.
		if (points.Count == 1)
		{
			points = new List<Vector3> { points[0] - new Vector3(half, 0f, 0f), points[0] + new Vector3(half, 0f, 0f) };
		}
		Vector3 lift = new Vector3(0f, 0f, (0f - zIndex) * ZStep);
		Vector3[] vertices = new Vector3[points.Count * 2];
		int[] triangles = new int[Mathf.Max(0, points.Count - 1) * 6];
		for (int i = 0; i < points.Count; i++)
		{
			Vector3 across = Across(points, i) * half;
			vertices[i * 2] = points[i] - across + lift;
			vertices[i * 2 + 1] = points[i] + across + lift;
			if (i > 0)
			{
				int k = i * 2;
				int[] quad = { k - 2, k - 1, k, k, k - 1, k + 1 };
				quad.CopyTo(triangles, (i - 1) * 6);
			}
		}
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		meshBounds2d = default(Rect);
		for (int i = 0; i < vertices.Length; i++)
		{
			Vector3 v = vertices[i];
			meshBounds2d = i == 0 ? Rect.MinMaxRect(v.x, v.y, v.x, v.y) : Rect.MinMaxRect(Mathf.Min(meshBounds2d.xMin, v.x), Mathf.Min(meshBounds2d.yMin, v.y), Mathf.Max(meshBounds2d.xMax, v.x), Mathf.Max(meshBounds2d.yMax, v.y));
		}
	}
}
