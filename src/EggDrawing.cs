/*
 * Turns a finished egg drawing into a two-part filled shell that waits, shakes and then hatches by
 * splitting in half, or is pulled toward a mouth point when eaten. Complete builds top and bottom
 * fill meshes from the drawn points and spawns the effect bounds. Update then drives the EggState
 * machine each frame, from None through Shaking to Hatching and HatchFinished, or into Eatting
 * once Eat is called. SetupHatching cuts the lines at mid-height into top and bottom lists and
 * moves the top half onto its own physics object. UpdateLines then draws each half with its own
 * matrix until no line is left.
 */
using System.Collections.Generic;
using UnityEngine;

public class EggDrawing : AdaptiveDrawing
{
	public bool inSnakeZone;

	public bool inNest;

	public bool inFullNest;

	public HatchType hatchType;

	public GameObject eggEffectBounds;

	public EggState state;

	public Nest nest;

	private Billboard _billboard;

	/// <summary>
	/// Count of finished shake bursts. Once it reaches _maxShakeCycles, the next Shaking pass
	/// switches to Hatching.
	/// </summary>
	private int _totalShakeCycles;

	/// <summary>
	/// True while a burst of swings is running, and false while _shakeDelay counts down between
	/// bursts.
	/// </summary>
	private bool _shaking;

	private Quaternion _leftRotation;

	private Quaternion _rightRotation;

	/// <summary>
	/// Rotation captured when a burst starts. The left and right targets are this rotation tilted
	/// about z by minus or plus _shakeAmount degrees.
	/// </summary>
	private Quaternion _centerRotation;

	/// <summary>
	/// Counts down one swing of _tinyTime seconds and is reset to _tinyTime after each swing.
	/// </summary>
	private float _tinyTimer;

	/// <summary>
	/// Seconds after completion before the egg leaves EggState.None.
	/// </summary>
	private float _waitTimer = 0.75f;

	private float _shakeDelay = 0.5f;

	private float _shakeAmount = 15f;

	/// <summary>
	/// Swings left in the current burst. Complete copies it into _shakesInCycle, so the first burst
	/// has 3 swings.
	/// </summary>
	private int _shakesRemaining = 3;

	private int _shakesInCycle = 3;

	private int _maxShakeCycles = 2;

	private float _tinyTime = 0.15f;

	/// <summary>
	/// Seconds spent in Hatching before the split halves start dying.
	/// </summary>
	private float _hatchTime = 1.5f;

	private Vector3 _eatPoint;

	/// <summary>
	/// Delay passed to Eat, counted down in Update before StartEatAnimation runs once.
	/// </summary>
	private float _eggEatCounter;

	private bool _eatAnimationStarted;

	private float _swallowTime;

	private DrawingMesh topFill;

	private DrawingMesh bottomFill;

	/// <summary>
	/// Set at the end of SetupHatching. It switches UpdateLines from the base drawing path to the
	/// split top and bottom lists.
	/// </summary>
	private bool _hatchSplit;

	private List<Line> _topLines;

	private List<Line> _topLinesToRemove;

	private List<Line> _bottomLines;

	private List<Line> _bottomLinesToRemove;

	/// <summary>
	/// Physics body made on hatch. The top lines and top fill are drawn with its matrix, so they
	/// move with it.
	/// </summary>
	private GameObject topObject;

	private Material fillMaterial;

	private Dragon _spawnDragon;

	private AudioSource _audioSource;

	/// <summary>
	/// Static, so it is shared by every egg. It is set when a hatch resolves as Bird and is not
	/// cleared here.
	/// </summary>
	public static bool explosion = false;

	public override void Awake()
	{
		base.Awake();
		drawingType = DrawingType.Egg;
		_lineColor = Color.black;
		fillMaterial = new Material(_lineShader);
		fillMaterial.color = EpicColors.DarkGray;
		// The audio child is parented to the egg, so shake and hatch sounds play from its position
		// with linear falloff to 30 units and no doppler.
		_audioSource = new GameObject("AudioSource")
		{
			transform = { parent = base.transform }
		}.AddComponent<AudioSource>();
		_audioSource.maxDistance = 30f;
		_audioSource.rolloffMode = AudioRolloffMode.Linear;
		_audioSource.dopplerLevel = 0f;
		_rayOffset = 2f;
	}

	public override void Start()
	{
		base.Start();
		thickness = 0.3f;
	}

