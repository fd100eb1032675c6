using System;
using System.Globalization;
using System.Net.Sockets;
using System.IO.Ports;
using System.Threading;

namespace QUAMENIX.Rotator
{
    public class RotatorControl
    {
        SerialPort _serialPort;
        #region "Ctor"
        /// <summary>
        /// Takes in the COM port that the rotor control board is connected to.
        /// </summary>
        /// <param name="portName">The name of the com port.</param>
        public RotatorControl(string portName)
        {
            _serialPort = new SerialPort(portName);
            _serialPort.Open();
            // Stops any motion already in progress, then waits and discards the board's reply.
            _serialPort.Write("!HALT:");
            Thread.Sleep(500);
            _serialPort.ReadExisting();

        }
        #endregion
        /// <summary>
        /// Function that will instruct the rotor control board to move the rotors to the desired position.
        /// </summary>
        /// <param name="horizontal">The degrees to move horizontally.</param>
        /// <param name="vertical">The degrees to move vertically.</param>
        /// <param name="absolute">Whether or not the rotors should move to the exact position specified
        /// or incrementally move.</param>
        public void MoveDegrees(float horizontal, float vertical, Boolean absolute)
        {
            if (!_serialPort.IsOpen) _serialPort.Open();
            // Drops leftover input so a stale "@" cannot end the wait early.
            _serialPort.ReadExisting();
            string toWrite;
            if (absolute) _serialPort.Write("MA 11:");
            else _serialPort.Write("MA 00:");
            // Numbers use the invariant culture's format. For example, 12.5 and -3 give "D12.5,-3:".
            toWrite = "D" + horizontal.ToString(CultureInfo.InvariantCulture) + "," + vertical.ToString(CultureInfo.InvariantCulture) + ":";
            _serialPort.Write(toWrite);
            _serialPort.Write("GOSUB MOVE:");
            // Waits until the board sends "@" to mark the move as finished. There is no timeout,
            // so a board that never answers blocks the caller forever.
            while (!_serialPort.ReadExisting().Contains("@"))
            {
                Thread.Sleep(100);
            }
            // Gives bytes following the "@" time to arrive so the next read discards them.
            Thread.Sleep(200);
            _serialPort.ReadExisting();
            _serialPort.Close();
        }

        public void HomeAxes()
        {
            if (!_serialPort.IsOpen) _serialPort.Open();
            _serialPort.ReadExisting();
            _serialPort.Write("GOSUB GOHOME:");
            while (!_serialPort.ReadExisting().Contains("@"))
            {
                Thread.Sleep(100);
            }
            Thread.Sleep(200);
            _serialPort.ReadExisting();
            _serialPort.Close();
        }
    }
}
