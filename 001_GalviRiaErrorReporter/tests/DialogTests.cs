/*
 * Runs the reporter end to end and checks only its exit code and standard output. Each test builds
 * a Base64 argument with Arg and passes it to Run. Run starts the command with HOME and the
 * working folder set to this instance's temporary folder, then presses keys in windows it finds by
 * title through Xdotool. `_monoOptions` carries over to every later Run in the same test, and
 * Dispose deletes the folder afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

// Every dialog of one kind has the same title, so the dialogs must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalviRia.ErrorReporter.Tests {
    /// <summary>
    /// Starts the built exe through the start command (stubs/run) on the display in DISPLAY, with
    /// HOME and the working folder in a temporary folder, and drives it with xdotool.
    /// </summary>
    public sealed class DialogTests : IDisposable {
        /// <summary>
        /// AppContext.BaseDirectory is the test build's output folder, so the path climbs four
        /// levels to reach stubs/run; changing the output depth breaks it.
        /// </summary>
        private static readonly string RunCommand = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/run"));
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own empty HOME and working
        /// folder, and files written by one run cannot leak into another test.
        /// </summary>
        private readonly string _home = Directory.CreateTempSubdirectory().FullName;
        // Options for mono in the run; a --trace of Control.set_Text prints the label's text.
        private string _monoOptions = "";

        public void Dispose() {
            Directory.Delete(_home, true);
        }

        /// <summary>
        /// Joins five fields with "\r\r\r" in a fixed order (a fixed message, tips, serious,
        /// report, a version), then Base64-encodes the UTF-8 bytes; e.g. Arg("tip") encodes
        /// "Boom\r\r\rtip\r\r\r\r\r\r\r\r\r0.1.2".
        /// </summary>
        private static string Arg(string tips, string serious = "", string report = "") {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join("\r\r\r", "Boom", tips, serious, report, "0.1.2")));
        }

        private static string Xdotool(params string[] args) {
            // timeout caps each xdotool call at 20 seconds, so a search --sync that never finds
            // its window ends with empty output instead of hanging the test.
            var start = new ProcessStartInfo("timeout", new[] { "20", "xdotool" }.Concat(args)) { RedirectStandardOutput = true, RedirectStandardError = true };
            using var process = Process.Start(start)!;
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        /// <summary>
        /// Runs the start command with args, presses each key in the window with its title, in turn,
        /// and returns the exit code and what was printed (the explorer stand-in's report).
        /// </summary>
        private (int Code, string Output) Run(string[] args, params (string Title, string Key)[] presses) {
            var start = new ProcessStartInfo(RunCommand, args) { RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = _home };
            start.Environment["HOME"] = _home;
            start.Environment["MONO_ENV_OPTIONS"] = _monoOptions;
            using var process = Process.Start(start)!;
            // Both streams are drained asynchronously before any key is pressed, so the child
            // cannot block on a full pipe while the test waits for its windows.
            var output = process.StandardOutput.ReadToEndAsync();
            process.StandardError.ReadToEndAsync();
            foreach (var (title, key) in presses) {
                // The title goes between ^ and $ so only an exact match counts; the first output
                // line is the first matching window, and it is empty when the search timed out.
                var window = Xdotool("search", "--sync", "--name", "^" + title + "$").Split('\n')[0];
                Assert.False(window == "", "no window titled " + title);
                Xdotool("key", "--window", window, key);
            }
            // After 30 seconds the whole process tree is killed before the assertion fails, so no
            // reporter outlives the test.
            var exited = process.WaitForExit(30000);
            if (!exited) process.Kill(true);
            Assert.True(exited, "the reporter did not exit");
            return (process.ExitCode, output.Result.Trim());
        }

        [Fact]
        public void ShowsTheErrorWithTipsAndOnlyOk() {
            // A serious field of "1" gives the "Failed to launch the race" title and "0" gives
            // "Unexpected error"; either accepts Return or Escape and exits 0.
            Assert.Equal((0, ""), Run(new[] { Arg("First tip\nSecond tip", "1") }, ("Failed to launch the race", "Return")));
            Assert.Equal((0, ""), Run(new[] { Arg("First tip", "0") }, ("Unexpected error", "Escape")));
            _monoOptions = "--trace=M:System.Windows.Forms.Control:set_Text";
            // The traced set_Text calls include the label text: every tip becomes a bullet,
            // repeats are kept, a semicolon ends each tip but the last, which ends with a full
            // stop, and the offer with an empty action follows as text.
            var trace = Run(new[] { Arg("First tip\nSecond tip\nFirst tip\n\nOFFER:Text|") }, ("Unexpected error", "Return")).Output;
            Assert.Contains("\n• First tip;\n• Second tip;\n• First tip.\n\nText]", trace);
        }

        [Fact]
        public void ShowsAnOfferWithoutActionAsTextWithOnlyOk() {
            Assert.Equal((0, ""), Run(new[] { Arg("OFFER:Reinstall it") }, ("Unexpected error", "Return")));
            Assert.Equal((0, ""), Run(new[] { Arg("First tip\nOFFER:Text|") }, ("Unexpected error", "Return")));
        }

        [Fact]
        public void OpensTheSavedReportOnYesAndNothingOnNo() {
            var logs = Directory.CreateDirectory(Path.Combine(_home, "logs")).FullName;
            var arg = Arg("First tip", "0", Path.Combine(logs, "crash report.zip"));
            // Return opens the report's folder with the file selected; Escape runs nothing, so the
            // output stays empty.
            Assert.Equal((0, $"explorer in {logs}: /select,crash report.zip"), Run(new[] { arg }, ("Unexpected error", "Return")));
            Assert.Equal((0, ""), Run(new[] { arg }, ("Unexpected error", "Escape")));
        }

        [Fact]
        public void ViewFileSelectsTheFileInItsFolder() {
            var arg = Arg("OFFER:See it?|VIEWFILE:" + Path.Combine(_home, "a.log"));
            Assert.Equal((0, $"explorer in {_home}: /select,a.log"), Run(new[] { arg }, ("Unexpected error", "Return")));
        }

        [Fact]
        public void RecycleSaysTheSolutionIsNotAvailable() {
            var arg = Arg("OFFER:Free space?|RECYCLE:x");
            // The presses run in order, so the second window is searched for only after the first
            // one has been answered.
            Assert.Equal((0, ""), Run(new[] { arg }, ("Unexpected error", "Return"), ("Solution is not available", "Return")));
        }

        [Fact]
        public void FuncDisablesTheSteamInterfaceKeepingTheRestOfGeneralIni() {
            var ini = Path.Combine(Directory.CreateDirectory(Path.Combine(_home, "Assetto Corsa", "cfg", "extension")).FullName, "general.ini");
            File.WriteAllText(ini, "[OTHER]\nKEEP=yes\n[DEV]\nDISABLE_STEAM_INTERFACE=0\nFOO=bar\n");
            Assert.Equal((0, ""), Run(new[] { Arg("OFFER:Try it?|FUNC:anything") }, ("Unexpected error", "Return")));
            // Only the value under [DEV] changes; the other section, the other key and the \n line
            // endings must come back byte for byte.
            Assert.Equal("[OTHER]\nKEEP=yes\n[DEV]\nDISABLE_STEAM_INTERFACE=1\nFOO=bar\n", File.ReadAllText(ini));
        }

        [Fact]
        public void SteamValidateLinkRunsExplorer() {
            var arg = Arg("OFFER:Read more?|steam://validate/123");
            // The test expects a fixed id in the opened link whatever id the offer gives.
            Assert.Equal((0, $"explorer in {_home}: steam://validate/244210"), Run(new[] { arg }, ("Unexpected error", "Return")));
        }

        [Fact]
        public void BadInvocationsExitWithTheirCodes() {
            Assert.Equal(2, Run(new string[0]).Code);
            Assert.Equal(2, Run(new[] { Arg("tip"), "more" }).Code);
            // Four fields with no key presses must still exit 0, so this input opens no window
            // that waits for a key.
            Assert.Equal((0, ""), Run(new[] { Convert.ToBase64String(Encoding.UTF8.GetBytes("a\r\r\rb\r\r\r1\r\r\rc")) }));
            Assert.Equal(1, Run(new[] { "not Base64!" }, ("What a mess", "Return")).Code);
        }
    }
}
