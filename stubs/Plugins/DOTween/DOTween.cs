// Stand-in for DOTween (tweening): only its namespace is imported by the game, so one class.
namespace DG.Tweening
{
	public static class DOTween
	{
	}
}
