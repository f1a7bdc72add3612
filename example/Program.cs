using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the scene, feeds the mouse path from standard input to the frame
/// loop, then lets the drawing live on for 10 seconds and prints what is left.
/// </summary>
public static class Program
{
	public const float FrameTime = 1f / 30f;

	public static readonly string[] Kinds = { "egg", "ice", "rain", "key", "pickaxe" };

	public static void Main(string[] args)
	{
		if (args.Length == 0 || !Kinds.Contains(args[0]))
		{
			System.Console.WriteLine("Draw one of: " + string.Join(", ", Kinds));
			return;
		}
		BuildScene(args[0]);
		List<Vector3> path = new List<Vector3>();
		string row;
		while ((row = System.Console.ReadLine()) != null)
		{
			string[] xy = row.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			if (xy.Length >= 2)
			{
				path.Add(new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0f));
			}
		}
		Stroke(path);
		Run(10f);
		foreach (Drawing drawing in Object.FindObjectsOfType<Drawing>())
		{
			Rect bounds = drawing.bounds;
			System.Console.WriteLine($"{drawing.name}: {drawing.drawingType}, completed {drawing.completed}, {drawing.lines.Count} lines, {drawing.lines.Sum(line => line.abstractPoints.Count)} points, bounds x {bounds.xMin:0.##}..{bounds.xMax:0.##} y {bounds.yMin:0.##}..{bounds.yMax:0.##}");
		}
		foreach (var layer in Graphics.drawCalls.GroupBy(call => call.layer))
		{
			System.Console.WriteLine($"layer {layer.Key}: {layer.Count()} meshes, colours {string.Join(" ", layer.Select(call => call.material.color))}");
		}
	}

	/// <summary>
	/// The scene as the engine would load it: a camera over a 800 x 600 screen, 0.1 units a pixel,
	/// looking along +z; the Terrain box under screen x 300..500, y 200..400, with ink at (450, 300);
	/// the NoDraw box under x 600..700, y 250..350; and the first drawing of the kind.
	/// </summary>
	public static Drawing BuildScene(string kind)
	{
		EngineLoop.Clear();
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 30f;
		camera.transform.position = new Vector3(0f, 0f, -10f);
		DrawingManager manager = new GameObject("DrawingManager").AddComponent<DrawingManager>();
		manager.eggEffectObject = new GameObject("EggEffect");
		manager.eggEffectObject.AddComponent<EggEffect>();
		manager.iceSteamObject = new GameObject("IceSteam");
		manager.EggHatchSound = new AudioClip { name = "EggHatch" };
		manager.EggShakeSound = new AudioClip { name = "EggShake" };
		manager.IceFreezeSound = new AudioClip { name = "IceFreeze" };
		new GameObject("Liquids").AddComponent<Liquids>().inkSpots.Add(new Vector3(5f, 0f, -1f));
		AddBox("Terrain", LayerConstants.Terrain, new Vector3(0f, 0f, 0f), new Vector3(20f, 20f, 2f));
		AddBox("NoDraw", LayerConstants.NoDraw, new Vector3(25f, 0f, 0f), new Vector3(10f, 10f, 2f));
		GameObject drawingObject = new GameObject(kind);
		manager.currentDrawing = kind switch
		{
			"egg" => drawingObject.AddComponent<EggDrawing>(),
			"ice" => drawingObject.AddComponent<IceDrawing>(),
			"rain" => drawingObject.AddComponent<RainDrawing>(),
			"key" => drawingObject.AddComponent<KeyDrawing>(),
			_ => drawingObject.AddComponent<PickaxeDrawing>()
		};
		return manager.currentDrawing;
	}

	private static void AddBox(string name, int layer, Vector3 position, Vector3 size)
	{
		GameObject box = new GameObject(name) { layer = layer };
		box.transform.position = position;
		box.AddComponent<BoxCollider>().size = size;
	}

	/// <summary>
	/// Holds the left button down over the screen points, one frame each, and lets it go after the last.
	/// </summary>
	public static void Stroke(IEnumerable<Vector3> screenPoints)
	{
		foreach (Vector3 point in screenPoints)
		{
			Input.mousePosition = point;
			Input.leftButton = true;
			EngineLoop.Frame(FrameTime);
		}
		Input.leftButton = false;
	}

	public static void Run(float seconds)
	{
		for (float time = 0f; time < seconds - FrameTime / 2f; time += FrameTime)
		{
			EngineLoop.Frame(FrameTime);
		}
	}
}
