/*
 * End-to-end xUnit tests that start the built game as a separate dotnet process, drive its window
 * with xdotool mouse commands, and read single pixels back with ImageMagick import. xUnit creates
 * a new GameTests for each test, so every test gets a fresh game from the constructor, which
 * Dispose kills. Assertions compare sampled hex colours against the canvas and dot colours.
 */
using System;
using System.Diagnostics;
using Xunit;

namespace SmallXNADrawingGame.Tests
{
    public class GameTests : IDisposable
    {
        const string White = "FFFFFF";
        const string Blue = "6495ED";

        Process game;
        string window;

        public GameTests()
        {
            game = Process.Start(new ProcessStartInfo("dotnet", "SmallXNADrawingGame.dll") { WorkingDirectory = AppContext.BaseDirectory });
            // search --sync blocks until a visible window with exactly this name exists, so later
            // commands have its id; Trim drops the trailing newline.
            window = Run("xdotool", "search --sync --onlyvisible --name ^SmallXNADrawingGame$").Trim();
            Run("xdotool", $"mousemove --window {window} 400 300 sleep 1");
        }

        public void Dispose()
        {
            game.Kill();
            game.WaitForExit();
        }

        static string Run(string file, string arguments)
        {
            var process = Process.Start(new ProcessStartInfo(file, arguments) { RedirectStandardOutput = true });
            // Reading all output before WaitForExit keeps a full pipe from stalling the child.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        /// <summary>
        /// whilePressed runs between mousedown and mouseup, letting a test hold longer or drag; the
        /// trailing sleep gives the game time to redraw.
        /// </summary>
        void Click(int button, int x, int y, string whilePressed = "sleep 0.2")
        {
            Run("xdotool", $"mousemove --window {window} {x} {y} mousedown {button} {whilePressed} mouseup {button} sleep 0.3");
        }

        string Pixel(int x, int y)
        {
            // Crops a 1x1 region at (x, y) and prints its 8-bit colour as hex, such as 6495ED.
            return Run("import", $"-window {window} -depth 8 -crop 1x1+{x}+{y} -format %[hex:u] info:");
        }

        [Fact]
        public void StartsWithBlueCanvasThatRightClickLeavesRunning()
        {
            Assert.Contains("800x600", Run("xdotool", $"getwindowgeometry {window}"));
            Assert.Equal(Blue, Pixel(400, 300));
            Click(3, 400, 300);
            Assert.False(game.HasExited);
            Assert.Equal(Blue, Pixel(400, 300));
        }

        [Fact]
        public void LeftClickPutsOneDotCentredWherePressed()
        {
            // Drags to (300, 300) while held; the checks expect only a dot about five pixels wide
            // at the press point (98 to 102 white, 103 blue).
            Click(1, 100, 100, "sleep 0.2 mousemove_relative 200 200 sleep 0.2");
            Assert.Equal(White, Pixel(100, 100));
            Assert.Equal(White, Pixel(98, 98));
            Assert.Equal(White, Pixel(102, 102));
            Assert.Equal(Blue, Pixel(103, 100));
            Assert.Equal(Blue, Pixel(300, 300));
            Click(1, 200, 200);
            Assert.Equal(White, Pixel(200, 200));
            Assert.Equal(White, Pixel(100, 100));
        }

        [Fact]
        public void HeldRightClickTakesOffOnlyTheLastDot()
        {
            Click(1, 100, 100);
            Click(1, 200, 200);
            // A one-second right-button hold should remove the dot at (200, 200) and keep the
            // earlier one.
            Click(3, 200, 200, "sleep 1");
            Assert.Equal(Blue, Pixel(200, 200));
            Assert.Equal(White, Pixel(100, 100));
        }
    }
}
