/*
 * Parses a queue address written as a URI with scheme WMQ or SVK-MQ, in any case, and exposes its
 * parts. It gives the host, a port that defaults to 1414 when absent, and path segments one to
 * five as channel, queue manager, queue, reply queue manager and reply queue.
 */
using System;

namespace obveza.Transport
{
	public class MqParameters
	{
		public const int DefaultPortNumber = 1414;

		private readonly Uri srcuri;
		private readonly char[] trimchars = " /\\".ToCharArray();

		public string Host
		{
			get
			{
				return srcuri.Host;
			}
		}

		public int Port
		{
			get
			{
				return srcuri.Port != -1 ? srcuri.Port : DefaultPortNumber;
			}
		}

		public string Channel
		{
			get
			{
				if(srcuri.Segments.Length <= 1)
				{
					return "";
				}
				return srcuri.Segments.GetValue(1).ToString().Trim(trimchars);
			}
		}

		public string QM
		{
			get
			{
				if(srcuri.Segments.Length <= 2)
				{
					return "";
				}
				return srcuri.Segments.GetValue(2).ToString().Trim(trimchars);
			}
		}

		public string Queue
		{
			get
			{
				if(srcuri.Segments.Length <= 3)
				{
					return "";
				}
				return srcuri.Segments.GetValue(3).ToString().Trim(trimchars);
			}
		}

		public string QMReply
		{
			get
			{
				if(srcuri.Segments.Length <= 4)
				{
					return "";
				}
				return srcuri.Segments.GetValue(4).ToString().Trim(trimchars);
			}
		}

		public string QueueReply
		{
			get
			{
				if(srcuri.Segments.Length <= 5)
				{
					return "";
				}
				return srcuri.Segments.GetValue(5).ToString().Trim(trimchars);
			}
		}

		public MqParameters(string uri)
		{
			// The Uri constructor throws on malformed text before the scheme check runs.
			srcuri = new Uri(uri);

			if(srcuri.Scheme.ToUpper() != "WMQ" && srcuri.Scheme.ToUpper() != "SVK-MQ")
			{
				throw new TransportException(string.Format(Properties.Resources.trnsWrongUriUsageException, uri));
			}
		}
	}
}
