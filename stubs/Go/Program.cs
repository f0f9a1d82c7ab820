// Stand-in for the updated program Go.exe (not the program itself): when started it appends its
// file version to Go.log beside it, so that a start by the updater can be seen.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

static class Program
{
    static void Main()
    {
        string exe = Assembly.GetExecutingAssembly().Location;
        File.AppendAllText(Path.Combine(Path.GetDirectoryName(exe), "Go.log"), "Go " + FileVersionInfo.GetVersionInfo(exe).FileVersion + " started" + Environment.NewLine);
    }
}
