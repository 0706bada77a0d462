// Stand-in of the game's web API (not rebuilt): run as a program, it serves on 127.0.0.1 at the
// port given (0 picks a free one), keeping its players in the data file given and writing its
// certificate to the file given, until stopped.
using System;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        var api = new WebApiServer(args[1]);
        api.Start(int.Parse(args[0]), args[2]);
        Console.WriteLine(api.Url);
        Thread.Sleep(Timeout.Infinite);
    }
}
