// Stand-in for Unity: Canvas, the root of a UI. Nothing is drawn; it can be switched on and off.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}
}
