// Stand-in for the game's servers: starts the TCP game server or the WebSocket echo server on
// 127.0.0.1 and runs until Enter, Ctrl+C or the process is killed.
// Usage: dotnet run --project stubs/Servers -- tcp PORT | ws PORT   (PORT 0 picks a free port)
using System;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        public static int Main(string[] a_args)
        {
            int nPort;
            if (a_args.Length != 2 || (a_args[0] != "tcp" && a_args[0] != "ws") || !int.TryParse(a_args[1], out nPort))
            {
                Console.Error.WriteLine("usage: Servers tcp PORT | ws PORT");
                return 2;
            }
            Action stop;
            int nBoundPort;
            if (a_args[0] == "tcp")
            {
                TcpGameServer server = new TcpGameServer(nPort);
                server.Start();
                stop = server.Stop;
                nBoundPort = server.port;
            }
            else
            {
                WebSocketEchoServer server = new WebSocketEchoServer(nPort);
                server.Start();
                stop = server.Stop;
                nBoundPort = server.port;
            }
            Console.WriteLine("{0} server listening on 127.0.0.1:{1}", a_args[0], nBoundPort);

            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            // Without a console input (EOF at once) it keeps running until Ctrl+C or killed.
            Thread input = new Thread(() => { if (Console.In.ReadLine() != null) quit.Set(); });
            input.IsBackground = true;
            input.Start();
            quit.WaitOne();
            stop();
            return 0;
        }
    }
}
