/*
 * Sets the camera's normalized viewport once in Awake so the image keeps the target aspect ratio,
 * centred with bars top and bottom or at the sides.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Camera))]
public class cameraaspectratio_901 : MonoBehaviour
{
    public float targetAspectWidth = 16f;
    public float targetAspectHeight = 9f;
    public void Awake()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        // This is the height the screen would need at the target ratio: 1920x1200 at 16:9 gives
        // 1080.
        float screenAspect = screenWidth * (targetAspectHeight / targetAspectWidth);
        float projectWidth = 1f;
        float projectHeight = 1f;
        float left = 0;
        float top = 0;
        float margin = 0;
        projectHeight = screenAspect / screenHeight;
        // A value above 1 means the screen is too short, so width shrinks instead: 2560x1080 gives
        // width 0.75 and left 0.125.
        if (!(projectHeight <= 1f))
        {
            var projectAspect = screenHeight * (targetAspectWidth / targetAspectHeight);
            projectWidth = projectAspect / screenWidth;
            margin = (1f - projectWidth) / 2f;
            left = margin;
            projectHeight = 1f;
        }
        else
        {
            // For 1920x1200, the height is 0.9, leaving a 0.05 bar above and below.
            margin = (1f - projectHeight) / 2f;
            top = margin;
        }
        Rect rect = new Rect();
        rect.x = left;
        rect.y = top;
        rect.width = projectWidth;
        rect.height = projectHeight;
        camera.rect = rect;
    }
}
