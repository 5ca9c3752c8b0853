// Stand-in for Unity: the values a coroutine yields (YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame).
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	// A running coroutine; yielding it waits until it has finished.
	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator m_Routine;
		internal MonoBehaviour m_Owner;
		internal string m_MethodName;
		internal bool m_Done;
		internal Coroutine m_NestedParent;   // set when started by yielding an IEnumerator
		internal object m_Wait;              // what it waits for
		internal int m_WaitFrame;            // the frame in which it yielded
		internal double m_WaitUntil;         // WaitForSeconds: simulated time to resume at
		internal int m_EndOfFrame;           // WaitForEndOfFrame: the frame at whose end it resumes

		internal Coroutine()
		{
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
