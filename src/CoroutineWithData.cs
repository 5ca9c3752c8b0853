using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a coroutine on its owner and keeps the last value it yielded. The caller yields
/// coroutine, and reads result once the target has finished. A WWW or AsyncOperation that the
/// target yields is handed on to the player loop, which waits for it.
/// </summary>
public class CoroutineWithData
{
	public Coroutine coroutine;
	public object result;
	private IEnumerator target;

	public CoroutineWithData(MonoBehaviour owner, IEnumerator target)
	{
		this.target = target;
		this.coroutine = owner.StartCoroutine(Run());
	}

	private IEnumerator Run()
	{
		while (target.MoveNext())
		{
			result = target.Current;
			yield return result;
		}
	}
}
