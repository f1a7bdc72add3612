/*
 * Turns a drawn stroke into water lines that freeze into ice. While drawing, each input point
 * extends both the thin visible stroke and a thicker water line. On completion the water lines get
 * jagged edges, a freeze sound plays, and steam spawns where the stroke crosses ink. UpdateLines
 * then runs a fade that takes the stroke toward transparent and the water mask from black to blue,
 * after which it drops the stroke and steam. Saving and loading cover the water lines only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RainDrawing : WorldDrawing
{
    /// <summary>
    /// Combines bits 0 and 4 (value 17) and is passed as the layer argument when the water meshes
    /// are drawn.
    /// </summary>
    public const int liquidMask = (1<<0) | (1<<4);
    public GameObject wireContainer;
    private bool _waterLineStarted;
    private Line _currentWaterLine;
    private List<Line> _waterLines = new List<Line>();
    private List<Line> _waterLinesToRemove = new List<Line>();
    /// <summary>
    /// Water lines are 8 units thick, far wider than the 0.5 stroke set in Awake.
    /// </summary>
    private float _waterLineThickness = 8f;
    public Material waterMaterial;
    private float _fadeCounter;
    private bool _fadingIn;
    /// <summary>
    /// Same hue as the line color with alpha 0, so the fade ends with the stroke invisible.
    /// </summary>
    private Color _clearColor;
    /// <summary>
    /// Steam objects spawned by CheckForSteam, destroyed together when the fade ends.
    /// </summary>
    private List<GameObject> _destroyOnFade = new List<GameObject>();
    private float _minWaterDelta = 3f;
    private float _fadeTime = 1.5f;
    private Color waterMaskColor = Color.black;
    private Color iceMaskColor = Color.blue;
    private DrawingData? drawingData = null;

    public override void Awake()
    {
        base.Awake();
        drawingType = DrawingType.Rain;
        _lineColor = EpicColors.PowerBlue;
        _clearColor = _lineColor;
        _clearColor.a = 0f;

        materialOverride = new Material (Resources.Load<Shader>("Shaders/BlackLine"));
        materialOverride.color = _lineColor;
        thickness = 0.5f;
        splitMode = DrawingSplitMode.None;
        _layerMask = LayerMaskConstants.Terrain | LayerMaskConstants.NoDraw;
        waterMaterial = new Material (Resources.Load<Shader>("Shaders/BlackLine"));
        waterMaterial.color = waterMaskColor;
        gameObject.layer = LayerConstants.DrawOnTop;
    }

    public override Drawing NewDrawingOfThisType()
    {
        RainDrawing newDrawing = new GameObject().AddComponent<RainDrawing>();
        newDrawing.gameObject.name = "rain";
        return newDrawing;
    }

    public override void Complete()
    {
        base.Complete();
        GetDrawingData();
        // Drawing happens on the DrawOnTop layer set in Awake; once completed, the drawing moves
        // back to Default.
        gameObject.layer = LayerConstants.Default;
        foreach (Line line in _waterLines)
        {
            // Jag size is a third of the water thickness, 8 / 3 ≈ 2.67.
            line.MakeJaggy(_waterLineThickness / 3);
        }
        if (_waterLines.Count > 0)
        {
            AudioSource.PlayClipAtPoint (DrawingManager.instance.IceFreezeSound, transform.position);
        }
        // Restarting the counter lets UpdateLines run the fade from its first frame.
        _fadingIn = true;
        _fadeCounter = 0;
        CheckIceables();
        CheckForSteam();
    }

    public override void DrawNewLine()
    {
        // The first input point starts a water line with a single point, since there is no
        // previous point to join yet.
        if (!_waterLineStarted)
        {
            CreateNewWaterLine();
            _currentWaterLine.AddSinglePoint(_inputPoint);
        }
        if (_lastInputPoint.HasValue)
        {
            var lastPoint = _lastInputPoint.Value;
            // Later points add a segment from the previous input point, so the water line follows
            // the same path as the stroke.
            _currentWaterLine.AddSegment(lastPoint, _inputPoint);
        }
        base.DrawNewLine();
    }

    public void CreateNewWaterLine()
    {
        _waterLineStarted = true;
        _currentWaterLine = new Line(_lineShader, _lineColor, _waterLineThickness, LineMeshType.XZ, transform);
        _currentWaterLine.zIndex = _zIndex;
        _waterLines.Add(_currentWaterLine);
    }

    public override void CompleteCurrentLine()
    {
        base.CompleteCurrentLine();
        if (_currentWaterLine != null)
        {
            _currentWaterLine.Complete();
            if (Liquids.instance)
            {
                // Bounds update is delayed by 1.5 × 0.75 = 1.125 seconds, inside the fade.
                Liquids.instance.RequestBoundsUpdate(_fadeTime * 0.75f, false);
            }
        }
    }

    public override void UpdateLines()
    {
        if (completed)
        {
            if (_fadingIn)
            {
                if (_fadeCounter < _fadeTime)
                {
                    _fadeCounter += Time.deltaTime;
                    // Color.Lerp clamps its factor to 0..1, so the raw counter drives both colors.
                    materialOverride.color = Color.Lerp(_lineColor, _clearColor, _fadeCounter);
                    waterMaterial.color = Color.Lerp (waterMaskColor, iceMaskColor, _fadeCounter);
                }
                else
                {
                    // Fade finished: a short bounds refresh is requested, the visible stroke lines
                    // are dropped, and the steam objects are destroyed.
                    if (Liquids.instance)
                    {
                        Liquids.instance.RequestBoundsUpdate(0.5f, false);
                    }
                    _fadingIn = false;
                    lines.Clear();
                    for (int i = 0; i < _destroyOnFade.Count; i++)
                    {
                        Destroy(_destroyOnFade[i]);
                    }
                    _destroyOnFade.Clear();
                }
            }
            for (int i = 0; i < _waterLines.Count; i++)
            {
                var line = _waterLines[i];
                line.Update();
                if (line.dead)
                {
                    // Dead lines are collected and removed after the loop so the list is not
                    // changed while it is being indexed.
                    _waterLinesToRemove.Add(line);
                }
                // Graphics.DrawMesh draws for a single frame only, so each water line is
                // resubmitted on every update.
                Graphics.DrawMesh(line.mesh, transform.localToWorldMatrix, waterMaterial, liquidMask);
            }

            for (int i = 0; i < _waterLinesToRemove.Count; i++)
            {
                var line = _waterLinesToRemove[i];
                _waterLines.Remove(line);
            }
            _waterLinesToRemove.Clear();
        }
        base.UpdateLines();
        // The drawing is marked for destruction only once both the water lines and the stroke
        // lines are gone.
        destroy = (_waterLines.Count <= 0) && !(lines.Count > 0);
    }

    public void CheckForSteam()
    {
        // Until a first ink point is found, every point is tested. After that, only points more
        // than 2 units from the last steam position are tested. For example, ink points at x = 0,
        // 1 and 3 spawn steam at 0 and 3 but skip 1.
        bool frontPoint = true;
        Vector3 lastPoint = Vector3.zero;
        if (Liquids.instance)
        {
            foreach (var line in lines)
            {
                for (int i = 0; i < line.abstractPoints.Count; i++)
                {
                    var point = line.abstractPoints[i];
                    var delta = Vector3.Distance(point, lastPoint);
                    if (frontPoint || delta > 2)
                    {
                        if (Liquids.instance.IsInk(point, 0.7f))
                        {
                            frontPoint = false;
                            GameObject steam = Instantiate(DrawingManager.instance.iceSteamObject) as GameObject;
                            steam.transform.parent = transform;
                            steam.transform.position = point;
                            _destroyOnFade.Add(steam);
                            lastPoint = point;
                        }
                    }
                }
            }
        }
    }

    public void CheckIceables()
    {
    }

    public override DrawingData GetDrawingData()
    {
        // Stamps the current UTC time before copying it, so the saved data always carries a
        // modification time.
        lastModified = DateTime.UtcNow;
        DrawingData drawingData = new DrawingData();
        if (lastModified.HasValue)
        {
            drawingData.lastModified = lastModified.Value;
        }
        drawingData.type = drawingType;
        drawingData.name = name;
        drawingData.lines = new List<LineData>();
        // Only water lines are written; each keeps its points, simplified flag, z-index, material
        // color and thickness.
        foreach (var line in _waterLines)
        {
            LineData lineData = new LineData();
            lineData.points = new List<Vector3Data>();
            foreach (var point in line.abstractPoints)
            {
                lineData.points.Add(point.ToVector3Data());
            }
            Color color = line.material.color;
            lineData.simplified = line.simplified;
            lineData.zIndex = line.zIndex;
            lineData.color = new Vector4Data(color.r, color.g, color.b, color.a);
            lineData.thickness = line.thickness;
            drawingData.lines.Add(lineData);
        }
        return drawingData;
    }

    public override bool LoadDrawing(DrawingData drawingData, bool skipComplete = false)
    {
        var initialSplitMode = this.splitMode;
        // Split mode is held at None while the lines are rebuilt and restored to its earlier value
        // before returning, on every path.
        this.splitMode = DrawingSplitMode.None;
        bool result;
        if (drawingData.lines.Count > 0)
        {
            lines.Clear();
            name = drawingData.name;
            foreach (var lineData in drawingData.lines)
            {
                // Lines without points are skipped; if every line is empty, the else branch warns
                // and returns false.
                if (lineData.points.Count > 0)
                {
                    CreateNewWaterLine();
                    _currentWaterLine.LoadLineData(lineData);
                    _currentWaterLine.Complete();
                }
            }

            if (_waterLines.Count > 0)
            {
                // New lines are placed one z-index above the last loaded line.
                _zIndex = _waterLines[_waterLines.Count - 1].zIndex + 1;
                if (!skipComplete)
                {
                    Complete();
                }
                result = true;
            }
            else
            {
                Debug.LogWarning(gameObject.name + " " + gameObject.GetInstanceID() + " could not create lines from drawingData");
                // Marking the drawing completed even on failure keeps it out of the drawing state.
                completed = true;
                result = false;
            }
           
        }
        else
        {
            Debug.LogWarning(gameObject.name + " "+gameObject.GetInstanceID().ToString()+" attempted to load drawingData with no lines");
            completed = true;
            result = false;
        }
        this.splitMode = initialSplitMode;
        return result;
    }

    public override bool GetNewPoint()
    {
        RaycastHit hit;
        bool result;
        
        // Rays go up to 10000 units against Terrain and NoDraw. A miss uses the mouse position
        // converted through the camera, a NoDraw hit rejects the point, and any other hit uses the
        // hit point.
        if (!Physics.Raycast(mainCamera.ScreenPointToRay (Input.mousePosition), out hit, 10000, _layerMask))
        {
            _inputPoint = mainCamera.ScreenToWorldPoint(Input.mousePosition);
            result = true;
        }
        else if (hit.collider.gameObject.layer == LayerConstants.NoDraw)
        {
            result = false;
        }
        else
        {
            _inputPoint = hit.point;
            result = true;
        }
        return result;
    }
}
