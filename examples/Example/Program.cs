/*
 * Checks for eight arguments, then prints a login post string, the message ID for a hex error
 * code, a file's CRC with its error code, and the top of the App.Vm stack after a four-instruction
 * run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using App.Vm;
using NaviStudioCommon;
using NaviStudioCommon.CommonClass;

namespace Example
{
    /// <summary>
    /// What a calling program does with NaviStudioCommon: a login request, the message ID of an
    /// error code, the CRC of a file and a small App.Vm run. Run it where PostParm/ is.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // Any other count prints the usage text and exits with 1.
            if (args.Length != 8)
            {
                Console.Error.WriteLine("usage: Example.exe <nickname> <password> <CCID hex> <device number> <error code hex> <file> <number> <number>");
                return 1;
            }

            NaviStudioConnectionInfo info = NaviStudioConnectionInfo.Instance();
            // The CCID is parsed as hex, so "1A2B" gives 6699; bad input throws before anything is
            // printed.
            info.SetLogInParameter(args[0], args[1], uint.Parse(args[2], NumberStyles.HexNumber), args[3]);
            Console.WriteLine(info.CreatePostData(SITE_LIST.logincheck));

            Console.WriteLine("message ID: " + NaviStudioErrorMessage.GetErrorMessageID(uint.Parse(args[4], NumberStyles.HexNumber)));

            Crc crc = new Crc();
            crc.CalcAll(args[5]);
            // X4 pads to at least four uppercase hex digits, so 255 prints as 00FF.
            Console.WriteLine("CRC: {0:X4} (error code {1})", crc.GetCrcValue(), crc.GetErrorCode());

            VmContext context = new VmContext(new List<Instruction>
            {
                new Instruction(new NewObject(), 0, 0),
                new Instruction(new NewObject(), 1, 0),
                new Instruction(new SubtractOperation(), null, 0),
                new Instruction(new Suspend(), null, 0)
            });
            // Arguments are filled before Run, because the instructions only execute then.
            context.Arguments.Add(int.Parse(args[6]));
            context.Arguments.Add(int.Parse(args[7]));
            context.Run();
            // Pop throws InvalidOperationException if the run left the stack empty.
            Console.WriteLine("{0} - {1} = {2}", args[6], args[7], context.Stack.Pop().GetValue());
            return 0;
        }
    }
}
