// The start: does the exam system's part and no more. Reads an answer-key file as it is, hands it
// to the engine with the candidate's folder and the total score, and prints what the engine gives.
using System;
using System.IO;
using System.Text;
using MileBex;

namespace Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("用法: example <TestPath> <答案文件> <总分>");
                return 2;
            }
            AccessPing ping = new AccessPing();
            ping.TestPath = args[0];
            ping.AnsCont = File.ReadAllText(args[1], Encoding.UTF8);
            ping.GetTotalScore = float.Parse(args[2]);
            float score = ping.ping();
            Console.WriteLine("得分: " + score);
            Console.WriteLine("错误信息:");
            Console.Write(ping.ShowErr);
            return 0;
        }
    }
}
