/*
 * Builds a new white RGBA32 texture without mipmaps whose alpha at each pixel is one minus the
 * source's red channel.
 */
using UnityEngine;

public class AlphaTextureUtil
{
	public static Texture2D MakeWhiteTexture (Texture2D theAlphaTexture) {
		int theSizeX = theAlphaTexture.width, theSizeY = theAlphaTexture.height;
		Texture2D theTexture = new Texture2D(theSizeX, theSizeY, TextureFormat.RGBA32, false);

		Color theSource;
		Color theDest = new Color(1, 1, 1, 1);
		for (int y = 0; y < theSizeY; y++) {
			for (int x = 0; x < theSizeX; x++) {
				theSource = theAlphaTexture.GetPixel(x, y);
				// Red 0 gives an opaque pixel and red 1 a fully transparent one.
				theDest.a = 1.0f - theSource.r;
				theTexture.SetPixel(x, y, theDest);
			}
		}

		theTexture.Apply();
		return theTexture;
	}
}
