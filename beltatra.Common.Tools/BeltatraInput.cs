/*
 * Static helpers for building and displaying electronic documents (ED). They stamp an ED with its
 * author UIC, the processing date and the next sequence number, and they format account numbers
 * and amounts for display. They also hold the outgoing and incoming ED type tables, each entry
 * pairing a DocTypes value with its four-digit number.
 */
using System;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;
using obveza.Logs;
using obveza.Sign;
using obveza.Tools;
using obveza.Tools.Extensions;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Cfg;
using beltatra.Cfg.Helpers;
using ConfigMappers = beltatra.Cfg.ConfigMappers;
using EnumTypes = beltatra.Cfg.EnumTypes;

namespace beltatra.Common.Tools
	{
	public class BeltatraInput
		{
		/// <summary>
		/// Each InfoTypeED keeps the number as text; its DocType property builds the display name
		/// from BaseDocType at each read.
		/// </summary>
		public static readonly InfoTypeED[] liOutEDcos =
				{
				new InfoTypeED( DocTypes.Ed501, "0501" ),
				new InfoTypeED( DocTypes.Ed503, "0503" ),
				new InfoTypeED( DocTypes.Ed504, "0504" ),
				new InfoTypeED( DocTypes.Ed506, "0506" ),
				new InfoTypeED( DocTypes.Ed509, "0509" ),
				new InfoTypeED( DocTypes.Ed512, "0512" ),
				new InfoTypeED( DocTypes.Ed513, "0513" ),
				new InfoTypeED( DocTypes.Ed514, "0514" ),
				new InfoTypeED( DocTypes.Ed540, "0540" ),
				new InfoTypeED( DocTypes.Ed542, "0542" ),
				new InfoTypeED( DocTypes.Ed573, "0573" ),
				new InfoTypeED( DocTypes.Ed598, "0598" ),
				new InfoTypeED( DocTypes.Ed599, "0599" )
				};

		public static readonly InfoTypeED[] liInEDcos =
				{
				new InfoTypeED( DocTypes.Ed201, "0201" ),
				new InfoTypeED( DocTypes.Ed501, "0501" ),
				new InfoTypeED( DocTypes.Ed503, "0503" ),
				new InfoTypeED( DocTypes.Ed504, "0504" ),
				new InfoTypeED( DocTypes.Ed505, "0505" ),
				new InfoTypeED( DocTypes.Ed506, "0506" ),
				new InfoTypeED( DocTypes.Ed507, "0507" ),
				new InfoTypeED( DocTypes.Ed508, "0508" ),
				new InfoTypeED( DocTypes.Ed509, "0509" ),
				new InfoTypeED( DocTypes.Ed510, "0510" ),
				new InfoTypeED( DocTypes.Ed511, "0511" ),
				new InfoTypeED( DocTypes.Ed513, "0513" ),
				new InfoTypeED( DocTypes.Ed514, "0514" ),
				new InfoTypeED( DocTypes.Ed515, "0515" ),
				new InfoTypeED( DocTypes.Ed541, "0541" ),
				new InfoTypeED( DocTypes.Ed574, "0574" ),
				new InfoTypeED( DocTypes.Ed598, "0598" )
				};

		/// <summary>
		/// Добавление в ED с преверкой инициализации уида
		/// </summary>
		/// <param name="ed"></param>
		public static void EDRefID( ED ed )
			{
			// The UIC check runs inside the private overload's try block, so an undefined UIC is
			// logged and shown in a message box like any other failure, then rethrown before any
			// ED field is set.
			EDRefID( ed,
					 ConfigMappers.OperatorConfigMapper.ClientInfo.Uic,
					 () =>
						 {
						 if( string.IsNullOrEmpty( ConfigMappers.OperatorConfigMapper.ClientInfo.Uic ) )
							 throw new ObvezaApplicationException( Properties.Resource.beltatraCommCurrUISNotDefinedException );
						 } );
			}

		/// <summary>
		/// Добавление в ED
		/// </summary>
		/// <param name="ed"></param>
		/// <param name="uic"></param>
		public static void EDRefID( ED ed, string uic )
			{
			// With no precheck, a null or empty uic is written as the author unchanged.
			EDRefID( ed, uic, null );
			}

		private static void EDRefID( ED ed, string uic, Action prechecking )
			{
			try
				{
				prechecking?.Invoke();

				// Fields are set in order, so if the sequence lookup throws, EDAuthor and EDDate
				// have already been overwritten.
				ed.EDAuthor = uic;
				ed.EDDate   = ConfigMappers.OperatorConfigMapper.Processing.ProcessingDate.ToGostDateString();
				ed.EDNo     = BeltatraSeq.GetCurrentNoWithShift( EnumTypes.SequenceType.Ed, uic ).ToString();
				}
			catch( Exception ex )
				{
				var caption = Properties.Resource.beltatraCommGettingMessageFeatures;
				ObvezaLog.Print( LogMsgTypes.Error, caption, ex.Message );
				MsgBox.Show( ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand );
				// The caller still receives the original exception after the user has seen the
				// message.
				throw;
				}
			}

		//-----------------------------------------------------------------------------------------
		//Удаляет все не числовые и не букво-цыфровые (Т8) символы из строки, используется
		//при приведении счетов к 20-ти знакам
		public static string DelAcntNoDigit( string strData )
			{
			// Keeps every digit, and keeps a letter only when it sits at index 5 of the partly
			// cleaned string; e.g. "12345.A678": the '.' at 5 is removed, 'A' slides into 5 and is
			// kept, giving "12345A678".
			if( strData == null )
				return null;

			var sData = strData;

			for( var i = 0; i < sData.Length; i++ )
				{
				if( char.IsDigit( sData[ i ] ) )
					continue;

				if( i                                   == 5 && char.IsLetterOrDigit( sData[ i ] ) )
					continue;

				// Decrementing i makes the loop re-examine position i, which now holds the
				// character that followed the removed one.
				sData = sData.Remove( i--, 1 );
				}

			return sData;
			}

		/// <summary>
		/// Formats a 20-character account as 5.3.1.4.7 groups, e.g. "40702810900000000001" becomes
		/// "40702.810.9.0000.0000001"; any other length is returned cleaned but without dots.
		/// </summary>
		public static string SetRazdAcnt( string strAcnt )
			{
			var sAcnt = DelAcntNoDigit( strAcnt );

			if( sAcnt                   == null || sAcnt.Length != 20 )
				return sAcnt;

			// Each insert shifts later positions by one, so the original boundaries 5, 8, 9 and 13
			// become 5, 9, 11 and 16.
			sAcnt = sAcnt.Insert( 5, "." );
			sAcnt = sAcnt.Insert( 9, "." );
			sAcnt = sAcnt.Insert( 11, "." );
			sAcnt = sAcnt.Insert( 16, "." );

			return sAcnt;
			}

		//-----------------------------------------------------------------------------------------
		public static string SetRazdKop( string strSum )
			{
			// Puts a hyphen before the last two characters, padding to three first: "5" gives
			// "0-05", "12345" gives "123-45"; null stays null and whitespace-only input comes back
			// as an empty string.
			var val = !string.IsNullOrEmpty( strSum ) ? strSum.Trim() : null;

			if( string.IsNullOrEmpty( val ) )
				return val;
			if( val.Length < 3 )
				val = val.PadLeft( 3, '0' );
			val = val.Insert( val.Length - 2, "-" );

			return val;
			}

		//*****************************
		//** ВСПОМОГАТЕЛЬНЫЕ СТРУКТУРЫ **
		//*****************************

		public struct EDFieldName
			{
			//Номер поля
			internal string strNumber;

			//Описание поля
			internal string strDesc;

			internal EDFieldName( string num, string desc )
				{
				strNumber = num;
				strDesc   = desc;
				}
			} // структура с описанием поля в документе                                                

		public class InfoTypeED
			{
			private readonly DocTypes dType;
			private readonly string   tNo;

			public InfoTypeED( DocTypes type, string no )
				{
				dType = type;
				tNo   = no;
				}

			/// <summary>
			/// Name and description are joined with " - ".
			/// </summary>
			public string DocType => $"{BaseDocType.GetDocumentName( dType )} - {BaseDocType.GetDocumentDescription( dType )}";
			public string typeNo  => tNo;
			}
		}
	}
