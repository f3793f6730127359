using System;
using System.IO;

namespace obveza.Print
{
	public struct CTagDsc
	{		
		//Структура, описывающая блок данных
		//
		//	Чтение и запись 
		//		ErrCodes WriteTag(BinaryWriter bw);
		//		ErrCodes ReadTag(BinaryReader br);
		//
		internal TagTypes Tag
		{
		    get;
		    set;
		}
 
		internal uint Line //Порядковый номер строки отчета в файле данных
		{
		    get; set;
		}
 	     
		internal uint BlockLen //Длина фрагмента отчета в строках
		{
		    get; set;
		}
 	     
		internal uint Pos //Позиция начала фрагмента в файле отчета
		{
		    get; set;
		}

		internal byte FragmentAmount //Количество вхождений фрагмента
		{
		    get; set;
		}

		internal string FragmentName //Имя фрагмента
		{
		    get; set;
		}

		public ErrCodes WriteTag(BinaryWriter bw)
		{
		    bw.Write((char)Tag);
		    bw.Write(Line);
		    bw.Write(BlockLen);
		    bw.Write(Pos);
		    // Only FRAGMENT tags carry the occurrence count and name, so readers must branch on
		    // the tag the same way.
		    if(Tag == TagTypes.FRAGMENT)
		    {
		        bw.Write(FragmentAmount);   
		        bw.Write(FragmentName);
            }
            bw.Write('\n');
		    bw.Flush();

		    return ErrCodes.E_SUCCESS;
		}
		
		public ErrCodes ReadTag(BinaryReader br)
		{
		    try
		    {
                // Field order and widths must match WriteTag exactly; the tag is read as a char
                // and the three uint fields as Int32 values of the same four bytes each.
                Tag = (TagTypes)br.ReadChar();
                Line = (uint)br.ReadInt32();
                BlockLen = (uint)br.ReadInt32();
                Pos = (uint)br.ReadInt32();
                if (Tag == TagTypes.FRAGMENT)
                {
                    FragmentAmount = br.ReadByte();
                    FragmentName = br.ReadString();
                }
                // Consumes the '\n' terminator written by WriteTag; a single byte is enough
                // because '\n' encodes to one byte in UTF-8.
                br.ReadByte();
 
                return ErrCodes.E_SUCCESS;
            }
		    catch (Exception)
		    {
		        return ErrCodes.E_NOTAG;
		    }	
		}		

    }
}
