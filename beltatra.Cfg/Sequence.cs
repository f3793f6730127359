/*
 * Keeps each counter as a single 64-bit integer in its own file, written with BinaryWriter and
 * read with BinaryReader. One static lock serializes every call in this process, and exclusive
 * file sharing on writes keeps other processes out while a value is rewritten. Get, GetCurrent and
 * Set return 0 instead of creating a missing file, so Init must run first.
 */
using System;
using System.IO;
using System.Threading;
using obveza.Tools;

namespace beltatra.Cfg
{
	internal static class Sequence
	{
		private static readonly object obj = new object();

		public static void Init(string fileName, long value)
		{
			if (!Directory.Exists(Path.GetDirectoryName(fileName)))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(fileName)!);
			}

			if (!Directory.Exists(Path.GetDirectoryName(fileName)))
			{
				throw new ObvezaApplicationException(string.Format(Properties.Resource.beltatraSeqFolderNotExistsException, Path.GetDirectoryName(fileName)));
			}

			lock (obj)
			{
				// if a file with Input is not exists, create a file with initial value
				if (!File.Exists(fileName))
				{
					try
					{
						using (var fs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None))
						{
							using BinaryWriter bw = new BinaryWriter(fs);
							// A zero value is stored as 1, which keeps 0 free to mean missing or
							// failed. An existing file keeps its value, because this write only
							// happens when the file is absent.
							bw.Write(value == 0 ? 1L : value);
						}
					}
					catch (Exception e)
					{
						throw new ObvezaApplicationException("Sequence.init(): FileName <" + fileName + ">. " + e.Message);
					}
				}
			}
		}

		public static long Get(string fileName)
		{
			lock (obj)
			{
				long ret = 0;
				if (!File.Exists(fileName))
				{
					return ret;
				}
				if (File.Exists(fileName))
				{
					// Makes up to nine attempts, sleeping 500 ms times the attempt number after
					// each failure (500, 1000, up to 4500 ms). That is 22.5 seconds in all before
					// giving up with 0.
					for (var ii = 1; ii < 10; ii++)
					{
						try
						{
							using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
							{
								using (BinaryReader br = new BinaryReader(fs))
								{
									using (BinaryWriter bw = new BinaryWriter(fs))
									{
										// Returns the stored value and leaves the next one: a file
										// holding 7 returns 7 and then holds 8. Truncating moves
										// the position back to zero, so the new value replaces the
										// old bytes.
										ret = br.ReadInt64();
										fs.SetLength(0);
										bw.Write(ret + 1);
									}
								}
							}

							return ret;
						}
						catch (Exception) // Datei laesst sich nicht oeffnen... warten...
						{
							Thread.Sleep(500 * ii);
						}
					}
				}

				return 0;
			}
		}

		public static long GetCurrent(string fileName)
		{
			lock (obj)
			{
				if (File.Exists(fileName))
				{
					for (var ii = 1; ii < 10; ii++)
					{
						try
						{
							using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
							{
								using (BinaryReader br = new BinaryReader(fs))
								{
									return br.ReadInt64();
								}
							}
						}
						catch (Exception) // Datei laesst sich nicht oeffnen... warten...
						{
							Thread.Sleep(500 * ii);
						}
					}
				}

				return 0;
			}
		}

		public static long Set(string fileName, long value)
		{
			lock (obj)
			{
				if (File.Exists(fileName))
				{
					for (var ii = 1; ii < 10; ii++)
					{
						try
						{
							using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Write, FileShare.None))
							{
								using (BinaryWriter bw = new BinaryWriter(fs))
								{
									fs.SetLength(0);
									bw.Write(value);
								}
							}

							return value;
						}
						catch (Exception) // Datei laesst sich nicht oeffnen... warten...
						{
							Thread.Sleep(500 * ii);
						}
					}
				}

				return 0;
			}
		}
	}
}
