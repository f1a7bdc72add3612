// Stand-in for the Unity engine's meshes, materials, resources, drawing, sound and animation: meshes
// and materials are plain data, draw calls are recorded for the host to read, sounds are written to
// the console and animations record the state that plays.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];

		public int[] triangles = new int[0];
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;

		public Color color;

		public Material(Shader shader)
		{
			this.shader = shader;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/path.* beside the program: a TextAsset from a .txt file, a Shader where its
		/// .shader file is there; else null.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
			if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".txt"))
			{
				return new TextAsset { name = path, text = File.ReadAllText(file + ".txt") } as T;
			}
			if (typeof(T) == typeof(Shader) && File.Exists(file + ".shader"))
			{
				return new Shader { name = path } as T;
			}
			return null;
		}
	}

	public static class Graphics
	{
		/// <summary>
		/// The draw calls of the current frame, for the host to read.
		/// </summary>
		public static readonly List<(Mesh mesh, Matrix4x4 matrix, Material material, int layer)> drawCalls = new List<(Mesh, Matrix4x4, Material, int)>();

		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer)
		{
			drawCalls.Add((mesh, matrix, material, layer));
		}
	}

	public class AudioClip : Object
	{
	}

	public enum AudioRolloffMode
	{
		Linear
	}

	public class AudioSource : Behaviour
	{
		public float maxDistance;

		public AudioRolloffMode rolloffMode;

		public float dopplerLevel;

		public void PlayOneShot(AudioClip clip)
		{
			PlayClipAtPoint(clip, transform.position);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Debug.Log("play " + clip.name);
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Each state played, as "state layer normalizedTime".
		/// </summary>
		public readonly List<string> played = new List<string>();

		public void Play(string stateName, int layer, float normalizedTime)
		{
			played.Add(stateName + " " + layer + " " + normalizedTime);
		}
	}
}
