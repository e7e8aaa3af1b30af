/*
 * Loads display plugins from a directory and returns the first one whose name matches.
 */
using ZalraRia.Reflection;

namespace ZalraRia.Hardware.Display
{
	public class PlasmaDisplay
	{
		public static IPlasmaDisplay GetPlasmaDisplay(string sDirectory, string sPlasmaName)
		{
			IPlasmaDisplay[] plasmaDisplayList = Plugin<IPlasmaDisplay>.GetPlugins(sDirectory, "ZalraRia.Hardware.Display.PlasmaDisplayInfo");
			foreach (IPlasmaDisplay testPlasmaDisplay in plasmaDisplayList)
			{
				// The string comparison is ordinal and case-sensitive; if nothing matches, null is
				// returned.
				if (sPlasmaName == testPlasmaDisplay.Name)
				{
					return testPlasmaDisplay;
				}
			}
			return null;
		}
	}
}
