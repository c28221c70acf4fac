// Stand-in for UnityEngine's Texture, Texture2D, RenderTexture (+ its enums) and Graphics: textures keep their size, nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public enum RenderTextureFormat { ARGB32 }

	public enum RenderTextureReadWrite { sRGB }

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) { this.width = width; this.height = height; }

		public void MarkRestoreExpected() { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
	}
}
