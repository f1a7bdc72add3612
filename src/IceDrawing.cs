/*
 * Draws ice as a red outline plus a matching set of wide water lines drawn into the liquid mask
 * layer. While drawing, each input point extends both the outline and the current water line. On
 * completion the water lines are roughened, a freeze sound plays, steam markers appear where the
 * outline lies over ink, and the mask colour starts fading from black to red. When the fade ends
 * the outline lines are cleared, leaving the water lines, which are the lines that saving and
 * loading deal with.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceDrawing : WorldDrawing
{
	/// <summary>
	/// Layer index passed to Graphics.DrawMesh for every water line.
	/// </summary>
	public const int liquidMask = 17;

	private float _waterLineThickness = 8f;

	private List<Line> _waterLines = new List<Line>();

	private List<Line> _waterLinesToRemove = new List<Line>();

	public GameObject wireContainer;

	/// <summary>
	/// Steam objects spawned by CheckForSteam, destroyed when the fade ends.
	/// </summary>
	private List<GameObject> _destroyOnFade = new List<GameObject>();

	private float _minWaterDelta = 3f;

	private float _fadeTime = 1.5f;

	private bool _waterLineStarted;

	private Line _currentWaterLine;

	public Material waterMaterial;

	private float _fadeCounter;

	private bool _fadingIn;

	private Color _clearColor;

	private Color waterMaskColor = Color.black;

	private Color iceMaskColor = Color.red;

	private DrawingData? drawingData = null;

	public override void Awake()
	{
		base.Awake();
		drawingType = DrawingType.Ice;
		_lineColor = EpicColors.DamageRed;
		_clearColor = _lineColor;
		_clearColor.a = 0f;
		materialOverride = new Material(Resources.Load<Shader>("Shaders/BlackLine"));
		materialOverride.color = _lineColor;
		thickness = 0.5f;
		splitMode = DrawingSplitMode.None;
		_layerMask = LayerMaskConstants.Terrain | LayerMaskConstants.NoDraw;
		waterMaterial = new Material(Resources.Load<Shader>("Shaders/BlackLine"));
		waterMaterial.color = waterMaskColor;
		gameObject.layer = LayerConstants.DrawOnTop;
	}

	public override Drawing NewDrawingOfThisType()
	{
		IceDrawing iceDrawing = new GameObject().AddComponent<IceDrawing>();
		iceDrawing.gameObject.name = "ice";
		return iceDrawing;
	}

	public override void DrawNewLine()
	{
		// The first point of a stroke starts the water line with a single point. Later points add
		// a segment from the previous input point.
		if (!_waterLineStarted)
		{
			CreateNewWaterLine();
			_currentWaterLine.AddSinglePoint(_inputPoint);
		}
		if (_lastInputPoint.HasValue)
		{
			Vector3 lastPoint = _lastInputPoint.Value;
			_currentWaterLine.AddSegment(lastPoint, _inputPoint);
		}
		base.DrawNewLine();
	}

	public void CreateNewWaterLine()
	{
		_waterLineStarted = true;
		_currentWaterLine = new Line(_lineShader, _lineColor, _waterLineThickness, LineMeshType.XZ, base.transform);
		_currentWaterLine.zIndex = _zIndex;
		_waterLines.Add(_currentWaterLine);
	}

	/// <summary>
	/// Completes the water line and asks Liquids to refresh its bounds after 75% of the fade time,
	/// which is 1.125 s with the defaults.
	/// </summary>
	public override void CompleteCurrentLine()
	{
		base.CompleteCurrentLine();
		if (_currentWaterLine != null)
		{
			_currentWaterLine.Complete();
			if (Liquids.instance)
			{
				Liquids.instance.RequestBoundsUpdate(_fadeTime * 0.75f, false);
			}
		}
	}

	/// <summary>
	/// During fade-in the counter grows each frame and the water colour lerps from black toward
	/// red. Color.Lerp clamps at 1, so red is reached after one second of the 1.5-second fade. When
	/// the fade ends, Liquids refreshes again, the outline lines are dropped and the steam is
	/// destroyed.
	/// </summary>
	public override void UpdateLines()
	{
		if (completed)
		{
			if (_fadingIn)
			{
				if (_fadeCounter < _fadeTime)
				{
					_fadeCounter += Time.deltaTime;
					waterMaterial.color = Color.Lerp(waterMaskColor, iceMaskColor, _fadeCounter);
				}
				else
				{
					if (Liquids.instance)
					{
						Liquids.instance.RequestBoundsUpdate(0.5f, false);
					}
					_fadingIn = false;
					lines.Clear();
					foreach (GameObject steamObject in _destroyOnFade)
					{
						Destroy(steamObject);
					}
					_destroyOnFade.Clear();
				}
			}
			for (int i = 0; i < _waterLines.Count; i++)
			{
				Line line = _waterLines[i];
				line.Update();
				if (line.dead)
				{
					_waterLinesToRemove.Add(line);
				}
				Graphics.DrawMesh(line.mesh, base.transform.localToWorldMatrix, waterMaterial, liquidMask);
			}
			for (int j = 0; j < _waterLinesToRemove.Count; j++)
			{
				Line line = _waterLinesToRemove[j];
				_waterLines.Remove(line);
			}
			_waterLinesToRemove.Clear();
		}
		base.UpdateLines();
		// The drawing is flagged for destruction once no water lines and no outline lines remain.
		destroy = _waterLines.Count <= 0 && !(lines.Count > 0);
	}

	public override void Complete()
	{
		base.Complete();
		GetDrawingData();
		gameObject.layer = LayerConstants.Default;
		foreach (Line waterLine in _waterLines)
		{
			// Roughens each water line by a third of its thickness.
			waterLine.MakeJaggy(_waterLineThickness / 3f);
		}
		if (_waterLines.Count > 0)
		{
			AudioSource.PlayClipAtPoint(DrawingManager.instance.IceFreezeSound, base.transform.position);
		}
		_fadingIn = true;
		_fadeCounter = 0f;
		CheckIceables();
		CheckForSteam();
	}

	/// <summary>
	/// Spawns steam at outline points where Liquids reports ink within 0.7. After the first spawn,
	/// a point must be more than 2 units from the previous spawn, even across lines. For example,
	/// ink points 1.5 apart get steam at every second point.
	/// </summary>
	public void CheckForSteam()
	{
		bool frontPoint = true;
		Vector3 lastPoint = Vector3.zero;
		if (Liquids.instance)
		{
			foreach (Line line in lines)
			{
				for (int i = 0; i < line.abstractPoints.Count; i++)
				{
					Vector3 point = line.abstractPoints[i];
					if ((frontPoint || Vector3.Distance(point, lastPoint) > 2f) && Liquids.instance.IsInk(point, 0.7f))
					{
						frontPoint = false;
						GameObject steamObject = Instantiate(DrawingManager.instance.iceSteamObject) as GameObject;
						steamObject.transform.parent = base.transform;
						steamObject.transform.position = point;
						_destroyOnFade.Add(steamObject);
						lastPoint = point;
					}
				}
			}
		}
	}

	public void CheckIceables()
	{
	}

	/// <summary>
	/// Stamps lastModified with the current UTC time and serialises only the water lines: points,
	/// simplified flag, z index, colour and thickness.
	/// </summary>
	public override DrawingData GetDrawingData()
	{
		lastModified = System.DateTime.UtcNow;
		DrawingData result = default(DrawingData);
		if (lastModified.HasValue)
		{
			result.lastModified = lastModified.Value;
		}
		result.type = drawingType;
		result.name = base.name;
		result.lines = new List<LineData>();
		foreach (Line waterLine in _waterLines)
		{
			LineData lineData = default(LineData);
			lineData.points = new List<Vector3Data>();
			foreach (Vector3 abstractPoint in waterLine.abstractPoints)
			{
				lineData.points.Add(abstractPoint.ToVector3Data());
			}
			Color color = waterLine.material.color;
			lineData.simplified = waterLine.simplified;
			lineData.zIndex = waterLine.zIndex;
			lineData.color = new Vector4Data(color.r, color.g, color.b, color.a);
			lineData.thickness = waterLine.thickness;
			result.lines.Add(lineData);
		}
		return result;
	}

	/// <summary>
	/// Split mode is turned off while loading and restored on every return. Each non-empty LineData
	/// becomes a completed water line. _zIndex is set one above the last loaded line, then Complete
	/// runs unless skipComplete is set.
	/// </summary>
	public override bool LoadDrawing(DrawingData drawingData, bool skipComplete = false)
	{
		DrawingSplitMode swapSplitMode = splitMode;
		splitMode = DrawingSplitMode.None;
		if (drawingData.lines.Count > 0)
		{
			lines.Clear();
			base.name = drawingData.name;
			foreach (LineData line in drawingData.lines)
			{
				if (line.points.Count != 0)
				{
					CreateNewWaterLine();
					_currentWaterLine.LoadLineData(line);
					_currentWaterLine.Complete();
				}
			}
			if (_waterLines.Count > 0)
			{
				_zIndex = _waterLines[_waterLines.Count - 1].zIndex + 1;
				if (!skipComplete)
				{
					Complete();
				}
				splitMode = swapSplitMode;
				return true;
			}
			Debug.LogWarning(gameObject.name + " " + gameObject.GetInstanceID() + " could not create lines from drawingData");
			completed = true;
			splitMode = swapSplitMode;
			return false;
		}
		Debug.LogWarning(gameObject.name + " " + gameObject.GetInstanceID() + " attempted to load drawingData with no lines");
		completed = true;
		splitMode = swapSplitMode;
		return false;
	}

	/// <summary>
	/// A ray miss falls back to the mouse's screen point converted to world space. A hit on the
	/// NoDraw layer rejects the point, and any other hit uses the hit position.
	/// </summary>
	public override bool GetNewPoint()
	{
		RaycastHit hitInfo;
		if (!Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hitInfo, 10000f, _layerMask))
		{
			_inputPoint = mainCamera.ScreenToWorldPoint(Input.mousePosition);
			return true;
		}
		if (hitInfo.collider.gameObject.layer == LayerConstants.NoDraw)
		{
			return false;
		}
		_inputPoint = hitInfo.point;
		return true;
	}
}