	public override Drawing NewDrawingOfThisType()
	{
		EggDrawing eggDrawing = new GameObject().AddComponent<EggDrawing>();
		eggDrawing.gameObject.name = "egg";
		return eggDrawing;
	}

	/// <summary>
	/// Order matters: base.Complete finalises the lines before CreateFillMeshes reads their points.
	/// _shakesInCycle is synced so the first swing is recognised as starting from centre.
	/// </summary>
	public override void Complete()
	{
		base.Complete();
		eggEffectBounds = Instantiate(DrawingManager.instance.eggEffectObject) as GameObject;
		eggEffectBounds.GetComponent<EggEffect>().egg = this;
		eggEffectBounds.transform.position = base.transform.position;
		CreateFillMeshes();
		_billboard = GetComponent<Billboard>();
		_shakesInCycle = _shakesRemaining;
		state = EggState.None;
		Messenger.instance.Publish("egg", new Message(this, "complete"));
	}

	/// <summary>
	/// Goes straight to Eatting and removes the effect bounds at once. The suction itself waits
	/// delay seconds in Update, then pulls every piece into mouthPoint over swallowTime seconds.
	/// </summary>
	public void Eat(Vector3 mouthPoint, float delay, float swallowTime = 3f)
	{
		_eatPoint = mouthPoint;
		state = EggState.Eatting;
		Destroy(eggEffectBounds);
		_eggEatCounter = delay;
		_swallowTime = swallowTime;
	}

	/// <summary>
	/// Frees the nest, then sends each remaining piece toward _eatPoint: unsplit lines, either
	/// split list and both fills. Each collection is null-checked because the split lists only
	/// exist after SetupHatching, and the fills can be missing.
	/// </summary>
	public void StartEatAnimation()
	{
		if (nest && nest.occupied)
		{
			nest.occupied = false;
		}
		if (lines != null)
		{
			foreach (Line line in lines)
			{
				line.Die(LineDeaths.SuckTowardsPoint, null, _swallowTime, 1f, _eatPoint);
			}
		}
		if (_topLines != null)
		{
			foreach (Line topLine in _topLines)
			{
				topLine.Die(LineDeaths.SuckTowardsPoint, null, _swallowTime, 1f, _eatPoint);
			}
		}
		if (_bottomLines != null)
		{
			foreach (Line bottomLine in _bottomLines)
			{
				bottomLine.Die(LineDeaths.SuckTowardsPoint, null, _swallowTime, 1f, _eatPoint);
			}
		}
		if (topFill != null)
		{
			topFill.Die(LineDeaths.SuckTowardsPoint, null, _swallowTime, 1f, _eatPoint);
		}
		if (bottomFill != null)
		{
			bottomFill.Die(LineDeaths.SuckTowardsPoint, null, _swallowTime, 1f, _eatPoint);
		}
	}

