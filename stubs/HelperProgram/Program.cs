// Stand-in for the larger program's helper programs, ReminderSystem.exe and DropAgentExe.exe,
// which are not part of this code: it prints the argument it got.
using System;

namespace HelperProgram
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            Console.WriteLine(AppDomain.CurrentDomain.FriendlyName + " started with: " + string.Join(" ", args));
        }
    }
}
