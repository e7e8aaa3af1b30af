/*
 * Loads each DLL in a folder and instantiates a named type from it, returning the resulting
 * TPlugin instances as an array; relative folders resolve against the application startup path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;

namespace ZalraRia.Reflection
{
	// 외부 기능을 로딩하는 역할을 처리한다.
	public class Plugin<TPlugin>
	{
		public static TPlugin[] GetPlugins ( string sClassTypeName )
		{
			return load_plugins( Application.StartupPath, sClassTypeName );
		}

		public static TPlugin[] GetPlugins ( string sDirectory, string sClassTypeName )
		{
			// A relative name such as "plugins" becomes a subfolder of the startup directory.
			if ( !Path.IsPathRooted( sDirectory ) ) {
				sDirectory = Path.Combine( Application.StartupPath, sDirectory );
			}

			return load_plugins( sDirectory, sClassTypeName );
		}

		static TPlugin[] load_plugins ( string sDirectory, string sClassTypeName )
		{
			ArrayList arPlugins = new ArrayList();

			// Only the folder itself is searched, not its subfolders.
			string[] sFiles = Directory.GetFiles( sDirectory, "*.dll" );
			Assembly assembly;
			TPlugin plugin;
			foreach ( string sFile in sFiles ) {
				assembly = Assembly.LoadFile( sFile );
				// Assemblies lacking the named type give null and are skipped.
				plugin = (TPlugin) assembly.CreateInstance( sClassTypeName );
				if ( plugin != null ) {
					arPlugins.Add( plugin );
				}
			}

			TPlugin[] arrPlugins = new TPlugin[ arPlugins.Count ];
			arPlugins.CopyTo( arrPlugins );
			return arrPlugins;
		}
	}
}
