/*
 * Each frame sets a fixed orthographic size of 135 and shrinks the viewport to keep a 960 by 540
 * aspect: a 1024x768 screen gets a centred band 0.75 high, and a 2560x1080 screen gets one 0.75
 * wide.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
	private Camera cam;

	private float width = 960f;

	private float height = 540f;

	private float pixelPerUnit = 100f;

	private void Update()
	{
		float num = (float)Screen.height / (float)Screen.width;
		float num2 = height / width;
		cam = GetComponent<Camera>();
		cam.orthographicSize = height / 2f / pixelPerUnit * 50f;
		if (num2 > num)
		{
			float num3 = height / (float)Screen.height;
			float num4 = width / ((float)Screen.width * num3);
			cam.rect = new Rect((1f - num4) / 2f, 0f, num4, 1f);
		}
		else
		{
			float num5 = width / (float)Screen.width;
			float num6 = height / ((float)Screen.height * num5);
			cam.rect = new Rect(0f, (1f - num6) / 2f, 1f, num6);
		}
	}
}
