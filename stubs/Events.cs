// Stand-in for the Unity engine's event namespace, which a script names in a using directive.
namespace UnityEngine.Events
{
	public class UnityEvent
	{
	}
}
