/*
 * Exports each sprite under the Resources folder "UITexture" as a PNG in the persistent data
 * folder. Start passes each sprite's rectangle to CropTexture. CropTexture clamps that rectangle
 * to the texture, copies that block of pixels into a new RGBA32 texture and returns it for
 * encoding. It returns null when nothing is left after clamping.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class NSpriteUnPack : MonoBehaviour {
    Sprite[] sheet;
    // Use this for initialization
    void Start() {
        sheet = Resources.LoadAll<Sprite>("UITexture");
        foreach (var item in sheet) {
            var tex = item.texture;
            var rect = item.textureRect;
            // Rect values are truncated to whole pixels, and y counts from the texture's bottom
            // edge, as GetPixels rows do.
            Texture2D newText = tex.CropTexture((int)(rect.x), (int)(rect.y), (int)(rect.width), (int)(rect.height));
            var bytes = newText.EncodeToPNG();
            File.WriteAllBytes(Application.persistentDataPath + "/" + item.name + ".png", bytes);
        }
    }
    // Update is called once per frame
    void Update() {

    }
}
internal static class Texture2DExtensions {
    public static Texture2D CropTexture(this Texture2D pSource, int left, int top, int width, int height) {
        // Negative offsets shrink the size by the overhang: left -3 with width 10 becomes left 0,
        // width 7.
        if (left < 0) {
            width += left;
            left = 0;
        }

        if (top < 0) {
            height += top;
            top = 0;
        }

        if (left + width > pSource.width) {
            width = pSource.width - left;
        }

        if (top + height > pSource.height) {
            height = pSource.height - top;
        }
        //SANITY CHECK
        if (width <= 0 || height <= 0) {
            return null;
        }

        Color[] aSourceColor = pSource.GetPixels(0);
        Texture2D newTexture = new Texture2D(width, height, TextureFormat.RGBA32, false);
        //LENGTH OF THE NEW ARRAY
        int cropPixelCount = width * height;
        //NEW COLOR ARRAY TO BE FILLED
        Color[] aColor = new Color[cropPixelCount];
        int pixelCropCount = 0;
        //ITERATE THROUGH PIXELS STARTNG AT TOP TO BOTTOM LEFT TO RIGHT
        for (int y = 0; y < height; y++) {
            // This is where the row starts in the flat source array: with source width 64, top 2
            // and left 5, row 0 begins at index 133.
            int targetPixel = ((y + top) * pSource.width) + left;
            for (int x = 0; x < width; x++) {
                aColor[pixelCropCount++] = aSourceColor[targetPixel++];
            }
        }
        //SET PIXELS
        newTexture.SetPixels(aColor);
        //COMMIT CHANGES
        newTexture.Apply();
        return newTexture;
    }
}
