/*
 * Letterboxes or pillarboxes the attached camera to a fixed aspect ratio. Awake computes a
 * normalized viewport rect once from the screen size and TargetAspect. It also stores two
 * screen-space rects covering the bars on either side, which OnGUI then fills with the Frame
 * texture on every GUI pass. Screen size is read only in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraFixedAspect : MonoBehaviour
{
	public Texture2D Frame;
	public Vector2 TargetAspect = new Vector2 (16, 9);
	private Rect _frame1;
	private Rect _frame2;

	private void Awake ()
	{
		float devicewidth = Screen.width;
		// This is the height the viewport would need at full screen width. For example, 1280x1024
		// at 16:9 gives 720, so normalizedheight is 0.703 and the wide-screen branch centers the
		// band at y offset 0.148.
		float targetheight = Screen.width * (TargetAspect.y / TargetAspect.x);
		float normalizedwidth = 1f;
		float normalizedheight = 1f;
		float normalizedx = 0f;
		float normalizedy = 0f;
		float normalizedoffset = 0f;
		normalizedheight = targetheight / Screen.height;
		// Above 1 the band would be taller than the screen, so width shrinks instead. For example,
		// 2400x1080 gives 1.25, a device width of 1920, a normalizedwidth of 0.8 and an x offset
		// of 0.1.
		if (normalizedheight > 1f) {
			// for long screen
			devicewidth = Screen.height * (TargetAspect.x / TargetAspect.y);
			normalizedwidth = devicewidth / Screen.width;
			normalizedoffset = (1f - normalizedwidth) / 2f;
			normalizedx = normalizedoffset;
			normalizedheight = 1f;
			float offsetwidth = (Screen.width - devicewidth) / 2f;
			// Each bar is half a screen wide, placed so its inner edge meets the viewport edge.
			// GUI rects measure y downward, unlike the camera rect.
			_frame1 = new Rect (- Screen.width * 0.5f + offsetwidth, normalizedy * targetheight, Screen.width * 0.5f, targetheight);
			_frame2 = new Rect (Screen.width - offsetwidth, normalizedy * targetheight, Screen.width * 0.5f, targetheight);
		} else {
			// for wide screen
			normalizedoffset = (1f - normalizedheight) / 2f;
			normalizedy = normalizedoffset;
			float offsetheight = (Screen.height - targetheight) / 2f;
			_frame1 = new Rect (normalizedx * devicewidth, -Screen.height * 0.5f + offsetheight, devicewidth, Screen.height * 0.5f);
			_frame2 = new Rect (normalizedx * devicewidth, Screen.height - offsetheight, devicewidth, Screen.height * 0.5f);
		}
		
		camera.rect = new Rect(normalizedx, normalizedy, normalizedwidth, normalizedheight);
	}

	private void OnGUI ()
	{
		GUI.DrawTexture (_frame1, Frame);
		GUI.DrawTexture (_frame2, Frame);
	}
}
