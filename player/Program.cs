// The sample app's start: the host's part of Unity. Loads the build list, then takes one command
// a line: a button's method name, Escape, or "java <callback> [argument]".
using System;
using UnityEngine;

Player.Load(typeof(CyderioMainSample), typeof(CyderioOfferwallSample), typeof(Cyderio.Sample.CyderioAdSample),
    typeof(CyderioAdPopupSample), typeof(CyderioAdBannerSample), typeof(CyderioAdNativeSample));

string line;
while (!Player.quit && (line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line.Length == 0) continue;
    try
    {
        bool known = true;
        if (line == "Escape")
        {
            Player.Frame(KeyCode.Escape);
        }
        else if (line.StartsWith("java "))
        {
            string[] words = line.Substring(5).Trim().Split(' ', 2);
            known = Player.Raise(words[0], words.Length > 1 ? new object[] { words[1] } : new object[0]);
        }
        else
        {
            known = Player.Press(line);
        }
        if (!known) Console.WriteLine("not on this screen or its listeners: " + line);
    }
    catch (Exception e)
    {
        Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
    }
}