	/// <summary>
	/// Nothing runs until the drawing is completed. State None only counts the wait down, and the
	/// switch below handles the new state in the same frame.
	/// </summary>
	public override void Update()
	{
		base.Update();
		if (!completed)
		{
			return;
		}
		if (state == EggState.None)
		{
			_waitTimer -= Time.deltaTime;
			// Each branch enters Shaking, so the egg starts shaking 0.75 seconds after completion.
			if (_waitTimer <= 0f)
			{
				if (inSnakeZone)
				{
					state = EggState.Shaking;
				}
				else if (inNest)
				{
					state = EggState.Shaking;
				}
				else
				{
					state = EggState.Shaking;
				}
			}
		}
		switch (state)
		{
		case EggState.Shaking:
			if (!_shaking)
			{
				// After _maxShakeCycles bursts (2 by default) the egg hatches instead of starting
				// another burst. SetupHatching must run here because the Hatching case reads the
				// split line lists.
				if (_totalShakeCycles >= _maxShakeCycles)
				{
					state = EggState.Hatching;
					_audioSource.PlayOneShot(DrawingManager.instance.EggHatchSound);
					SetupHatching();
					break;
				}
				_shakeDelay -= Time.deltaTime;
				if (_shakeDelay <= 0f)
				{
					_audioSource.PlayOneShot(DrawingManager.instance.EggShakeSound);
					_shaking = true;
					// The next gap between bursts is random between 0.5 and 1 second. The
					// billboard is turned off for the burst and back on when it ends.
					_shakeDelay = Random.Range(0.5f, 1f);
					if (_billboard)
					{
						_billboard.enabled = false;
					}
					_leftRotation = base.transform.rotation * Quaternion.Euler(0f, 0f, 0f - _shakeAmount);
					_rightRotation = base.transform.rotation * Quaternion.Euler(0f, 0f, _shakeAmount);
					_centerRotation = base.transform.rotation;
					_tinyTimer = _tinyTime;
				}
			}
			else
			{
				// A finished burst picks 2 to 5 swings for the next one, because Random.Range with
				// ints excludes the upper bound, and counts one more cycle.
				if (_shakesRemaining <= 0)
				{
					_shaking = false;
					if (_billboard)
					{
						_billboard.enabled = true;
					}
					_shakesInCycle = Random.Range(2, 6);
					_shakesRemaining = _shakesInCycle;
					_totalShakeCycles++;
					break;
				}
				_tinyTimer -= Time.deltaTime;
				// t runs from 0 to 1 across one swing. For example, with _tinyTime 0.15 and 0.05 s
				// left, t = 1 - 0.05/0.15 ≈ 0.67. Quaternion.Lerp clamps t, so overshoot on a
				// swing's last frame holds the target.
				float t = 1f - _tinyTimer / _tinyTime;
				Quaternion from = _centerRotation;
				Quaternion to = _centerRotation;
				// The parity of swings left plus bursts done flips the direction on each swing.
				// The first swing leaves from centre and the last returns to it, so 3 swings go
				// centre to one side, across to the other side, then back to centre.
				if ((_shakesRemaining + _totalShakeCycles) % 2 != 0)
				{
					to = _leftRotation;
					from = _rightRotation;
				}
				else
				{
					from = _leftRotation;
					to = _rightRotation;
				}
				if (_shakesRemaining == _shakesInCycle)
				{
					from = _centerRotation;
				}
				else if (_shakesRemaining == 1)
				{
					to = _centerRotation;
				}
				base.transform.rotation = Quaternion.Lerp(from, to, t);
				if (_tinyTimer <= 0f)
				{
					_shakesRemaining--;
					_tinyTimer = _tinyTime;
				}
			}
			break;
		// After _hatchTime the effect bounds go, every split line fades to dark green over 2
		// seconds, and the fills melt.
		case EggState.Hatching:
			if (_hatchTime > 0f)
			{
				_hatchTime -= Time.deltaTime;
				break;
			}
			state = EggState.HatchFinished;
			Destroy(eggEffectBounds);
			foreach (Line topLine in _topLines)
			{
				topLine.Die(LineDeaths.None, new Color(0f, 0.3f, 0f), 2f);
			}
			foreach (Line bottomLine in _bottomLines)
			{
				bottomLine.Die(LineDeaths.None, new Color(0f, 0.3f, 0f), 2f);
			}
			KillFills();
			break;
		case EggState.Eatting:
			if (_eggEatCounter > 0f)
			{
				_eggEatCounter -= Time.deltaTime;
			}
			else if (!_eatAnimationStarted)
			{
				_eatAnimationStarted = true;
				StartEatAnimation();
			}
			break;
		}
	}

	/// <summary>
	/// Melts whichever fills exist, tinting them light green.
	/// </summary>
	public void KillFills()
	{
		if (topFill != null)
		{
			topFill.Die(LineDeaths.Melt, EpicColors.LightGreen);
		}
		if (bottomFill != null)
		{
			bottomFill.Die(LineDeaths.Melt, EpicColors.LightGreen);
		}
	}

