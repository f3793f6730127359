/*
 * Base for schema validators, holding three static instances that stay null until their Init
 * methods run. Every public entry point wraps its input in an XmlTextReader and calls Validate,
 * which locks the schema set so each instance checks one document at a time; this matters because
 * _errorStream and _isError are instance fields shared with the event handler. Errors become
 * '#'-separated windows-1251 lines: severity, line, position, '?', message. Severity is 0 or 1
 * from schema events, 2 for reader and other errors, and 3 for out of memory. Overloads that take
 * a log file gather errors in memory and write the file only if something was written.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using syvelio.Ufebs.Serialization;
using obveza.Logs;
using obveza.Tools;
using obveza.Ufebs;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools.XmlValidation
{
	public abstract class XmlValidators
	{
		private const string UFEBS_XSD_FOLDER = @"";
		private const string ISO_XSD_FOLDER = @"iso20022";
		private const string TSLC_XSD_FOLDER = @"iso20022\tslc";

		protected XsdSchemaCollection _xmlSchemaSet;
		protected bool _isError;
		protected Stream _errorStream;
		private static readonly Encoding _win1251Encoding = Encoding.GetEncoding( "windows-1251");

		public static UfebsValidator UfebsValidator
		{
			get;
			private set;
		}

		public static Iso20022Validator IsoValidator
		{
			get;
			private set;
		}

		public static Iso20022Validator TslcValidator
		{
			get;
			private set;
		}

		public static void InitUfebsValidator()
		{
			UfebsValidator = UfebsValidator.Create(UFEBS_XSD_FOLDER);
		}

		public static void InitIsoValidator()
		{
			IsoValidator = Iso20022Validator.Create( ISO_XSD_FOLDER);
		}

		public static void InitTslcValidator()
		{
			TslcValidator = Iso20022Validator.Create( TSLC_XSD_FOLDER);
		}

		protected abstract void ValidateCore( XmlTextReader xr, bool strong, Stream errorStream);

		/// <summary>
		/// The handler is attached here, so schema events reach this instance. _xmlSchemaSet must
		/// be assigned before this is called.
		/// </summary>
		protected XmlReaderSettings InitReaderSettings()
		{
			var readerSettings = new XmlReaderSettings
			{
				Schemas = _xmlSchemaSet,
				ValidationType = ValidationType.Schema
			};
			readerSettings.ValidationEventHandler += ValidationEventHandle;

			return readerSettings;
		}

		/// <summary>
		/// Returns 0 when no schema set is held.
		/// </summary>
		public int SchemaCount => _xmlSchemaSet?.Count ?? 0;

		public bool HasSchema( string namespaceName)
		{
			return _xmlSchemaSet.Contains( namespaceName);
		}

		// Обработчик событий XmlReader
		protected void ValidationEventHandle( object sender, ValidationEventArgs args)
		{
			if( _errorStream == null)
			{
				// Without an error stream, the first schema event stops validation.
				throw args.Exception;
			}

			var xmlLineInfo = ( IXmlLineInfo)sender;
			var severityInt = args.Severity == XmlSeverityType.Error ? 1 : 0;
			WriteError( $@"{severityInt}#{xmlLineInfo.LineNumber}#{xmlLineInfo.LinePosition}#?#{args.Message}{Environment.NewLine}");
		}

		protected void WriteOutOfMemoryMessage( string message)
		{
			WriteError( $"3#?#?#?#{message}{Environment.NewLine}");
		}

		protected void WriteErrorMessage( int lineNumber, int linePosition, string message)
		{
			WriteError( $@"2#{lineNumber}#{linePosition}#?#{message}{Environment.NewLine}");
		}

		protected void WriteError( string message)
		{
			var buffer = _win1251Encoding.GetBytes( message);

			_errorStream.Write( buffer, 0, buffer.Length);

			// Any written line marks the run as failed, and ValidateCore then throws.
			_isError = true;
		}

		protected void Validate( XmlTextReader xr, bool strong, Stream errorStream)
		{
			// Locks the schema set, which serializes concurrent calls on the same validator.
			lock( _xmlSchemaSet)
			{
				ValidateCore( xr, strong, errorStream);
			}
		}

		public void ValidateString( string xml)
		{
			// strong is true, so no elements are skipped; the null stream makes the first error
			// throw.
			Validate( new XmlTextReader( new StringReader( xml)), true, null);
		}

		public void ValidateFile( string fileName, bool bStrong)
		{
			ValidateFile( fileName, bStrong, ( Stream)null);
		}

		public void ValidateFile( string fileName, bool bStrong, string logFileName)
		{
			using( var errorStream = new MemoryStream())
			{
				try
				{
					ValidateFile( fileName, bStrong, errorStream);
				}
				finally
				{
					// The log is written even when validation throws, and no file is created if
					// there were no errors.
					if( errorStream.Length > 0)
					{
						File.WriteAllBytes( logFileName, errorStream.ToArray());
					}
				}
			}
		}

		private void ValidateFile( string fileName, bool bStrong, Stream errorStream)
		{
			using( var xrs = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				Validate( new XmlTextReader( xrs), bStrong, errorStream);
			}
		}

		public void ValidateEsid( Esid ed)
		{
			using( var ms = new MemoryStream())
			{
				new EDSerializer().Serialize( ms, ed);
				ms.Seek( 0, SeekOrigin.Begin);
				Validate( new XmlTextReader( ms), true, null);
			}
		}

		public void ValidateStream( Stream inputStream, bool isWarningChecked, string logFileName)
		{
			using( var errorStream = new MemoryStream())
			{
				try
				{
					// isWarningChecked is passed as the strong flag that ValidateCore uses.
					Validate( new XmlTextReader( inputStream), isWarningChecked, errorStream);
				}
				finally
				{
					if( errorStream.Length > 0)
					{
						File.WriteAllBytes( logFileName, errorStream.ToArray());
					}
				}
			}
		}

		public void ValidateAndRewind(Stream inputStream, bool isWarningChecked)
		{
			try
			{
				// Rewinds the stream before reading it and again in finally, so the caller gets it
				// back at 0.
				inputStream.Seek(0, SeekOrigin.Begin);
				Validate(new XmlTextReader(inputStream), isWarningChecked, null);
			}
			finally
			{
				inputStream.Seek(0, SeekOrigin.Begin); //Всегда возвращаем курсор в 0 даже в случае, если валидатор зафэйлит
			}
		}

		public void ValidateAndRewind(Stream inputStream, bool isWarningChecked, string logFileName)
		{
			using (var errorStream = new MemoryStream())
			{
				try
				{
					inputStream.Seek(0, SeekOrigin.Begin);
					Validate(new XmlTextReader(inputStream), isWarningChecked, errorStream);
				}
				finally
				{
					inputStream.Seek(0, SeekOrigin.Begin);
					if (errorStream.Length > 0)
					{
						File.WriteAllBytes(logFileName, errorStream.ToArray());
					}
				}
			}
		}
	}
}
