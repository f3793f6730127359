using System;
using obveza.Ufebs;
using obveza.Ufebs.Enums;

namespace syvelio.Ufebs
{
	/// <summary>
	/// Представляет любой тип ответа.
	/// </summary>
	public class ResponseStr : AResponseStr
	{
		/// <summary>
		/// Устанавливает для свойства<br/>
		/// <see cref="obveza.Ufebs.AResponseStr.Response"/><br/>
		/// значение в виде строки по умолчанию.
		/// </summary>
		protected override void SetDefault()
		{
			// A null field formats as an empty field in Response.
			this.stgName = RespStgName.DocResponse;
			this.edType = DocTypes.Unknown;
			this.key = this.edNo =  this.edDate =
				this.edAuthor = this.insTime = this.state = null;
			this.fileName = null;
		}
		
		/// <summary>
		/// Ответ в виде строкового представления:<br/>
		/// ResponseStr::1*ReceiverKey*ResponseType*EDNo*EDDate*EDAuthor*InsTime*State*FileName<br/>
		/// ReceiverKey   = fItm_ID_main.dat+fItm_ID.dat - индексовый файл<br/>
		/// ResponseType  = тип ответа     fld_SL[fld_type]<br/>
		/// EDNo          = номер ЭС       fld_SL[fld_id]<br/>
		/// EDDate        = дата ЭС        fld_SL[fld_date]<br/>
		/// EDAuthor      = автор ЭС       fld_SL[fld_author]<br/>
		/// InsTime       = время создания fld_SL[fld_ins_time]<br/>
		/// State          = состояние     fld_SL[fld_state]<br/>
		/// FileName      = имя xml-файла  fld_SL[fld_file_name]<br/>
		/// </summary>
		public override string Response
		{
			get
			{
				// Nine '*'-separated fields; the enums are written as their integer values.
				// Example: stgName 1, key K, edType 501, EDNo 7 with the rest null gives
				// "1*K*501*7*****".
				return string.Format(
					"{0}*{1}*{2}*{3}*{4}*{5}*{6}*{7}*{8}",
					(int)this.stgName,
					this.key,
					(int)this.edType,
					this.edNo,
					this.edDate,
					this.edAuthor,
					this.insTime,
					this.state,
					this.fileName
					);
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					// Needs at least nine fields, otherwise indexing throws. A non-integer type
					// field throws FormatException. A value containing '*' shifts every later
					// field.
					string[] arrResp = value.Split('*');
					this.stgName = RespStgName.DocResponse;
					// Only "2" selects UfebsReplyCompose. Any other first field yields
					// DocResponse.
					if (arrResp[0] == "2")
						this.stgName = RespStgName.UfebsReplyCompose;
					this.key = arrResp[1];
					this.edType = (DocTypes)Convert.ToInt32(arrResp[2]);
					this.edNo = arrResp[3];
					this.edDate = arrResp[4];
					this.edAuthor = arrResp[5];
					this.insTime = arrResp[6];
					this.state = arrResp[7];
					this.fileName = arrResp[8];
				}
				else
				{
					SetDefault();
				}
			}
		}
	}
}
