// Stand-in for UnityEngine's Material (not Unity's code): its colour, no shading.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		// the renderer that made this copy through Renderer.material, as Unity's "(Instance)" materials
		internal Renderer owner;

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}

		public Material(Shader shader) { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
}
