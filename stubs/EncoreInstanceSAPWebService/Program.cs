// A stand-in for the Encore Instance SAP Web Service, which can't be had here.
// Usage: EncoreInstanceSAPWebService <url ending in '/'> --user name:password [--user name:password ...]
using System;
using System.Collections.Generic;
using System.Threading;

namespace EncoreInstanceSAPWebService
{
    /// <summary>
    /// Starts the stand-in service from the command line and runs it until stopped.
    /// </summary>
    public static class Program
    {
        public static void Main(String[] args)
        {
            Dictionary<String, String> users = new Dictionary<String, String>();
            for (Int32 i = 1; i + 1 < args.Length; i++)
            {
                if (args[i] == "--user")
                {
                    String[] user = args[++i].Split(':', 2);
                    users[user[0]] = user[1];
                }
            }
            using (StandInService service = new StandInService(args[0], users))
            {
                service.Start();
                Console.WriteLine("Serving V1 and V2 under " + args[0] + "; Ctrl+C stops.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
