/*
 * Each frame Update reads the mouse: while the left button is held, GetNewPoint supplies
 * _inputPoint, and each point unlike the last either starts a Line or extends it through
 * DrawNewLine. Releasing the button after any point completes the line and then the whole drawing,
 * after which input is ignored. UpdateLines redraws every line's mesh each frame and drops dead
 * lines; a completed drawing with none left sets destroy and removes its object. GetDrawingData
 * and LoadDrawing convert to and from DrawingData.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A drawing made from the player's mouse strokes: each stroke becomes a Line, and when the button is
/// released the drawing completes and lives on by itself until it has no lines left.
/// </summary>
public abstract class Drawing : MonoBehaviour
{
	public DrawingType drawingType;

	public List<Line> lines;

	public bool completed;

	public bool destroy;

	public bool drawn;

	public float thickness = 0.2f;

	public Material materialOverride;

	public DrawingSplitMode splitMode;

	public System.DateTime? lastModified;

	public Camera mainCamera;

	/// <summary>
	/// The x-y bounds of the lines, set on completion.
	/// </summary>
	public Rect bounds;

	protected Color _lineColor = Color.black;

	protected Shader _lineShader;

	protected LineMeshType _lineMeshType = LineMeshType.XY;

	protected int _zIndex;

	protected int _layerMask = LayerMaskConstants.Terrain;

	protected Vector3 _inputPoint;

	/// <summary>
	/// Null between strokes; whether it is set decides whether DrawNewLine starts a new line and
	/// whether releasing the button completes the drawing.
	/// </summary>
	protected Vector3? _lastInputPoint;

	private Line _currentLine;

	public float yMin => bounds.yMin;

	public float yMax => bounds.yMax;

	public float height => bounds.height;

	public virtual void Awake()
	{
		mainCamera = Camera.main;
		_lineShader = Resources.Load<Shader>("Shaders/BlackLine");
		lines = new List<Line>();
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (!completed)
		{
			if (Input.GetMouseButton(0))
			{
				// While _lastInputPoint is null the lifted comparison is true, so the first point
				// is always drawn; a point equal to the last one is skipped, so no zero-length
				// segment is added.
				if (GetNewPoint() && _inputPoint != _lastInputPoint)
				{
					DrawNewLine();
					_lastInputPoint = _inputPoint;
				}
			}
			else if (_lastInputPoint.HasValue)
			{
				// The line is simplified first so that its meshBounds2d is final before Complete
				// gathers the bounds.
				CompleteCurrentLine();
				Complete();
			}
		}
		UpdateLines();
		if (completed && destroy)
		{
			Remove();
		}
	}

	/// <summary>
	/// Sets _inputPoint to the point under the mouse; false where no point may be drawn there.
	/// </summary>
	public virtual bool GetNewPoint()
	{
		_inputPoint = mainCamera.ScreenToWorldPoint(Input.mousePosition);
		return true;
	}

	public virtual void DrawNewLine()
	{
		if (_lastInputPoint.HasValue)
		{
			_currentLine.AddSegment(_lastInputPoint.Value, _inputPoint);
			return;
		}
		_currentLine = new Line(_lineShader, _lineColor, thickness, _lineMeshType, base.transform);
		// Each new line takes the next zIndex, so it is lifted above the lines drawn before it.
		_currentLine.zIndex = _zIndex++;
		_currentLine.AddSinglePoint(_inputPoint);
		lines.Add(_currentLine);
	}

	public virtual void CompleteCurrentLine()
	{
		_currentLine.Complete();
		_lastInputPoint = null;
	}

	public virtual void Complete()
	{
		completed = true;
		for (int i = 0; i < lines.Count; i++)
		{
			Rect line = lines[i].meshBounds2d;
			// Unites the line rects: rects with x 1..4 and x 3..6 give x 1..6; with no lines,
			// bounds keep their old value.
			bounds = i == 0 ? line : Rect.MinMaxRect(Mathf.Min(bounds.xMin, line.xMin), Mathf.Min(bounds.yMin, line.yMin), Mathf.Max(bounds.xMax, line.xMax), Mathf.Max(bounds.yMax, line.yMax));
		}
	}

	public virtual void UpdateLines()
	{
		foreach (Line line in lines)
		{
			line.Update();
			Graphics.DrawMesh(line.mesh, base.transform.localToWorldMatrix, materialOverride ? materialOverride : line.material, base.gameObject.layer);
		}
		// Dead lines are removed only after drawing, so a line whose death ends this frame is
		// still drawn once.
		lines.RemoveAll(line => line.dead);
		if (completed && lines.Count <= 0)
		{
			destroy = true;
		}
		drawn = true;
	}

	public virtual void Remove()
	{
		Destroy(base.gameObject);
	}

	public virtual DrawingData GetDrawingData()
	{
		lastModified = System.DateTime.UtcNow;
		DrawingData result = default(DrawingData);
		result.lastModified = lastModified.Value;
		result.type = drawingType;
		result.name = base.name;
		result.lines = new List<LineData>();
		foreach (Line line in lines)
		{
			LineData lineData = default(LineData);
			lineData.points = line.abstractPoints.ConvertAll(point => point.ToVector3Data());
			Color color = line.material.color;
			lineData.simplified = line.simplified;
			lineData.zIndex = line.zIndex;
			lineData.color = new Vector4Data(color.r, color.g, color.b, color.a);
			lineData.thickness = line.thickness;
			result.lines.Add(lineData);
		}
		return result;
	}

	public virtual bool LoadDrawing(DrawingData drawingData, bool skipComplete = false)
	{
		lines.Clear();
		base.name = drawingData.name;
		foreach (LineData lineData in drawingData.lines)
		{
			if (lineData.points.Count > 0)
			{
				Line line = new Line(_lineShader, _lineColor, thickness, _lineMeshType, base.transform);
				line.LoadLineData(lineData);
				line.Complete();
				lines.Add(line);
			}
		}
		if (lines.Count == 0)
		{
			Debug.LogWarning(base.gameObject.name + " " + base.gameObject.GetInstanceID() + " could not create lines from drawingData");
			completed = true;
			return false;
		}
		// New lines continue after the last loaded line's zIndex: if it is 4, the next drawn line
		// gets 5.
		_zIndex = lines[lines.Count - 1].zIndex + 1;
		// With skipComplete the drawing stays not completed and bounds are not set, though each
		// line has already gone through Line.Complete.
		if (!skipComplete)
		{
			Complete();
		}
		return true;
	}

	public abstract Drawing NewDrawingOfThisType();
}
