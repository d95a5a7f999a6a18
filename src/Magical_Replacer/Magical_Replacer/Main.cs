/*
 * Copies a text file line by line into a new file whose name has "_mltool" inserted before the
 * extension, replacing a user-given string along the way. In "num" mode the first match on each
 * line becomes a running counter. In "str" mode every match takes the next item from a
 * dot-separated list. Main first loops until a valid mode is entered, then until the input file
 * opens, and only then creates the output and streams through the input.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using System.Linq;
using Microsoft.VisualBasic;
using System.IO;

namespace Magical_Replacer
{
	static class Module1
	{
		[STAThread]
		public static void Main()
		{
			string path = default;
			string choice = default;
			bool br = false;
			while (br == false)
			{
				Console.Clear();
				Console.WriteLine("================================================================================");
				Console.WriteLine("                                 The Multi-Tool                                 ");
				Console.WriteLine("================================================================================");
				Console.WriteLine(" ");
				Console.WriteLine("What function do you want (num/str)?");
				choice = Console.ReadLine();
				// The true argument makes the match case-insensitive, so "NUM" or "S" also work;
				// choice is then set to the exact lowercase form so the later ordinal check
				// against "num" succeeds.
				if (Operators.CompareString(choice, "num", true) == 0 | Operators.CompareString(choice, "n", true) == 0)
				{
					choice = "num";
					break;
				}
				else if (Operators.CompareString(choice, "str", true) == 0 | Operators.CompareString(choice, "s", true) == 0)
				{
					choice = "str";
					break;
				}
				Interaction.MsgBox("That was not a valid input.", MsgBoxStyle.Critical);
			}

			StreamReader sr = default;
			var isOpen = false;
			while (isOpen == false)
			{
				try
				{
					Console.WriteLine("Where and what is the file?");
					path = Console.ReadLine();
					sr = new StreamReader(path);
					isOpen = true;

				}
				catch (Exception)
				{
					Interaction.MsgBox("The original file cannot be found, or it is not a .txt file. Make sure the file extension is at the end of the path.", MsgBoxStyle.Critical);
					Console.Clear();
				}
			}

			string filepath;
			// The suffix goes just before the extension, so "C:\d\a.txt" becomes
			// "C:\d\a_mltool.txt"; a path with no extension gets the suffix at its end.
			filepath = path.Insert(checked(Strings.Len(path) - Strings.Len(Path.GetExtension(path))), "_mltool");
			// File.Create empties any existing output file, and closing it frees the handle before
			// the StreamWriter reopens the same path.
			FileStream fs = File.Create(filepath);
			fs.Close();
			StreamWriter sw = new StreamWriter(filepath);
			Console.WriteLine("\r\nWhat string am I replacing? Make sure there is only one instance of the string on any line. Using non-alphanumeric characters for the replacement string is best.");
			string strg = Console.ReadLine();
			if (Operators.CompareString(choice, "num", false) == 0)
			{
				int start = default;
				var isNumber = false;
				while (isNumber == false)
				{
					try
					{
						Console.WriteLine("\r\nWhat number do you want to start from?");
						start = Conversions.ToInteger(Console.ReadLine());
						isNumber = true;
					}
					catch (Exception)
					{
						Interaction.MsgBox("That was not a valid number.", MsgBoxStyle.Critical);
					}
				}
				while (sr.EndOfStream == false)
				{
					string line = sr.ReadLine();
					if (line.Contains(strg))
					{
						// Only the first match on a line is replaced, and the counter grows only
						// on matching lines: with "#" and start 5, "a#b#" becomes "a5b#", and the
						// next matching line gets 6.
						int num = line.IndexOf(strg, StringComparison.Ordinal);
						string stuff = line.Substring(0, num) + start.ToString();
						start = checked(start + 1);
						stuff = stuff + line.Substring(checked(num + Strings.Len(strg)));
						sw.WriteLine(stuff);
					}
					else
					{
						sw.WriteLine(line);
					}
				}
				sr.Close();
				sw.Close();
				Console.WriteLine("Done. You will find the new file at: " + "\r\n" + filepath);
			}
			else
			{
				Console.WriteLine("\r\nGive me a list of strings, formatted with '.' between them.");
				string rlist = Console.ReadLine();
				string[] splist = Strings.Split(rlist, ".", -1, CompareMethod.Binary);
				int i = 0;
				while (sr.EndOfStream == false)
				{
					string currentLine = sr.ReadLine();
					string lastLine = currentLine;
					string newLine = "";
					var loop = true;
					int from = 0;
					while (loop)
					{
						// i is never reset between lines, so the list keeps cycling across the
						// whole file and wraps back to its first item once it runs out.
						if (i > checked(Enumerable.Count(splist) - 1)) i = 0;
						// This step replaces only the first match at or after from, keeping the
						// prefix before from unchanged. The inner loop ends once a pass changes
						// nothing.
						newLine = lastLine.Substring(0, from) + Strings.Replace(lastLine, strg, splist[i], checked(from + 1), 1, CompareMethod.Binary);
						if (Operators.CompareString(lastLine, newLine, false) == 0)
							loop = false;
						else
						{
							// from moves past the inserted text, so a replacement that contains
							// strg is not replaced again. For example, with "a#b#" and the list
							// x.yz, the line becomes "axb#" and then "axbyz".
							from = checked(lastLine.IndexOf(strg, from, StringComparison.Ordinal) + Strings.Len(splist[i]));
							i = checked(i + 1);
						}
						lastLine = newLine;
					}
					sw.WriteLine(newLine);
				}
				sr.Close();
				sw.Close();
				Interaction.MsgBox("Done. You will find the new file at: " + "\r\n" + filepath, MsgBoxStyle.OkOnly);
			}
		}
	}
}
