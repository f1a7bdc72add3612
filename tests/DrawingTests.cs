/*
 * Runs each example drawing through the scene and frame loop the host uses: Program.BuildScene
 * makes the drawing, Program.Stroke feeds it screen points, and EngineLoop.Frame or Program.Run
 * advances time. Results are read from the stubs' shared static state: the draw calls recorded for
 * the latest frame, the GameObject scene, Liquids and DrawingManager instances, and the console,
 * where the stubs write every sound as "play" plus the clip name. Because all of that state is
 * static and the console is redirected per test, tests must not run in parallel.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job runs through the example's scene and the frame loop, as the engine would run it.
/// </summary>
public class DrawingTests
{
	private readonly StringWriter _log = new StringWriter();

	public DrawingTests()
	{
		// xUnit builds a new instance for each test, so this writer holds only the current test's
		// console output, including the stubs' "play" lines.
		System.Console.SetOut(_log);
	}

	private static List<Vector3> Points(params float[] xy)
	{
		// Pairs the values into screen points with z 0; Points(380, 300, 400, 310) gives (380,
		// 300, 0) and (400, 310, 0), and an odd last value is dropped.
		return Enumerable.Range(0, xy.Length / 2).Select(i => new Vector3(xy[i * 2], xy[i * 2 + 1], 0f)).ToList();
	}

	/// <summary>
	/// An oval over the terrain that starts above its mid-height and comes round to its start, so the
	/// hatch cuts it into two top runs and one bottom run.
	/// </summary>
	private static List<Vector3> Oval()
	{
		// Angles run 15, 45, … 375 degrees, and 375 is 15 plus a full turn, so point 12 repeats
		// point 0 at about (458, 321), around centre (400, 300) with radii 60 and 80 pixels.
		return Enumerable.Range(0, 13).Select(k => new Vector3(400f + 60f * System.MathF.Cos((15f + 30f * k) * Mathf.Deg2Rad), 300f + 80f * System.MathF.Sin((15f + 30f * k) * Mathf.Deg2Rad), 0f)).ToList();
	}

	private static void Near(Vector3 expected, Vector3 actual)
	{
		// Compares by distance under 0.001 and prints both vectors when it fails.
		Assert.True(Vector3.Distance(expected, actual) < 0.001f, expected + " != " + actual);
	}

	private static IEnumerable<(Mesh mesh, Matrix4x4 matrix, Material material, int layer)> DrawnIn(Color colour)
	{
		// The filter is lazy, so it reads Graphics.drawCalls when enumerated, which is after
		// whatever frame ran last.
		return Graphics.drawCalls.Where(call => call.material.color.Equals(colour));
	}

	[Fact]
	public void EggCompletesShakesHatchesAndIsRemoved()
	{
		// The flag is static, so a value left by another test would end the shaking loop below at
		// once.
		EggDrawing.explosion = false;
		Message received = null;
		Messenger.instance.Subscribe("egg", message => received = message);
		EggDrawing egg = (EggDrawing)Program.BuildScene("egg");
		Program.Stroke(Oval());
		// A single frame after the stroke is enough for the egg to complete and publish its
		// "complete" message.
		EngineLoop.Frame(Program.FrameTime);
		Assert.True(egg.completed);
		// Over the terrain a point is the ray's hit point moved 2 back toward the camera.
		Assert.Equal(-3f, egg.lines[0].abstractPoints[0].z);
		Assert.InRange(egg.height, 15.5f, 16f);
		Assert.Same(egg, received.sender);
		Assert.Equal("complete", received.text);
		EggEffect effect = Object.FindObjectsOfType<EggEffect>().Single(e => e.egg == egg);
		Assert.Equal(egg.transform.position, effect.transform.position);
		Assert.Equal(2, DrawnIn(EpicColors.DarkGray).Count());

		Billboard billboard = egg.GetComponent<Billboard>();
		bool turnedWithBillboardOff = false;
		// Runs at most 150 frames and stops on the frame the explosion flag is set, noting whether
		// the egg was ever turned about z while its Billboard was off.
		for (int frame = 0; frame < 150 && !EggDrawing.explosion; frame++)
		{
			EngineLoop.Frame(Program.FrameTime);
			turnedWithBillboardOff |= egg.transform.rotation.z != 0f && !billboard.enabled;
		}
		Assert.True(turnedWithBillboardOff);
		string log = _log.ToString();
		Assert.Equal(2, Regex.Matches(log, "play EggShake").Count);
		Assert.True(log.IndexOf("play EggHatch") > log.LastIndexOf("play EggShake"));
		Assert.Contains("boom", log);
		// Find returns the first live GameObject with that name.
		GameObject top = GameObject.Find("EggTop");
		Assert.NotNull(top.GetComponent<BoxCollider>());
		Vector3 velocity = top.GetComponent<Rigidbody>().velocity;
		Assert.InRange(velocity.x, -12f, 11f);
		// The stub bodies are not simulated and AddForce adds straight to velocity, so this is the
		// sum of the impulses given.
		Assert.Equal(new Vector3(velocity.x, 9f, -9f), velocity);
		EngineLoop.Frame(Program.FrameTime);
		Assert.Equal(3, DrawnIn(Color.black).Count());

		Program.Run(1.6f);
		// The cast uses the stub's bool operator, which is false once the object is destroyed.
		Assert.False((bool)effect);
		Program.Run(1.1f);
		// A y span under 0.001 means every light green mesh is flat in y.
		Assert.All(DrawnIn(EpicColors.LightGreen), call => Assert.InRange(call.mesh.vertices.Max(v => v.y) - call.mesh.vertices.Min(v => v.y), 0f, 0.001f));
		Assert.Equal(2, DrawnIn(EpicColors.LightGreen).Count());
		Assert.All(Graphics.drawCalls.Except(DrawnIn(EpicColors.LightGreen)), call => Assert.InRange(call.material.color.g, 0.1f, 0.29f));
		Program.Run(1f);
		Assert.False((bool)egg);
		Assert.False((bool)top);
		// Once egg and top are gone, a fresh egg drawing with no lines has become current.
		Drawing next = DrawingManager.instance.currentDrawing;
		Assert.IsType<EggDrawing>(next);
		Assert.Equal("egg", next.name);
		Assert.Empty(next.lines);

		// A stroke too short for a fill, on an egg without a Billboard, still shakes and hatches.
		EggDrawing.explosion = false;
		// The stub's Destroy takes effect at once, so GetComponent on this egg finds no Billboard
		// from here on.
		Object.Destroy(Program.BuildScene("egg").GetComponent<Billboard>());
		Program.Stroke(Points(380, 300, 400, 310, 420, 300));
		EngineLoop.Frame(Program.FrameTime);
		// Three points are too few for a fill, so nothing is drawn in dark gray.
		Assert.Empty(DrawnIn(EpicColors.DarkGray));
		Program.Run(5f);
		Assert.True(EggDrawing.explosion);
	}

	[Fact]
	public void EggIsEatenFromItsNest()
	{
		EggDrawing egg = (EggDrawing)Program.BuildScene("egg");
		// AddComponent calls the nest's Awake through reflection before the test sets it occupied.
		Nest nest = new GameObject("Nest").AddComponent<Nest>();
		nest.occupied = true;
		egg.nest = nest;
		Program.Stroke(Oval());
		EngineLoop.Frame(Program.FrameTime);
		Vector3 mouth = new Vector3(0f, 30f, -3f);
		egg.Eat(mouth, 0.5f, 1f);
		// The bounds are destroyed by Eat itself, before any frame runs.
		Assert.False((bool)egg.eggEffectBounds);
		Program.Run(0.4f);
		// The nest is freed between 0.4 and 1.3 of Run time after Eat, and by then the three
		// pieces lie within 12 units of the mouth.
		Assert.True(nest.occupied);
		Program.Run(0.9f);
		Assert.False(nest.occupied);
		Assert.Equal(3, Graphics.drawCalls.Count);
		Assert.All(Graphics.drawCalls.SelectMany(call => call.mesh.vertices), v => Assert.InRange(Vector3.Distance(v, mouth), 0f, 12f));
		Program.Run(0.5f);
		Assert.False((bool)egg);
	}

	[Fact]
	public void IceFreezesOnTerrainAndSteamsOnInk()
	{
		IceDrawing ice = (IceDrawing)Program.BuildScene("ice");
		// Empty screen, the terrain box, the ink on it, then the NoDraw box.
		Program.Stroke(Points(100, 300, 380, 300, 450, 300, 650, 300));
		List<Vector3> points = ice.lines[0].abstractPoints;
		Assert.Equal(3, points.Count);
		Near(new Vector3(-30f, 0f, -10f), points[0]);
		Near(new Vector3(-2f, 0f, -1f), points[1]);
		Near(new Vector3(5f, 0f, -1f), points[2]);
		EngineLoop.Frame(Program.FrameTime);
		Assert.Contains("play IceFreeze", _log.ToString());
		// The liquid is drawn with its layer set to liquidMask, which this test uses to pick it
		// out.
		Assert.InRange(Assert.Single(Graphics.drawCalls, call => call.layer == IceDrawing.liquidMask).material.color.r, 0.01f, 0.1f);
		Near(new Vector3(5f, 0f, -1f), GameObject.Find("IceSteam(Clone)").transform.position);
		Program.Run(1f);
		// Bounds are first updated between 1 and 1.2 of Run time, and again within the next 2.5.
		Assert.Equal(0, Liquids.instance.boundsUpdates);
		Program.Run(0.2f);
		Assert.Equal(1, Liquids.instance.boundsUpdates);
		Program.Run(0.5f);
		Assert.Equal(Color.red, Assert.Single(Graphics.drawCalls, call => call.layer == IceDrawing.liquidMask).material.color);
		Assert.Empty(ice.lines);
		// By 1.7 the sketch lines and steam are gone but the ice object itself stays live.
		Assert.Null(GameObject.Find("IceSteam(Clone)"));
		Assert.True(ice);
		Program.Run(2f);
		Assert.Equal(2, Liquids.instance.boundsUpdates);
	}

	[Fact]
	public void RainFadesItsSketchAndKeepsItsWater()
	{
		RainDrawing rain = (RainDrawing)Program.BuildScene("rain");
		Program.Stroke(Points(100, 300, 380, 300, 450, 300, 650, 300));
		Assert.Equal(3, rain.lines[0].abstractPoints.Count);
		EngineLoop.Frame(Program.FrameTime);
		Assert.Contains("play IceFreeze", _log.ToString());
		Assert.NotNull(GameObject.Find("IceSteam(Clone)"));
		// Rain goes the same way, ending with one draw call, in blue, and a new rain drawing
		// current.
		Program.Run(1.6f);
		Assert.Empty(rain.lines);
		Assert.Null(GameObject.Find("IceSteam(Clone)"));
		Assert.True(rain);
		Assert.Equal(Color.blue, Assert.Single(Graphics.drawCalls).material.color);
		Assert.IsType<RainDrawing>(DrawingManager.instance.currentDrawing);
		Assert.Equal("rain", DrawingManager.instance.currentDrawing.name);
	}

	[Theory]
	[InlineData("ice")]
	[InlineData("rain")]
	public void IceAndRainSaveAndLoadTheirWaterLines(string kind)
	{
		Drawing drawing = Program.BuildScene(kind);
		Program.Stroke(Points(300, 300, 400, 350, 500, 300));
		EngineLoop.Frame(Program.FrameTime);
		DrawingData data = drawing.GetDrawingData();
		Assert.Equal(drawing.drawingType, data.type);
		Assert.Equal(kind, data.name);
		LineData water = Assert.Single(data.lines);
		// The water line saves with thickness 8 and all three stroke points.
		Assert.Equal(8f, water.thickness);
		Assert.Equal(3, water.points.Count);

		Drawing loaded = drawing.NewDrawingOfThisType();
		// Loading with true leaves the copy not completed, with the same points, colour and
		// zIndex, and marked simplified.
		Assert.True(loaded.LoadDrawing(data, true));
		Assert.False(loaded.completed);
		LineData reloaded = Assert.Single(loaded.GetDrawingData().lines);
		Assert.Equal(water.points, reloaded.points);
		Assert.Equal(water.color, reloaded.color);
		Assert.Equal(water.zIndex, reloaded.zIndex);
		Assert.True(reloaded.simplified);
		Assert.True(drawing.NewDrawingOfThisType().LoadDrawing(data));
		// Two freeze sounds in all, counted over the stroke's frame and both loads.
		Assert.Equal(2, Regex.Matches(_log.ToString(), "play IceFreeze").Count);

		Drawing empty = drawing.NewDrawingOfThisType();
		// Data with no lines fails the load but still marks the drawing completed and logs why.
		Assert.False(empty.LoadDrawing(new DrawingData { lines = new List<LineData>() }));
		Assert.True(empty.completed);
		Assert.Contains("attempted to load drawingData with no lines", _log.ToString());
		Drawing pointless = drawing.NewDrawingOfThisType();
		// A line with no points fails the same way, with its own log message.
		Assert.False(pointless.LoadDrawing(new DrawingData { lines = new List<LineData> { new LineData { points = new List<Vector3Data>() } } }));
		Assert.True(pointless.completed);
		Assert.Contains("could not create lines from drawingData", _log.ToString());
	}

	[Theory]
	[InlineData("ice")]
	[InlineData("rain")]
	public void IceAndRainFreezeWithoutLiquids(string kind)
	{
		Drawing drawing = Program.BuildScene(kind);
		// Clearing the static too makes the drawing complete with no Liquids at all.
		Object.Destroy(Liquids.instance.gameObject);
		Liquids.instance = null;
		Program.Stroke(Points(380, 300, 420, 300));
		EngineLoop.Frame(Program.FrameTime);
		Assert.True(drawing.completed);
		Assert.Contains("play IceFreeze", _log.ToString());
	}

	/// <summary>
	/// Draws the tool and checks what every tool does: its colour, its origin at the handle with the
	/// drawing left where it was drawn, and the next drawing's name from the localisation table.
	/// </summary>
	private static ToolDrawing DrawTool(string kind, Vector2 handleOrigin, Color colour, string nextName)
	{
		ToolDrawing tool = (ToolDrawing)Program.BuildScene(kind);
		List<Vector3> path = Points(380, 300, 400, 340, 440, 320);
		Program.Stroke(path);
		EngineLoop.Frame(Program.FrameTime);
		Line line = Assert.Single(tool.lines);
		Assert.Equal(colour, line.material.color);
		Assert.NotEqual(Vector3.zero, tool.transform.position);
		// The transform sits at the handle's fraction of the bounds; for the key, (0.1, 0.5) puts
		// it 10% across and at mid-height.
		Near(Vector3.zero, new Vector3(tool.bounds.xMin + tool.bounds.width * handleOrigin.x, tool.bounds.yMin + tool.bounds.height * handleOrigin.y, 0f));
		for (int i = 0; i < path.Count; i++)
		{
			// Each stroke point maps to the same world position as the transform plus its local
			// point, so moving the origin did not move the drawing.
			Near(Camera.main.ScreenToWorldPoint(path[i]), tool.transform.position + line.abstractPoints[i]);
		}
		// A second frame makes a new drawing of the same type current, named from the localisation
		// table.
		EngineLoop.Frame(Program.FrameTime);
		Assert.IsType(tool.GetType(), DrawingManager.instance.currentDrawing);
		Assert.Equal(nextName, DrawingManager.instance.currentDrawing.name);
		return tool;
	}

	[Fact]
	public void KeyIsHeldByItsHandle()
	{
		DrawTool("key", new Vector2(0.1f, 0.5f), EpicColors.Yellow, "Drawn key");
	}

	[Fact]
	public void PickaxeIsHeldByItsHandleAndChops()
	{
		ToolDrawing pickaxe = DrawTool("pickaxe", new Vector2(0.5f, 0.2f), EpicColors.Brown, "Drawn pickaxe");
		pickaxe.PlayInteractAnimation();
		pickaxe.PlayInteractAnimation();
		// The stub Animator records each Play as "state layer normalizedTime", so each call played
		// chopright on layer 0 from time 0.
		Assert.Equal(new[] { "chopright 0 0", "chopright 0 0" }, pickaxe.distortion.animator.played);
	}

	[Fact]
	public void LineCompleteDropsPointsNearerThanHalfItsThicknessOnce()
	{
		Line line = new Line(null, Color.black, 1f, LineMeshType.XY, new GameObject().transform);
		List<Vector3> points = new List<Vector3> { new Vector3(0f, 0f, 0f), new Vector3(0.4f, 0f, 0f), new Vector3(0.6f, 0f, 0f), new Vector3(0.9f, 0f, 0f) };
		line.LoadVector3List(points);
		line.Complete();
		// With thickness 1 the limit is 0.5: 0.4 is dropped as 0.4 from 0, 0.6 is kept, and 0.9 is
		// dropped as 0.3 from 0.6.
		Assert.Equal(new[] { points[0], points[2] }, line.abstractPoints);
		line.LoadVector3List(points);
		line.Complete();
		// The second Complete on reloaded points keeps all four, so the dropping happens only once
		// per line.
		Assert.Equal(points, line.abstractPoints);
	}
}
