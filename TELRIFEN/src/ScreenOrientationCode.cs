/*
 * Maps Screen.orientation to an int: LandscapeLeft 0, Portrait 1, LandscapeRight 2,
 * PortraitUpsideDown 3, anything else 0.
 */
using UnityEngine;

namespace TELRIFEN
{
	internal class ScreenOrientationCode 
	{
		public static int GetOrientationCode()
		{
			switch (Screen.orientation)
			{
				case ScreenOrientation.LandscapeLeft:
					return 0;
				case ScreenOrientation.LandscapeRight:
					return 2;
				case ScreenOrientation.Portrait:
					return 1;
				case ScreenOrientation.PortraitUpsideDown:
					return 3;
				default:
				    return 0;
			}
		}
	}
}
