using System;
using System.Linq;

namespace OBDANEX.Tests
{
    // Form1_Load reads the start mode from the first command-line argument, so the tests run in this process with the
    // mode first (0 = file, 1 = cloud): only the tests of that mode run, the other arguments go to the xunit runner.
    public static class Program
    {
        public static int Main(string[] args)
        {
            var runnerArgs = args.Skip(1).Concat(new[] { "-trait", "Mode=" + args[0], "-parallelMode", "none" }).ToArray();
            int result = Xunit.Runner.InProc.SystemConsole.ConsoleRunner.Run(runnerArgs).GetAwaiter().GetResult();
            Console.Out.Flush();
            Environment.Exit(result); // Mono aborts when the runner's threads are left to end by themselves
            return result;
        }
    }
}
