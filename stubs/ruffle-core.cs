// Stand-in for the player ruffle-core.exe, a Flash renderer that can't be had here: it prints each
// argument on a line of its own and exits 1 when a .swf argument names no existing file.
using System;
using System.IO;
internal class RuffleCore
{
    private static int Main(string[] args)
    {
        foreach (var arg in args)
        {
            Console.WriteLine(arg);
        }
        foreach (var arg in args)
        {
            if (arg.EndsWith(".swf") && !File.Exists(arg))
            {
                Console.Error.WriteLine("cannot open " + arg);
                return 1;
            }
        }
        return 0;
    }
}
