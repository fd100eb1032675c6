/*
 * Each test drives RotatorControl against a fresh Board and compares the exact list of commands
 * the board received, which starts with "!HALT" before any command from the calls made.
 */
using System.Globalization;
using Xunit;

namespace QUAMENIX.Rotator
{
    public class RotatorControlTests
    {
        [Fact]
        public void MoveToWritesAbsoluteMoveInInvariantFormat()
        {
            // German culture formats 12.5 as "12,5", so the expected "D12.5,-3" passes only if the
            // angles are written culture-independently.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            var board = new Board();
            new RotatorControl(board.PortName).MoveDegrees(12.5f, -3, true);
            Assert.Equal(new[] { "!HALT", "MA 11", "D12.5,-3", "GOSUB MOVE" }, board.Commands);
        }

        [Fact]
        public void MoveByWritesRelativeMove()
        {
            var board = new Board();
            new RotatorControl(board.PortName).MoveDegrees(1, -2, false);
            // A relative move gives "MA 00" where the absolute move gave "MA 11".
            Assert.Equal(new[] { "!HALT", "MA 00", "D1,-2", "GOSUB MOVE" }, board.Commands);
        }

        [Fact]
        public void HomeAxesWritesGoHome()
        {
            var board = new Board();
            var rotator = new RotatorControl(board.PortName);
            rotator.HomeAxes();
            rotator.MoveDegrees(1, -2, false);
            rotator.HomeAxes();
            Assert.Equal(new[] { "!HALT", "GOSUB GOHOME", "MA 00", "D1,-2", "GOSUB MOVE", "GOSUB GOHOME" }, board.Commands);
        }
    }
}
