/*
 * Collects the lines of one report fragment and keeps track of the longest line and its length.
 */
using System.Collections.Generic;
using System.Text;

namespace beltatra.Common.Tools
{
	public class ListedReportFragment
	{
		public IReadOnlyList<string> Lines => _lines;

		private readonly List<string> _lines = new List<string>();

		public string LongestLine { get; private set; } = string.Empty;

		public int MaxLength { get; private set; }

		public void Add(string line)
		{
			// Using <= lets an equally long later line win: after adding abc and then xyz,
			// LongestLine is xyz.
			if (MaxLength <= line.Length)
			{
				MaxLength = line.Length;
				LongestLine = line;
			}
			_lines.Add(line);
		}

		public override string ToString()
		{
			var result = new StringBuilder();
			foreach (var line in Lines)
				result.AppendLine(line);
			return result.ToString();
		}
	}
}
