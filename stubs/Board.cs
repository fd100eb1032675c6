// Stand-in for the rotor control board: a pseudo-terminal that prints each command it takes
// and answers "@" after each GOSUB command.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace QUAMENIX.Rotator
{
    public class Board
    {
        [DllImport("libc")]
        static extern int openpty(out int master, out int slave, byte[] name, IntPtr termios, IntPtr size);

        FileStream _stream;

        /// <summary>
        /// The path of the port, and the commands taken in order.
        /// </summary>
        public readonly string PortName;
        public readonly List<string> Commands = new List<string>();

        public Board()
        {
            var name = new byte[256];
            // The terminal's own end stays open, so reading goes on while no caller holds the port.
            openpty(out int master, out int slave, name, IntPtr.Zero, IntPtr.Zero);
            PortName = System.Text.Encoding.ASCII.GetString(name).TrimEnd('\0');
            _stream = new FileStream(new SafeFileHandle(master, true), FileAccess.ReadWrite, 0);
            new Thread(Read) { IsBackground = true }.Start();
        }

        void Read()
        {
            string command = "";
            int b;
            while ((b = _stream.ReadByte()) >= 0)
            {
                if (b != ':')
                {
                    command += (char)b;
                    continue;
                }
                Console.WriteLine(command);
                Commands.Add(command);
                if (command.StartsWith("GOSUB ")) _stream.WriteByte((byte)'@');
                command = "";
            }
        }

        static void Main()
        {
            Console.WriteLine(new Board().PortName);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
