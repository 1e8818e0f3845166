/*
 * Computes a font scale from the screen's shorter side: height/480 in landscape and width/800 in
 * portrait. A 1920x1080 screen, for example, gives 2.25. initFontSize recomputes the value.
 */
using UnityEngine;

public static class FontManager {

	public static float FontModifier = calculateModifier();

	#region INIT :
	public static void initFontSize() {
		FontModifier = calculateModifier();
	}
	#endregion
	
	#region CALCULATE FONT MODIFIER :
	private static float calculateModifier() {
		float result = 0f;
		if(Screen.width >= Screen.height) {
			result = (Screen.height) / 480f;
		}
		else {
			result = (Screen.width) / 800f;
		}
		return result;
	}
	#endregion
}
