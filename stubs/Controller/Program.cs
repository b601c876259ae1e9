// Stand-in for the CNC controller that the Ui connects to (not part of this project): starts the
// controller on a port and keeps it running until the process is ended (Ctrl+C).
// Start: mono Controller.exe [-port 5001] [-values <file of initial values>]
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Controller
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var port = 5001;
            var valuesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ControlValues.txt");

            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "-port":
                        port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
                        break;
                    case "-values":
                        valuesPath = args[i + 1];
                        break;
                    default:
                        Console.Error.WriteLine("Usage: Controller.exe [-port <port>] [-values <file>]");
                        return 1;
                }
            }

            var controller = new ControllerServer(valuesPath, port);
            controller.Start();
            Console.WriteLine("Controller stand-in listening on port {0} (values: {1}).", controller.Port, valuesPath);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
