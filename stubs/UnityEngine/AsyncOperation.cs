// Stand-in for Unity: AsyncOperation, an operation that completes over frames (yielded by coroutines).
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		// Set by the stand-in that runs the operation (scene loads, web requests).
		internal bool m_IsDone;
		internal float m_Progress;
		internal bool m_AllowSceneActivation = true;

		internal AsyncOperation()
		{
		}

		public bool isDone
		{
			get { return System.Threading.Volatile.Read(ref m_IsDone); }
		}

		public float progress
		{
			get { return m_Progress; }
		}

		public bool allowSceneActivation
		{
			get { return m_AllowSceneActivation; }
			set { m_AllowSceneActivation = value; }
		}
	}
}
