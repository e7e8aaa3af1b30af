/*
 * Reads user-facing text from a language INI file, whose file name comes from ProjectIni's
 * LANGUAGE section and is joined to the executable's directory. Messages and operation labels come
 * from separate sections. Escaped newlines are turned into real line breaks.
 */
using System;
using System.IO;
using System.Text;
using ZalraRia.IO;
using ZalraRia.Utility;

public class ProjectLanguage : IniAccess
{
    private static ProjectLanguage _instance = new ProjectLanguage();

    public static ProjectLanguage Instance
    {
        get { return ProjectLanguage._instance; }
    }

    private ProjectLanguage()
        : base(Path.Combine(UTIL.ExeDirPath(), ProjectIni.Instance.GetString("LANGUAGE", "File")))
    {
    }

    public string GetMessage(string key)
    {
        return GetString("Message", key);
    }

    public string GetOperation(string key)
    {
        return GetString("Operation", key);
    }

    public string GetString(string sSection, string sKey)
    {
        string s = base.GetString(sSection, sKey);
        // The two-character text \n in the file becomes CRLF; GetMessage and GetOperation call
        // this version, so they get the conversion too.
        return s.Replace("\\n", "\r\n");
    }
}
