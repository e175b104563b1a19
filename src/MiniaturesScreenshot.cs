/*
 * Produces a PNG of a centered screen area with a transparent background. It renders the main
 * camera twice, once over solid black and once over solid white, and derives each pixel's alpha
 * from how much the pixel changes between the two. capture restores the camera's clear flags and
 * background color afterwards and returns a texture the caller must destroy, which
 * captureScreenshot does after writing the file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

namespace SpaceCraft
{
    public static class MiniaturesScreenshot
    {
        static Texture2D captureScreenshot(int resWidth, int resHeight)
        {
            // Centers the region on the screen: on a 1920x1080 screen, a 256x256 capture starts at
            // (832, 412).
            return capture(new Rect(Screen.width / 2 - resWidth / 2, Screen.height / 2 - resHeight / 2, resWidth, resHeight));
        }

        public static void captureScreenshot(string pFileName, int width, int height)
        {
            Texture2D lTex = captureScreenshot(width, height);
            try
            {
                byte[] lData = lTex.EncodeToPNG();
                using (FileStream lFile = new FileStream(pFileName, FileMode.Create))
                {
                    BinaryWriter lBinary = new BinaryWriter(lFile);
                    lBinary.Write(lData);
                }
            }
            finally
            {
                // This runs even if encoding or writing throws, so the captured texture is still
                // freed.
                Object.DestroyImmediate(lTex);
            }
        }

        public static Texture2D capture(Rect pRect)
        {
            Camera camera = Camera.main;
            
            // Backup the camera settings:
            var oldFlags = camera.clearFlags;
            var oldCol = camera.backgroundColor;
            
            // Make the background black
            camera.clearFlags = CameraClearFlags.SolidColor;
            camera.backgroundColor = Color.black;
            camera.Render();
            
            // Capture image with a black background
            var black = captureView(pRect);
            
            // Make the background white
            camera.backgroundColor = Color.white;
            camera.Render();
            
            // Capture image with a white background
            var white = captureView(pRect);

            //modify alpha
            for (int x = 0; x < white.width; x++) {               
                for (int y = 0; y < white.height; y++) {
                    var pixelOnBlack = black.GetPixel(x, y);
                    var pixelOnWhite = white.GetPixel(x, y);
                    // Pixels that come out pure black over the black background are treated as
                    // empty and made fully transparent.
                    if(pixelOnBlack != Color.black)
                    {
                        white.SetPixel(x, y, getColor(pixelOnBlack, pixelOnWhite));
                    }
                    else
                    {
                        white.SetPixel(x, y, new Color(0,0,0,0));
                    }
                }
            }
            white.Apply(); 
            // Only the white capture is kept as the result; the black capture is freed here.
            Object.DestroyImmediate(black);
            
            // Reset camera settings:
            camera.backgroundColor = oldCol;
            camera.clearFlags = oldFlags;

            return white;
        }
        static Color getColor(Color pColorWhenBlack, Color pColorWhenWhite) {
            // Alpha comes from the red channel only. Red 0.3 over black and 0.7 over white gives
            // alpha 1 + 0.3 - 0.7 = 0.6, and dividing 0.3 by 0.6 restores red 0.5.
            var alpha = getAlpha(pColorWhenBlack.r, pColorWhenWhite.r);
            return new Color(pColorWhenBlack.r / alpha, pColorWhenBlack.g / alpha, pColorWhenBlack.b / alpha, alpha);
        }

        static float getAlpha(float pColorWhenZero, float pColorWhenOne) {
            return 1 + pColorWhenZero - pColorWhenOne;
        }

        static Texture2D captureView(Rect pRect)
        {
            Texture2D tex = new Texture2D((int)pRect.width, (int)pRect.height, TextureFormat.RGBA32, false);
            tex.ReadPixels(pRect, 0, 0, false);
            return tex;
        }
    }
}
