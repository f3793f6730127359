/*
 * Parses a message made of brace-delimited blocks. SwiftDocument.Load walks the text block by
 * block: it builds H1 from block 1 and H2 from block 2, takes field 108 from block 3, and keeps
 * everything from the first block 3, 4 or 5 onward as raw text. GetRenumberedSwift rebuilds the
 * message with a new session number in H1 and copies that tail unchanged.
 */
using System;
using System.IO;
using System.Text;

namespace syvelio.Ufebs.SWIFT
{
	public abstract class ASwiftHeader
	{
		protected string _ltCode;

		public string LTCode8
		{
			get { return _ltCode.Substring(0, 8); }
		}

		public string LTCode11
		{
			// Drops the character at index 8, so the twelve-character code "AAAAAAAAXBBB" gives
			// "AAAAAAAABBB".
			get { return _ltCode.Substring(0, 8) + _ltCode.Substring(9,3); }
		}
		
		public abstract override string ToString();
		
		public bool IsCorrect { get; protected set; }
	}
	
	public class H1 : ASwiftHeader
	{
		private const string BLOCK_ID = @"{1:";
		private readonly string _applicationID = "F";
		private readonly string _serviceID = "01";
		
		public string TerminalSessionNum { get; private set; } = "0000000000";
		
		/// <summary>
		/// Expected layout is "{1:", one application character, two service characters, the
		/// twelve-character code, ten session digits and "}", 29 characters in all. Each field is
		/// taken only when its length check passes; otherwise it keeps its default.
		/// </summary>
		public H1(string headerString)
			: base()
		{
			if (headerString.Length >= 5)
			{
				_applicationID = headerString.Substring(3, 1);
			}

			if (headerString.Length >= 7)
			{
				_serviceID = headerString.Substring(4, 2);
			}

			if (headerString.Length >= 19)
			{
				_ltCode = headerString.Substring(6, 12);
			}
			
			if (headerString.Length >= 29)
			{
				TerminalSessionNum = headerString.Substring(18, 10);
			}

			IsCorrect = (headerString.Length == 29) && (headerString.Substring(0, 3) == BLOCK_ID);
		}
		
		public override string ToString()
		{
			// The tripled brace ends the interpolation and emits one literal "}".
			return $"{BLOCK_ID}{_applicationID}{_serviceID}{_ltCode}{TerminalSessionNum}}}";
		}
		
		public void SetEdNo(long edno)
		{
			// Pads to ten digits, so 42 becomes "0000000042".
			TerminalSessionNum = edno.ToString("D10");
		}
	}
	
	public class H2 : ASwiftHeader
	{
		private const string BLOCK_ID = @"{2:";
		public readonly string IOID;	// I или O
		public readonly string MsgType;	// MT
		private string _priority;		// Приоритет
		private string _deliveryNotification;	// Уведомление о получении
		private string _obsolescencePeriod;		// Период устаревания
		private DateTime _inputTime;	// Дата и время ввода сообщения
		private DateTime _outputTime;	// Дата и время вывода сообщения
		private readonly string _terminalSessionNum = "0000000000";

		/// <summary>
		/// The string needs at least seven characters, because the direction and the message type
		/// are cut out before any length check.
		/// </summary>
		public H2(string headerString)
			: base()
		{
			IOID = headerString.Substring(3, 1);
			MsgType = headerString.Substring(4, 3);
			
			if ((IOID == "I") || (IOID == "O"))
			{
				if (IOID == "I")
				{
					parseI(headerString);
				}
				else if (IOID == "O")
				{
					parseO(headerString);
				}

				IsCorrect = (headerString.Length >= 21) && (headerString.Length <= 51) && (headerString.Substring(0, 3) == BLOCK_ID);
		    }
		    else
            { 		
				IsCorrect = false;
			}
		}

		/// <summary>
		/// Input layout is the code at indexes 7 to 18, then one character at 19, one at 20 and
		/// three at 21 to 23.
		/// </summary>
		void parseI(string h2)
		{
			if (h2.Length >= 20)
			{
				_ltCode = h2.Substring(7, 12);
			}
			
			if (h2.Length >= 21)
			{
				_priority = h2.Substring(19, 1);
			}
			
			_deliveryNotification = _obsolescencePeriod = null;
			if (h2.Length >= 22)
			{
				_deliveryNotification = h2.Substring(20, 1);
			}
			
			if (h2.Length >= 25)
			{
				_obsolescencePeriod = h2.Substring(21, 3);
			}
		}
		
		/// <summary>
		/// Output layout is the input time at 7 to 16, the code at 17 to 28 and the output time at
		/// 39 to 48; the ten characters at 29 to 38 are not read. When a date does not parse,
		/// TryParseExact leaves DateTime.MinValue.
		/// </summary>
		private void parseO(string h2)
		{
			if (h2.Length >= 18)
			{
				DateTime inputTime;
				DateTime.TryParseExact(h2.Substring(7, 10), "HHmmyyMMdd",
					new System.Globalization.CultureInfo("ru-RU"), System.Globalization.DateTimeStyles.None, out inputTime);
				_inputTime = inputTime;
			}
			
			if (h2.Length >= 30)
			{
				_ltCode = h2.Substring(17, 12);
			}
			
			if (h2.Length >= 50)
			{
				DateTime outputTime;
				DateTime.TryParseExact(h2.Substring(39, 10), "yyMMddHHmm",
					new System.Globalization.CultureInfo("ru-RU"), System.Globalization.DateTimeStyles.None, out outputTime);
				_outputTime = outputTime;
			}
		}
		
