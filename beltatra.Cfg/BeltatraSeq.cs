/*
 * Issues document, message and SWIFT numbers from per-day counter files in the EdSequence
 * directory. Each file name starts with the processing date, so a new day starts a fresh counter
 * from its seed. Init stores the UIC in shared static state, and the overloads without a UIC reuse
 * it. GetCurrentNoWithShift advances a counter through Sequence, GetCurrentNo only reads it,
 * SetCurrentNo overwrites it, and Clear prunes old files.
 */
using System;
using System.IO;
using obveza.Tools;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Helpers;

namespace beltatra.Cfg
{
	public static class BeltatraSeq
	{
		private static string POSTFIX_SYVELIO = ".seqEd";
		private static string POSTFIX_MSG = ".seqMsg";
		private static string POSTFIX_SWIFT = ".seqSwift";
		private static string Uic = string.Empty;

		public static void Init(string pUic)
		{
			Uic = pUic;

			Sequence.Init(MakeFileNameSeq(EnumTypes.SequenceType.SYVELIO, pUic), beltatraCfg.Input.DocNumberSeed);
			if (beltatraCfg.Envelope.UseSequence)
				Sequence.Init(MakeFileNameSeq(EnumTypes.SequenceType.Msg, pUic), beltatraCfg.Envelope.SequenceNumberSeed);
		}

		public static void Init()
		{
			// Clears any UIC left by an earlier Init, so later file names get an empty UIC part.
			Uic = string.Empty;
			Init(Uic);
		}

		public static void Clear()
		{
			ClearDir(Directories.Common.EdSequence);
		}

		private static void ClearDir(string dir)
		{
			if (string.IsNullOrEmpty(dir))
				return;
			if (!Directory.Exists(dir))
				return;

			var allSeq = Directory.GetFiles(dir, "*");

			try
			{
				var curr = OperatorConfigMapper.Processing.ProcessingDate;
				if (allSeq != null && allSeq.Length > 0)
				{
					foreach (var f in allSeq)
					{
						var tfName = Path.GetFileName(f);
						// Names of six characters or fewer lack the date prefix. A longer name
						// that does not start with a yyMMdd date throws, and the empty catch then
						// ends the sweep for the remaining files.
						if (tfName.Length <= 6)
						{
							continue;
						}
						var dt = DateTime.ParseExact("20" + tfName.Substring(0, 6), "yyyyMMdd", null);
						var diff = (curr - dt).TotalDays;
						// Example: a file dated fifteen days before the processing date gives diff
						// 15 and is deleted; one dated fourteen days back is kept.
						if (diff > 14)
							File.Delete(f);
					}
				}
			}
			catch
			{
			}
		}

		public static long GetCurrentNoWithShift(EnumTypes.SequenceType sqType)
		{
			return GetCurrentNoWithShift(sqType, Uic);
		}

		public static long GetCurrentNoWithShift(EnumTypes.SequenceType sqType, string pUic)
		{
			var sqNo = Sequence.Get(MakeFileNameSeq(sqType, pUic));
			// Zero means there is no file for this day and type, or the reads failed. In that case
			// the file is created from the type's seed and read again.
			if (sqNo == 0)
			{
				switch (sqType)
				{
					case EnumTypes.SequenceType.SYVELIO:
						Sequence.Init(MakeFileNameSeq(sqType, pUic), beltatraCfg.Input.DocNumberSeed);
						break;
					case EnumTypes.SequenceType.Msg:
						Sequence.Init(MakeFileNameSeq(sqType, pUic), beltatraCfg.Envelope.SequenceNumberSeed);
						break;
					case EnumTypes.SequenceType.Swift:
						Sequence.Init(MakeFileNameSeq(sqType, pUic), 1);
						break;
				}

				sqNo = Sequence.Get(MakeFileNameSeq(sqType, pUic));
			}
			// Once the counter passes the range maximum, the file is reset to the minimum and that
			// value is returned.
			if (sqNo > EdNoRange.GetMax(sqType))
			{
				sqNo = Sequence.Set(MakeFileNameSeq(sqType, pUic), EdNoRange.GetMin(sqType));
			}
			if (sqNo == 0)
			{
				throw new ObvezaApplicationException(Properties.Resource.beltatraSeqWrongMessNumberException);
			}

			return sqNo;
		}

		public static long GetCurrentNo()
		{
			return GetCurrentNo(EnumTypes.SequenceType.SYVELIO, Uic);
		}

		public static long GetCurrentNo(EnumTypes.SequenceType sqType)
		{
			return Sequence.GetCurrent(MakeFileNameSeq(sqType, Uic));
		}

		public static long GetCurrentNo(EnumTypes.SequenceType sqType, string pUic)
		{
			return Sequence.GetCurrent(MakeFileNameSeq(sqType, pUic));
		}

		public static void SetCurrentNo(long value)
		{
			SetCurrentNo(EnumTypes.SequenceType.SYVELIO, value);
		}

		public static void SetCurrentNo(EnumTypes.SequenceType sqType, long value)
		{
			Sequence.Set(MakeFileNameSeq(sqType, Uic), value);
		}

		private static string MakeFileNameSeq(EnumTypes.SequenceType sqType, string pUic)
		{
			var frst = Path.Combine(Directories.Common.EdSequence, OperatorConfigMapper.Processing.ProcessingDate.ToString("yyMMdd") + "_");
			var scnd = string.Empty;

			switch (sqType)
			{
				case EnumTypes.SequenceType.SYVELIO:
					scnd = pUic + POSTFIX_SYVELIO;
					break;
				case EnumTypes.SequenceType.Msg:
					// Message counters are keyed by the trimmed sender, or "sk-from" when none is
					// set, and not by the UIC. Invalid file-name characters become "!".
					scnd = string.IsNullOrEmpty(beltatraCfg.Envelope.From) ? "sk-from" : beltatraCfg.Envelope.From.Trim();
					scnd = scnd.ReplaceInvalidFileNameCharacters("!");
					scnd += POSTFIX_MSG;
					break;
				case EnumTypes.SequenceType.Swift:
					scnd = pUic + POSTFIX_SWIFT;
					break;
			}

			return frst + scnd;
		}
	}
}