	/// <summary>
	/// Before the split, the top fill uses the egg's transform. After it, the top fill and top
	/// lines use topObject's matrix while the bottom half stays with the egg.
	/// </summary>
	public override void UpdateLines()
	{
		if (topFill != null)
		{
			topFill.Update();
			if (_hatchSplit)
			{
				Graphics.DrawMesh(topFill.mesh, topObject.transform.localToWorldMatrix, topFill.material, base.gameObject.layer);
			}
			else
			{
				Graphics.DrawMesh(topFill.mesh, base.transform.localToWorldMatrix, topFill.material, base.gameObject.layer);
			}
		}
		if (bottomFill != null)
		{
			bottomFill.Update();
			Graphics.DrawMesh(bottomFill.mesh, base.transform.localToWorldMatrix, bottomFill.material, base.gameObject.layer);
		}
		// Dead lines are collected while looping and removed afterwards, so the loops never change
		// the lists they index.
		if (_hatchSplit)
		{
			for (int i = 0; i < _topLines.Count; i++)
			{
				Line line = _topLines[i];
				line.Update();
				if (line.dead)
				{
					_topLinesToRemove.Add(line);
				}
				if (materialOverride)
				{
					Graphics.DrawMesh(line.mesh, topObject.transform.localToWorldMatrix, materialOverride, base.gameObject.layer);
				}
				else
				{
					Graphics.DrawMesh(line.mesh, topObject.transform.localToWorldMatrix, line.material, base.gameObject.layer);
				}
			}
			for (int j = 0; j < _bottomLines.Count; j++)
			{
				Line line = _bottomLines[j];
				line.Update();
				if (line.dead)
				{
					_bottomLinesToRemove.Add(line);
				}
				if (materialOverride)
				{
					Graphics.DrawMesh(line.mesh, base.transform.localToWorldMatrix, materialOverride, base.gameObject.layer);
				}
				else
				{
					Graphics.DrawMesh(line.mesh, base.transform.localToWorldMatrix, line.material, base.gameObject.layer);
				}
			}
			for (int k = 0; k < _topLinesToRemove.Count; k++)
			{
				Line line = _topLinesToRemove[k];
				_topLines.Remove(line);
			}
			for (int l = 0; l < _bottomLinesToRemove.Count; l++)
			{
				Line line = _bottomLinesToRemove[l];
				_bottomLines.Remove(line);
			}
			_topLinesToRemove.Clear();
			_bottomLinesToRemove.Clear();
			// Once both halves have no live lines, the drawing flags itself for destruction.
			if (_topLines.Count <= 0 && _bottomLines.Count <= 0)
			{
				destroy = true;
			}
			if (!drawn)
			{
				drawn = true;
			}
		}
		else
		{
			base.UpdateLines();
		}
	}

	/// <summary>
	/// The top half is a separate GameObject, so it has to be destroyed along with the drawing.
	/// </summary>
	public override void Remove()
	{
		Destroy(topObject);
		base.Remove();
	}