		public override string ToString()
		{
			if (IOID == "I")
			{
				return $"{BLOCK_ID}I{MsgType,3}{_ltCode}{_priority}{_deliveryNotification}{_obsolescencePeriod}}}";
			}
			else if (IOID == "O")
			{
				// Writes a zero session field and a literal N in place of the characters that
				// parseO did not read.
				return $"{BLOCK_ID}O{MsgType}{_inputTime.ToString("HHmmyyMMdd")}{_ltCode}{_terminalSessionNum}{_outputTime.ToString("yyMMddHHmm")}N}}";
			}
			
			return string.Empty;
		}
	}
	
	public class SwiftDocument
	{
		public H1 H1 { get; private set; }
		public H2 H2 { get; private set; }
		
		public string F108 { get; private set; }
		public string Swift { get; private set; }
		
		private int _h3_5Start;
		public string H3_5 { get { return Swift.Substring(_h3_5Start); } }
		
		public string ErrorMsg { get; private set; }
		
		public string Content { get; private set; }

		public bool Load(Stream sDoc)
		{
			byte[] bytes = new byte[sDoc.Length];
			sDoc.Read(bytes, 0, (int)sDoc.Length);

			return this.Load(Encoding.GetEncoding(1251).GetString(bytes));
		}

		public bool Load(string doc)
		{
			Swift = doc;
			// Keeps a short preview, so a 25-character message gives its first 20 characters plus
			// "...".
			Content = doc.Substring(0, Math.Min(20, doc.Length)) + (Swift.Length > 20 ? "..." : "");
			
			// Поиск первого маркера разметки.
			int openBrace = Swift.IndexOf('{');
			if (openBrace == -1)
			{
				ErrorMsg = Properties.Resource.beltatraUFEBSLeadingBracketNotFoundError;
				return false;
			}

			int nCurPos = openBrace;

			do
			{
				// Проверка на признак открывающейся
				// фигурной скобки для тэга.
				if (Swift[nCurPos] != '{')
				{
					ErrorMsg = Properties.Resource.beltatraUFEBSWrongDocumentStructureError;
					return false;
				}

				// Поиск закрывающейся фигурной скобки.
				if (!this.findClosingBracket(ref nCurPos))
					return false;

				// The block length includes both braces, because findClosingBracket leaves nCurPos
				// just past the closing brace.
				var h_i_len = nCurPos - openBrace;

				if (!this.loadBlock(Swift.Substring(openBrace, h_i_len), ref openBrace))
					return false;

				// After block 3, 4 or 5, loadBlock has set openBrace to the text length, so this
				// step passes the end and stops the loop. Any character between blocks, such as a
				// line break, fails the brace check on the next pass.
				openBrace += h_i_len;
			} while (openBrace < Swift.Length);

			return true;
		}

		private bool findClosingBracket(ref int pos)
		{
			// Counts nesting depth, so inner blocks are skipped. For "{3:{108:X}}" starting at 0,
			// the depth goes 1, 2, 1, 0 and pos ends at 11.
			int nOpenBrace = 0;
			do
			{
				// Разбирается только до первого закрывающего символа,
				// т.к. он и одновременно является концом текущего блока.
				if (pos == Swift.Length)
				{
					ErrorMsg = Properties.Resource.beltatraUFEBSTrailingBracketNotFoundError;
					return false;
				}

				// При поиске учитывается только наличие корректной
				// последовательности символов '{' и '}'.
				if (Swift[pos] == '{')
					nOpenBrace++;

				if (Swift[pos++] == '}')
					nOpenBrace--;
			} while (nOpenBrace > 0);
			
			return true;
		}

		private bool loadBlock(string strBlock, ref int start)
		{
			// The character after the opening brace names the block; any other value falls
			// through, and that block is ignored.
			switch (Swift[start + 1])
			{
				case '1':
					if (this.H2 != null)
					{
						ErrorMsg = Properties.Resource.beltatraUFEBSWrongPartsOrderError;
						return false;
					}
					this.H1 = new H1(strBlock);
					break;
				case '2':
					if (this.H1 == null)
					{
						ErrorMsg = Properties.Resource.beltatraUFEBSFirstPartMissingError;
						return false;
					}
					this.H2 = new H2(strBlock);
					break;
				case '3':
				case '4':
				case '5':
					if (Swift[start + 1] == '3')
					{
						this.processH3(strBlock);
					}

					if (this.H1 == null || this.H2 == null)
					{
						ErrorMsg = Properties.Resource.beltatraUFEBSWrongPartsSequenceError;	
						return false;
					}

					// Records where the tail begins for H3_5, and moves start to the end so that
					// no later block is parsed.
					_h3_5Start = start;
					start = Swift.Length;
					break;
			}
			
			return true;
		}

		private void processH3(string h3)
		{
			// Splitting on braces turns "{3:{108:X}}" into "3:" and "108:X", so F108 becomes "X";
			// only the first 108 field is taken.
			string[] parts = h3.Split("{}".ToCharArray(),
				StringSplitOptions.RemoveEmptyEntries);
			
			foreach (string part in parts)
			{
				if (part.IndexOf("108:") == 0)
				{
					F108 = part.Substring(4);
					break;
				}
			}
		}
		
		public string GetRenumberedSwift(long edNo)
		{
			// Needs a successful Load, because both H1 and H2 are used; the session number in H1
			// is changed in place.
			this.H1.SetEdNo(edNo);
			return this.H1.ToString() + this.H2.ToString() + this.H3_5;
		}
	}
}
