/*
 * Static screen-fit values, computed once before first use of a static field, from the screen size
 * against a 480-unit-high reference.
 */
using UnityEngine;

public class GlobalScrInfo
{
		public const float STANDARD_SCREEN_WIDTH = 800f;
		public const float STANDARD_SCREEN_HEIGHT = 480f;
		public const float MANUAL_HEIGHT = 480f;
		public const float SENSITIVITY_X = 400f;
		public const float SENSITIVITY_Y = 10f;
		public static float screenRatioWidth;
		public static float screenWHRatio;
		public static float screenWidthFit;
		public static readonly float pixelAdjust;

		static GlobalScrInfo ()
		{
				screenWHRatio = (float)Screen.width / (float)Screen.height;
				// Width in reference units at 480 height; e.g. 1920x1080 gives ratio 1.78, width
				// about 853, so screenWidthFit ≈ 1.07.
				screenRatioWidth = 480f * screenWHRatio;
				screenWidthFit = screenRatioWidth / STANDARD_SCREEN_WIDTH;
				pixelAdjust = 480f / Screen.height;
		}
}
