// The stand-in for the game's server: the console program. It reads the game's own settings
// (StreamingAssets/Settings.json through UtilityConfig), starts the game server on
// 127.0.0.1:SERVER_PORT and the account web platform on 127.0.0.1 at the port of
// PLAYER_PLATFORM_URL, and prints one line per request it answers.
// Usage: dotnet run --project stubs/GameServer [-- --port N --web-port M]
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = UtilityConfig.SERVER_PORT;
            int webPort = new Uri(UtilityConfig.PLAYER_PLATFORM_URL).Port;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length)
                    port = int.Parse(args[++i]);
                else if (args[i] == "--web-port" && i + 1 < args.Length)
                    webPort = int.Parse(args[++i]);
                else
                {
                    Console.Error.WriteLine("Usage: GameServer [--port N] [--web-port M]");
                    return 2;
                }
            }

            Server server = new Server();
            server.Start(port, webPort);

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
