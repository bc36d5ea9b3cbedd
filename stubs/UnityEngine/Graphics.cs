// Stand-in for Unity: textures, sprites, renderers, the camera and 2D colliders.

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 }

	public enum SpriteMeshType { FullRect }

	public class Texture2D : Object
	{
		readonly Color[] itsPixels;

		public int width { get; }
		public int height { get; }

		public Texture2D (int theWidth, int theHeight)
		{
			width = theWidth;
			height = theHeight;
			itsPixels = new Color[theWidth * theHeight];
		}

		public Texture2D (int theWidth, int theHeight, TextureFormat theFormat, bool theMipChain) : this(theWidth, theHeight) { }

		public Color GetPixel (int x, int y) => itsPixels[y * width + x];
		public void SetPixel (int x, int y, Color theColor) => itsPixels[y * width + x] = theColor;
		public void Apply () { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Vector4 border { get; private set; }

		public static Sprite Create (Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType)
			=> Create(theTexture, theRect, thePivot, thePixelsPerUnit, theExtrude, theMeshType, new Vector4());

		public static Sprite Create (Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType, Vector4 theBorder)
			=> new Sprite { texture = theTexture, rect = theRect, pixelsPerUnit = thePixelsPerUnit, border = theBorder, name = theTexture.name };
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Vector2 size;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Takes any Camera that Player.Find gives; Unity's main needs the MainCamera tag.
		/// </summary>
		public static Camera main => Player.Find<Camera>(theCamera => true);

		// The screen and the world share one coordinate space.
		public Vector3 ScreenToWorldPoint (Vector3 thePosition) => thePosition;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal bool Holds (Vector2 thePoint)
		{
			Vector3 theCenter = transform.position + offset;
			return System.Math.Abs(thePoint.x - theCenter.x) <= size.x / 2 && System.Math.Abs(thePoint.y - theCenter.y) <= size.y / 2;
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// Only BoxCollider2D boxes are tested, unrotated and unscaled; Unity's OverlapPoint covers
		/// every 2D collider and applies rotation and scale.
		/// </summary>
		public static Collider2D OverlapPoint (Vector2 thePoint) => Player.Find<BoxCollider2D>(theBox => theBox.Holds(thePoint));
	}
}
