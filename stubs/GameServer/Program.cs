// Stand-in of the game's server: the command-line start.
// Usage: GameServer <port> [gifts-and-coupons.json] [store.json]
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port) || port < 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: GameServer <port> [gifts-and-coupons.json] [store.json]");
                return 2;
            }
            using Server server = new Server(args.Length > 1 ? args[1] : null, args.Length > 2 ? args[2] : null);
            server.Start(port);
            Console.WriteLine("game server stand-in listening on http://127.0.0.1:" + server.Port + "/");
            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.Wait();
            return 0;
        }
    }
}
