// Stand-in for EasyTouch Controls (the on-screen touch-pad): the axis settings.
using System.Collections.Generic;

public class ETCInput
{
	// Sensitivity set per axis name ("Horizontal", "Vertical").
	public static Dictionary<string, float> axisSensitivity = new Dictionary<string, float>();

	public static void SetAxisSensitivity(string axisName, float sensitivity)
	{
		axisSensitivity[axisName] = sensitivity;
	}
}
