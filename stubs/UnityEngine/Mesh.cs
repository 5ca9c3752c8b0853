// Stand-in for Unity: Mesh and MeshFilter. A mesh holds its vertices and vertex colours; its arrays are read and
// written as copies, as in Unity.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		// The filter this mesh is the own instance of, if any.
		internal MeshFilter owner;
		Vector3[] meshVertices = new Vector3[0];
		Color[] meshColors = new Color[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])meshVertices.Clone(); }
			set { meshVertices = (Vector3[])value.Clone(); }
		}

		// Empty when the mesh has no vertex colours.
		public Color[] colors
		{
			get { return (Color[])meshColors.Clone(); }
			set { meshColors = (Color[])value.Clone(); }
		}

		internal Mesh Copy()
		{
			Mesh copy = new Mesh();
			copy.name = name;
			copy.meshVertices = meshVertices;
			copy.meshColors = meshColors;
			return copy;
		}
	}

	public class MeshFilter : Component
	{
		Mesh filterMesh;

		// This object's own mesh instance (empty if it had none), so that changing it leaves other objects alone:
		// a filter copied by Instantiate makes its own copy on first use.
		public Mesh mesh
		{
			get
			{
				if (filterMesh == null || !ReferenceEquals(filterMesh.owner, this))
				{
					filterMesh = filterMesh == null ? new Mesh() : filterMesh.Copy();
					filterMesh.owner = this;
				}
				return filterMesh;
			}
		}
	}
}
