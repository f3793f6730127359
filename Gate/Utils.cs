/*
 * Helpers for signature envelopes: signing bytes into an envelope, saving an envelope to a rewound
 * stream, and reading an envelope file or byte array back into its document.
 */
using System.IO;
using obveza.Sign;
using obveza.Ufebs;
using obveza.Ufebs.Envelope;
using syvelio.Ufebs.Serialization;
using syvelio.Ufebs;

namespace beltatra.Gate
{

	public static class Utils
	{
		/// <summary>
		/// Envelope files up to 1024000 bytes are read into memory; larger ones write their content
		/// to edFilename on disk.
		/// </summary>
		private const int MAX_IN_MEMORY_SIZE = 1024000;

		public static MemoryStream MakeSigEnvelopeStream(SigEnvelope sigEnvelope)
		{
			var result = new MemoryStream();
			sigEnvelope.Save(result);
			result.Seek(0, SeekOrigin.Begin);
			return result;
		}

		public static SigEnvelope MakeSigEnvelope(byte[] data)
		{
			byte[] sig;
			ObvezaSign.Sign.Sign(data, out sig);
			return new SigEnvelope
			{
				KA = sig,
				byteObject = data
			};
		}

		public static SigEnvelope ParseSigEnvelopeFile(string sigEnvelopeFilename, string edFilename)
		{
			using (var sigEnvelopeFileStream = new FileStream(sigEnvelopeFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
			using (var data = sigEnvelopeFileStream.Length <= MAX_IN_MEMORY_SIZE ? (Stream) new MemoryStream() : new FileStream(edFilename, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				var result = new SigEnvelope {Object = data};
				result.Load(sigEnvelopeFileStream);

				// For a small file, the content is copied into byteObject and Object is cleared
				// before the memory stream is disposed; for a large file, the content is in
				// edFilename.
				if (data is MemoryStream memoryStream)
				{
					result.Object = null;
					result.byteObject = memoryStream.ToArray();
				}

				return result;
			}
		}

		public static ED ParseSigEnvelope(byte[] data)
		{
			var destEDSerializer = new EDSerializer();
			var edStream = new MemoryStream(data);
			// Inspecting the stream moves its position, so it is rewound before being loaded or
			// deserialized.
			var docInfo = DocInquirer.GetStreamInfo(edStream);
			edStream.Seek(0, SeekOrigin.Begin);

			ED dest;
			// A signature envelope is unwrapped and its inner object deserialized; any other
			// document is deserialized directly.
			if (docInfo.docType == obveza.Ufebs.Enums.DocTypes.SIGN_ENVELOPE)
			{
				var sigEnv = new SigEnvelope();
				sigEnv.Load(edStream);
				dest = (ED)destEDSerializer.Deserialize(sigEnv.Object);
			}
			else
			{
				dest = (ED)destEDSerializer.Deserialize(edStream);
			}

			return dest;
		}

		public static string concatStrings(string[] strs)
		{
			return string.Join(" ", strs);
		}
	}
}
