// A stand-in for the Visual Basic runtime, which Debian's Mono lacks: only the members that Main.cs calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Microsoft.VisualBasic
{
	public enum CompareMethod { Binary, Text }

	public enum MsgBoxStyle { OkOnly = 0, Critical = 16 }

	public static class Strings
	{
		public static int Len(string Expression)
		{
			return Expression == null ? 0 : Expression.Length;
		}

		public static string[] Split(string Expression, string Delimiter, int Limit, CompareMethod Compare)
		{
			var pieces = new List<string>();
			string rest = Expression ?? "";
			int at;
			// With Text, this stub compares ordinally and ignores case, while the Visual Basic
			// runtime compares by the current culture.
			while (pieces.Count + 1 != Limit && Len(Delimiter) > 0 && (at = rest.IndexOf(Delimiter, Compare == CompareMethod.Text ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal)) >= 0)
			{
				pieces.Add(rest.Substring(0, at));
				rest = rest.Substring(at + Delimiter.Length);
			}
			pieces.Add(rest);
			return pieces.ToArray();
		}

		public static string Replace(string Expression, string Find, string Replacement, int Start, int Count, CompareMethod Compare)
		{
			if (Len(Expression) == 0 || Start > Expression.Length)
				return null;
			return string.Join(Replacement, Split(Expression.Substring(Start - 1), Find, Count == -1 ? -1 : Count + 1, Compare));
		}
	}

	public static class Interaction
	{
		public static void MsgBox(object Prompt, MsgBoxStyle Buttons)
		{
			MessageBox.Show(Convert.ToString(Prompt), Assembly.GetEntryAssembly().GetName().Name, MessageBoxButtons.OK, Buttons == MsgBoxStyle.Critical ? MessageBoxIcon.Error : MessageBoxIcon.None);
		}
	}
}

namespace Microsoft.VisualBasic.CompilerServices
{
	public static class Operators
	{
		public static int CompareString(string Left, string Right, bool TextCompare)
		{
			return string.Compare(Left ?? "", Right ?? "", TextCompare ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
		}
	}

	public static class Conversions
	{
		/// <summary>
		/// This stub takes only what double.Parse reads, so the runtime's &amp;H hexadecimal form
		/// is refused here.
		/// </summary>
		public static int ToInteger(string Value)
		{
			return Value == null ? 0 : Convert.ToInt32(double.Parse(Value));
		}
	}
}
