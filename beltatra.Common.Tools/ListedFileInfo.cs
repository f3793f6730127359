/*
 * Queue file entry that can be marked as the last file of a listing. The ListedReport container
 * collects the finished fragments that ListedReportWriter hands it.
 */
using System.Collections.Generic;
using obveza.Transport;

namespace beltatra.Common.Tools
{
	public sealed class ListedFileInfo : QueueFileInfo
	{
		public bool IsLastFile { get; private set; }

		public ListedFileInfo()
		{
		}

		public ListedFileInfo(string filename, bool isLastFile)
		{
			Init(filename);
			IsLastFile = isLastFile;
		}

		/// <summary>
		/// Reinitialising clears the last-file mark.
		/// </summary>
		public override void Init(SourceItem sourceItem)
		{
			base.Init(sourceItem);
			IsLastFile = false;
		}

		public void SetLastFile()
		{
			IsLastFile = true;
		}
	}

	public class ListedReport
	{
		public IReadOnlyList<ListedReportFragment> Fragments => _fragments;

		private readonly List<ListedReportFragment> _fragments = new List<ListedReportFragment>();

		internal void Add(ListedReportFragment fragment)
		{
			_fragments.Add(fragment);
		}
	}
}
