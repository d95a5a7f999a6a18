/*
 * Runs the built Magical_Replacer.exe under mono from start to finish. Each test writes an input
 * file, feeds the program's prompts through standard input, and closes its message boxes with
 * xdotool. It then compares the lines the program wrote beside that file with the expected lines.
 * Because Run counts the distinct boxes it saw, a test also checks how many messages appeared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Magical_Replacer.Tests
{
	public class Module1Tests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test gets its own new temporary
		/// folder and no two tests share input or output files.
		/// </summary>
		readonly string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "in.txt");

		// Starts the program as its users do, answers it, and presses Return on each box it shows; gives the number of boxes.
		static int Run(params string[] answers)
		{
			var program = Process.Start(new ProcessStartInfo("mono", "Magical_Replacer.exe") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
			program.StandardInput.Write(string.Join("\n", answers) + "\n");
			// Reads standard output in the background without awaiting it, so the program cannot
			// stall on a full pipe while this loop polls for boxes.
			program.StandardOutput.ReadToEndAsync();
			var boxes = new HashSet<string>();
			var watch = Stopwatch.StartNew();
			while (!program.WaitForExit(200))
			{
				if (watch.Elapsed.TotalSeconds > 30)
				{
					program.Kill();
					Assert.Fail("The program did not end within 30 s.");
				}
				var search = Process.Start(new ProcessStartInfo("xdotool", "search --onlyvisible --name ^Magical_Replacer$") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
				foreach (string id in search.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
				{
					boxes.Add(id);
					Process.Start(new ProcessStartInfo("xdotool", "key --window " + id + " Return") { UseShellExecute = false, RedirectStandardError = true }).WaitForExit();
				}
			}
			return boxes.Count;
		}

		string[] Output()
		{
			// The program writes its result next to the input, under the same name with _mltool
			// added.
			return File.ReadAllLines(path.Replace("in.txt", "in_mltool.txt"));
		}

		[Fact]
		public void NumNumbersTheFirstMarkerOfEachLine()
		{
			File.WriteAllLines(path, new[] { "a # b", "# x # y", "none", "#" });
			Assert.Equal(0, Run("num", path, "#", "7"));
			Assert.Equal(new[] { "a 7 b", "8 x # y", "none", "9" }, Output());
		}

		[Fact]
		public void StrCyclesThroughTheListAcrossLines()
		{
			File.WriteAllLines(path, new[] { "@ and @", "none", "@ @ @" });
			Assert.Equal(1, Run("str", path, "@", "red.green.blue"));
			Assert.Equal(new[] { "red and green", "none", "blue red green" }, Output());
		}

		[Fact]
		public void WrongChoiceMissingFileAndWrongNumberShowAnErrorAndAskAgain()
		{
			File.WriteAllLines(path, new[] { "#", "#" });
			Assert.Equal(3, Run("numbers", "n", path + ".missing", path, "#", "one", "1"));
			Assert.Equal(new[] { "1", "2" }, Output());
		}
	}
}
