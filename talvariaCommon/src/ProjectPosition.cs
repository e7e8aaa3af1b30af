/*
 * Gives one shared INI reader for config/position.ini, located under the executable's directory.
 */
using ZalraRia.IO;
using ZalraRia.Utility;
using System.IO;

public class ProjectPosition : IniAccess
{
    private static ProjectPosition _instance = new ProjectPosition();

    public static ProjectPosition Instance
    {
        get { return ProjectPosition._instance; }
    }

    private ProjectPosition()
        : base(Path.Combine(UTIL.ExeDirPath(), "config/position.ini"))
    {
    }
}