	/// <summary>
	/// Builds two fill meshes from every drawn point. After sorting, the first and last points
	/// become the ends a and c. The rest are split by their side of line a–c, each side is reduced
	/// to a convex chain, and a zigzag seam between the chain ends closes both shapes.
	/// </summary>
	public void CreateFillMeshes()
	{
		List<Vector3> points = new List<Vector3>();
		
		foreach (Line line in lines)
		{
			foreach (Vector3 abstractPoint in line.abstractPoints)
			{
				points.Add(abstractPoint);
			}
		}
		
		points.Sort(DrawingUtilities.SortVector3);
		
		// With fewer than 4 points no fills are made, so topFill and bottomFill stay null. Later
		// code null-checks them.
		if (points.Count < 4)
		{
			return;
		}
		
		Vector3 a = points[0];
		points.RemoveAt(0);
		Vector3 c = points[points.Count - 1];
		points.RemoveAt(points.Count - 1);
		
		List<Vector3> bottomPoints = new List<Vector3>();
		List<Vector3> topPoints = new List<Vector3>();
		
		foreach (Vector3 item in points)
		{
			// Cross product of (a - item) and (c - item) in x and y. With a=(0,0) and c=(2,0), the
			// point (1,-1) gives -2 and goes to the bottom group, while (1,1) gives 2 and goes to
			// the top group.
			float side = (a.x - item.x) * (c.y - item.y) - (c.x - item.x) * (a.y - item.y);
			if (side < 0f)
			{
				bottomPoints.Add(item);
			}
			else
			{
				topPoints.Add(item);
			}
		}
		
		points.Clear();
		
		List<Vector3> bottomOutline = new List<Vector3>();
		// c is appended last and a is placed first, so each chain runs from a to c.
		bottomPoints.Add(c);
		bottomOutline.Add(a);
		
		// Monotone-chain hull pass: a point is dropped while the last three points fail to turn
		// the required way, so bottomOutline ends as one convex chain from a to c.
		while (bottomPoints.Count != 0)
		{
			bottomOutline.Add(bottomPoints[0]);
			bottomPoints.RemoveAt(0);
			while (bottomOutline.Count >= 3)
			{
				int index = bottomOutline.Count - 1;
				Vector2 newest = bottomOutline[index];
				Vector2 middle = bottomOutline[index - 1];
				Vector2 oldest = bottomOutline[index - 2];
				if ((oldest.x - middle.x) * (newest.y - middle.y) - (newest.x - middle.x) * (oldest.y - middle.y) < 0f)
				{
					break;
				}
				bottomOutline.RemoveAt(index - 1);
			}
		}
		
		List<Vector3> topOutline = new List<Vector3>();
		topPoints.Add(c);
		topOutline.Add(a);
		
		// Same hull pass for the other chain with the opposite turn test, so topOutline ends convex
		// on the other side.
		while (topPoints.Count != 0)
		{
			topOutline.Add(topPoints[0]);
			topPoints.RemoveAt(0);
			while (topOutline.Count >= 3)
			{
				int index = topOutline.Count - 1;
				Vector2 newest = topOutline[index];
				Vector2 middle = topOutline[index - 1];
				Vector2 oldest = topOutline[index - 2];
				if ((oldest.x - middle.x) * (newest.y - middle.y) - (newest.x - middle.x) * (oldest.y - middle.y) > 0f)
				{
					break;
				}
				topOutline.RemoveAt(index - 1);
			}
		}
		
		// When the end points differ in height by more than 0.25, the chains are rebalanced around
		// the mid-height so topOutline holds the upper points and bottomOutline the lower.
		float endHeightDifference = a.y - c.y;
		
		if (Mathf.Abs(endHeightDifference) > 0.25f)
		{
			float midHeight = yMax - height / 2f;
			
			if (endHeightDifference > 0f)
			{
				topOutline.Reverse();
			}
			else
			{
				bottomOutline.Reverse();
			}
			
			// Points are taken from the front of each chain while it keeps more than 3 points.
			while (topOutline.Count > 3 && topOutline[0].y < midHeight)
			{
				bottomOutline.Add(topOutline[0]);
				topOutline.RemoveAt(0);
			}
			
			while (bottomOutline.Count > 3 && bottomOutline[0].y > midHeight)
			{
				topOutline.Add(bottomOutline[0]);
				bottomOutline.RemoveAt(0);
			}
			if (endHeightDifference > 0f)
			{
				topOutline.Reverse();
			}
			else
			{
				bottomOutline.Reverse();
			}
		}
		
		a = bottomOutline[0];
		c = bottomOutline[bottomOutline.Count - 1];
		
		// Turns a y value into z by the tangent of the camera's x tilt. At 30 degrees, each unit
		// of y gives about 0.577 in z.
		float zPerHeight = Mathf.Tan(mainCamera.transform.rotation.eulerAngles.x * Mathf.Deg2Rad);
		
		// Eleven seam points walk from c back to a. Each even step is lifted by a random part of
		// the height, making a zigzag crack shared by both outlines.
		for (int i = 1; i < 12; i++)
		{
			Vector3 seamPoint = Vector3.Lerp(c, a, i / 12f);
			if (i % 2 == 0)
			{
				seamPoint.y += Random.Range(height / 6f, height / 8f);
				seamPoint.z = seamPoint.y * zPerHeight;
			}
			topOutline.Add(seamPoint);
			bottomOutline.Add(seamPoint);
		}
		
		// The fan centres share the x midpoint of the seam ends and sit a third of the height in
		// from the top and bottom. For example, with yMax 2 and height 3, topCenter.y is 1.
		Vector3 topCenter = default(Vector3);
		Vector3 bottomCenter = default(Vector3);
		topCenter.x = (bottomCenter.x = a.x + (c.x - a.x) / 2f);
		topCenter.y = yMax - height * 0.33f;
		bottomCenter.y = yMin + height * 0.33f;
		topCenter.z = topCenter.y * zPerHeight;
		bottomCenter.z = bottomCenter.y * zPerHeight;
		Vector3 zOffset = new Vector3(0f, 0f, 0.25f);
		topFill = new DrawingMesh();
		topFill.SetMesh(DrawingUtilities.MeshFromPoints(topCenter, topOutline, zOffset), base.transform);
		topFill.material = fillMaterial;
		bottomFill = new DrawingMesh();
		bottomFill.SetMesh(DrawingUtilities.MeshFromPoints(bottomCenter, bottomOutline, zOffset), base.transform);
		bottomFill.material = fillMaterial;
	}

