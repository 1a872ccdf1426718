// Stand-in for the player engine sbagene.exe, an outside program that the catalog starts. It plays
// no sound: given -SE "<file>" it says on its standard output which file it plays and ends with 0.
using System;

class Program
{
    static int Main(string[] args)
    {
        string file = args.Length > 0 ? args[args.Length - 1] : "";
        if (file.StartsWith("-") || file.Length == 0)
        {
            Console.Error.WriteLine("usage: sbagene -SE <file>");
            return 1;
        }
        Console.WriteLine("Playing " + file);
        return 0;
    }
}
