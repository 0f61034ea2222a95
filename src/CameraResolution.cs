/*
 * Letterboxes or pillarboxes the camera viewport to a 16:9 image, rechecking every frame.
 */
using UnityEngine;

public class CameraResolution : MonoBehaviour
{
    int ScreenSizeX;
    int ScreenSizeY;

    private void RescaleCamera()
    {
        if (Screen.width == ScreenSizeX && Screen.height == ScreenSizeY)
        {
            return;
        }

        float targetaspect = 16.0f / 9.0f;

        // Below 1 the screen is narrower than 16:9. For 1024x768 this gives 0.75, so the view is
        // 75% high with bars of 0.125 above and below.
        float scaleheight = ((float)Screen.width / Screen.height) / targetaspect;

        Camera camera = GetComponent<Camera>();

        // Only scale for ratios smaller than 16:9
        if (scaleheight < 1.0f)
        {
            Rect rect = camera.rect;
            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;

            camera.rect = rect;
        }
        else // For ratios larger than 16:9 scale to fit x axis instead
        {
            // For 2560x1080, scaleheight is about 1.33, so the width is 0.75 with an x offset of
            // 0.125. Exactly 16:9 gives full width.
            float scalewidth = 1.0f / scaleheight;

            Rect rect = camera.rect;

            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;

            camera.rect = rect;
        }
    }

    void Start()
    {
        RescaleCamera();
    }


    void Update()
    {
        RescaleCamera();
    }
}