	/// <summary>
	/// Splits every drawn line at midHeight. Lines wholly above or below go straight into a list. A
	/// line crossing the middle is cut into runs, and each run becomes a new completed Line.
	/// </summary>
	public void SetupHatching()
	{
		_topLines = new List<Line>();
		_topLinesToRemove = new List<Line>();
		_bottomLines = new List<Line>();
		_bottomLinesToRemove = new List<Line>();
		List<List<Vector3>> topRuns = new List<List<Vector3>>();
		List<List<Vector3>> bottomRuns = new List<List<Vector3>>();
		float midHeight = yMax - height / 2f;
		for (int i = 0; i < lines.Count; i++)
		{
			Line line = lines[i];
			if (line.meshBounds2d.yMin > midHeight)
			{
				_topLines.Add(line);
				continue;
			}
			if (line.meshBounds2d.yMax < midHeight)
			{
				_bottomLines.Add(line);
				continue;
			}
			topRuns.Clear();
			bottomRuns.Clear();
			topRuns.Add(new List<Vector3>());
			List<Vector3> topRun = topRuns[topRuns.Count - 1];
			bottomRuns.Add(new List<Vector3>());
			List<Vector3> bottomRun = bottomRuns[bottomRuns.Count - 1];
			// wasAbove starts from the first point, so that point never opens a run. A new run
			// opens only on a crossing when that side's run already has points. For example, y =
			// 3, 1, 3 with midHeight 2 gives top runs [3] and [3] and bottom run [1].
			bool wasAbove = line.abstractPoints[0].y > midHeight;
			foreach (Vector3 abstractPoint in line.abstractPoints)
			{
				if (abstractPoint.y > midHeight)
				{
					if (!wasAbove && topRun.Count > 0)
					{
						topRuns.Add(new List<Vector3>());
						topRun = topRuns[topRuns.Count - 1];
					}
					topRun.Add(abstractPoint);
					wasAbove = true;
				}
				else
				{
					if (wasAbove && bottomRun.Count > 0)
					{
						bottomRuns.Add(new List<Vector3>());
						bottomRun = bottomRuns[bottomRuns.Count - 1];
					}
					bottomRun.Add(abstractPoint);
					wasAbove = false;
				}
			}
			for (int j = 0; j < topRuns.Count; j++)
			{
				line = new Line(_lineShader, _lineColor, thickness, _lineMeshType, base.transform);
				line.zIndex = _zIndex;
				line.LoadVector3List(topRuns[j]);
				line.Complete();
				_topLines.Add(line);
			}
			for (int k = 0; k < bottomRuns.Count; k++)
			{
				line = new Line(_lineShader, _lineColor, thickness, _lineMeshType, base.transform);
				line.zIndex = _zIndex;
				line.LoadVector3List(bottomRuns[k]);
				line.Complete();
				_bottomLines.Add(line);
			}
		}
		// The top half gets its own object that copies the egg's transform. It has a box collider,
		// gravity and an impulse up, back and randomly sideways (int range -12 to 11 on x).
		topObject = new GameObject();
		topObject.name = "EggTop";
		topObject.transform.position = base.transform.position;
		topObject.transform.rotation = base.transform.rotation;
		topObject.transform.localScale = base.transform.localScale;
		BoxCollider boxCollider = topObject.AddComponent<BoxCollider>();
		Vector3 vector = new Vector3(0f, height / 2f, 1f);
		boxCollider.center = vector;
		boxCollider.size = new Vector3(1f, 1f, 0.25f);
		Rigidbody rigidbody = topObject.AddComponent<Rigidbody>();
		rigidbody.useGravity = true;
		rigidbody.AddForce(Random.Range(-12, 12), 9f, -9f, ForceMode.Impulse);
		
		// hatchType is set to Bird right before the switch, so the Bird branch runs and sets the
		// static explosion flag.
		hatchType = HatchType.Bird;
		
		switch (hatchType)
		{
		case HatchType.Bird:
			explosion = true;
			Debug.Log("boom");
			break;
		case HatchType.FatBird:
			Player.instance.Die(DamageSource.Evil);
			break;
		case HatchType.BlueDragon:
			Player.instance.Die(DamageSource.Evil);
			nest.BurnUp();
			break;
		case HatchType.RedDragon:
			Player.instance.Die(DamageSource.Evil);
			break;
		}
		// lines is emptied, so later eat and base drawing code see only the split lists.
		_hatchSplit = true;
		lines.Clear();
	}
}
