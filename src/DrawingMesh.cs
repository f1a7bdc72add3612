using UnityEngine;

/// <summary>
/// A mesh drawn as part of a drawing, in its parent's space, that can die: its colour fades to a death
/// colour while its vertices move as the death says, and it is dead once the time has passed.
/// </summary>
public class DrawingMesh
{
	public Mesh mesh;

	public Material material;

	public bool dead;

	private Transform _parent;

	private bool _dying;

	private LineDeaths _death;

	private Color _startColor;

	private Color? _deathColor;

	private float _deathTime;

	private float _ease;

	private float _deathCounter;

	private Vector3 _deathPoint;

	private Vector3[] _startVertices;

	/// <summary>
	/// The lowest vertex height when the death began, where Melt sinks the vertices.
	/// </summary>
	private float _lowest;

	public void SetMesh(Mesh mesh, Transform parent)
	{
		this.mesh = mesh;
		_parent = parent;
	}

	public void Die(LineDeaths death, Color? colour = null, float time = 1f, float ease = 1f, Vector3 point = default(Vector3))
	{
		_dying = true;
		_death = death;
		_startColor = material.color;
		_deathColor = colour;
		_deathTime = time;
		_ease = ease;
		_deathCounter = 0f;
		_deathPoint = _parent.InverseTransformPoint(point);
		_startVertices = (Vector3[])mesh.vertices.Clone();
		_lowest = float.MaxValue;
		foreach (Vector3 vertex in _startVertices)
		{
			_lowest = Mathf.Min(_lowest, vertex.y);
		}
	}

	public void Update()
	{
		if (!_dying || dead)
		{
			return;
		}
		_deathCounter += Time.deltaTime;
		float t = Mathf.Clamp01(_deathCounter / _deathTime);
		if (_deathColor.HasValue)
		{
			material.color = Color.Lerp(_startColor, _deathColor.Value, t);
		}
		float progress = Mathf.Pow(t, _ease);
		Vector3[] vertices = new Vector3[_startVertices.Length];
		for (int i = 0; i < vertices.Length; i++)
		{
			Vector3 vertex = _startVertices[i];
			if (_death == LineDeaths.SuckTowardsPoint)
			{
				vertex = Vector3.Lerp(vertex, _deathPoint, progress);
			}
			else if (_death == LineDeaths.Melt)
			{
				vertex.y += (_lowest - vertex.y) * progress;
			}
			vertices[i] = vertex;
		}
		mesh.vertices = vertices;
		dead = t >= 1f;
	}
}
