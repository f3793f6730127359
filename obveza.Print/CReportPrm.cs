/*
 * Keeps the current report's page setup in static properties and stores one setup per report id in
 * a text file. init(path) resets the defaults and loads that file into a shared
 * CReportPrmCollection. Once ReportId is set, getPrm copies that id's stored setup into the
 * properties, and setPrm writes them back as one '#'-separated string. save rewrites the whole
 * file from the collection, so init(path) must run first to create the collection and record the
 * file name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace obveza.Print
{
	public static class CReportPrm
	{
		internal static string 		ReportId { private get; set; }

		//Поля, где печатаются верхнии и нижний колонтитулы
		internal static int 		Top { get; set; } 
		internal static int 		Bottom { get; set; } 
		internal static int 		Left { get; set; } 
		internal static int 		Right { get; set; }
		
		//Если TRUE, колонтитулы печатаются для четных/нечетных страниц без искажений
		//	Т.е. колонтитулы 1-й страницы не искажаються
		//		колонтитулы 2-й страницы отражаются зеркально 
		//		справа-налево и расположени по правому/левому полю.
		//		ATT: Верхний и нижний колонтитулы отражаются зеркально
		internal static bool 		MirrorFields { get; set; }
		
		internal static float 	    FontSize { get; set; } = 10.0F;
		internal static Font 		Font { get; set; } = new Font("Courier new", FontSize);
		internal static string      ReportName { get; set; }
		internal static string      FragmentName { get; set; }
		internal static bool        HasFragments { get; set; }

		internal static PageFormat 		PageFormat { get; set; } = PageFormat.pf_A4;
		internal static PageOrientation PageOrientation { get; set; } = PageOrientation.po_port;

		internal static string[] 	Title { get; set; }
		internal static string[] 	PageTitle { get; set; }
		internal static string[] 	PageFooter { get; set; }
		internal static string[] 	Footer { get; set; }	
		
		/// <summary>
		/// Returns one less than the line count, or 0 when there are no lines. For example, three
		/// title lines give 2, and a single line also gives 0. The three counters below follow the
		/// same rule.
		/// </summary>
		internal static int TitleCount 		
		{
		    get
		    {
			    if (Title.Length == 0)
				    return 0;
			    return Title.Length - 1;
			}
		}
			
		internal static int PageTitleCount 	 
		{
		    get
		    {
			    if (PageTitle.Length == 0)
				    return 0;
			    return PageTitle.Length - 1;
            }
        }
		
		internal static int PageFooterCount 	
		{
		    get
		    {
			    if (PageFooter.Length == 0)
				    return 0;
			    return PageFooter.Length - 1;
            }
        }
			
		internal static int FooterCount 		
		{
		    get
		    {
			    if (Footer.Length == 0)
				    return 0;
			    return Footer.Length - 1;
			}
		}
			
		/// <summary>
		/// Restores the defaults without touching the stored collection. FontSize is reset before
		/// Font because the font is built from it, and all four text arrays share one empty array.
		/// </summary>
		internal static void init() //Инициализация библиотеки
		{
		    ReportId = "";
		    FontSize = 10.0F;
            Font = new Font("Courier new", FontSize);
			Right = Left = Bottom = Top = CPrm.MinOffset;  
			PageFormat = PageFormat.pf_A4;
		    PageOrientation = PageOrientation.po_port;
		    HasFragments = false;
		    string[] sa = new string[0];
		    Footer = sa;
		    PageFooter = sa;
		    PageTitle = sa;
		    Title = sa;
        }
		
		/// <summary>
		/// Created once and kept across later init(path) calls; getPrm, setPrm and save all rely on
		/// it.
		/// </summary>
		private static CReportPrmCollection rpc = null;
		private static string cfgFileName = null;
		internal static void init( string pCfgFileName )
		{
            init();

		    if (rpc == null)
		        rpc = new CReportPrmCollection();
            // If the file is missing, entries already in the collection stay. If it exists,
            // Deserialize clears them and loads the file.
            if (File.Exists(pCfgFileName))
                using (System.IO.FileStream fs = new System.IO.FileStream(pCfgFileName, System.IO.FileMode.OpenOrCreate))
                {
                    rpc.Deserialize(fs);
                }
		    cfgFileName = pCfgFileName;
		}
			
		internal static ErrCodes getPrm()
		{
            //Выбор параметров печати для отчета определенного типа
            string p = rpc[ReportId];
		    // A report id with no stored entry keeps the current values and still returns
		    // E_SUCCESS.
		    if (p != null)
		    {
		        try
		        {
		            // The expected layout is font name#size#style#left#top#right#bottom#page
		            // format#orientation, as setPrm writes it, e.g. Courier
		            // New#10#Regular#5#5#5#5#pf_A4#po_port. Numbers are parsed with the current
		            // culture, as String.Format wrote them.
		            string[] sa = p.Split('#');
		            FontSize = (float) Convert.ToDouble(sa[1]);
		            FontStyle e = (FontStyle) Enum.Parse(typeof(FontStyle), sa[2]);
		            Font = new Font(sa[0], FontSize, e);
		            Left = Convert.ToInt32(sa[3]);
		            Top = Convert.ToInt32(sa[4]);
		            Right = Convert.ToInt32(sa[5]);
		            Bottom = Convert.ToInt32(sa[6]);
		            PageFormat = (PageFormat) Enum.Parse(typeof(PageFormat), sa[7]);
		            PageOrientation = (PageOrientation) Enum.Parse(typeof(PageOrientation), sa[8]);
                }
		        catch (Exception)
		        {
		            // A short or malformed entry ends here, and fields assigned before the failing
		            // one keep their new values.
		            return ErrCodes.E_ERROR;
		        }
		    }	
            return ErrCodes.E_SUCCESS;
        }
			
		internal static ErrCodes setPrm()
		{
            //Установка параметров печати для отчета определенного типа
            String p = String.Format( "{0}#{1}#{2}#{3}#{4}#{5}#{6}#{7}#{8}",
		           Font.Name, 
			       Font.Size, 
			       Font.Style, 
			       Left, 
			       Top, 
			       Right, 
			       Bottom, 
			       PageFormat.ToString(), 
			       PageOrientation.ToString()); 
		    // Stored under the current ReportId, replacing any earlier entry; nothing reaches disk
		    // until save.
		    rpc[ReportId] = p;
            return ErrCodes.E_SUCCESS;
        }
		
		internal static ErrCodes save()
		{
            // FileMode.Create truncates the file, so it ends up holding exactly the collection's
            // entries.
            using (System.IO.FileStream fs = new System.IO.FileStream(cfgFileName, System.IO.FileMode.Create))
            {
                rpc.Serialize(fs);
            }
            return ErrCodes.E_SUCCESS;
        }
	}

    public class CReportPrmCollection : DictionaryBase  
    {
        /// <summary>
        /// Reading a missing key gives null instead of throwing. Assigning null removes the key,
        /// and any other value adds or replaces it.
        /// </summary>
        public string this[ string key ]  
        {
            get  
            {
                if( this.Dictionary.Contains( key ) ) 
                {
                    return (string)this.Dictionary[ key ];
                }
                else
                {
                    return null;
                }
            }
            set  
            {
                if( this.Dictionary.Contains( key ) )  
                {
                    if (value == null)
                        this.Dictionary.Remove( key );
                    else
                        this.Dictionary[ key ] = value;
                }
                else  
                {
                    if (value != null)
                        this.Dictionary.Add( key, value );
                }
            }
        }

        public void Serialize(Stream s)
        {
 		    StreamWriter sw = new StreamWriter(s);
		    
            foreach(DictionaryEntry i in Dictionary ) 
			{
				// Writes one key$value pair per line, the format Deserialize reads.
				sw.WriteLine("{0}${1}", i.Key, i.Value);
			}
		    // Closing the writer also closes the stream passed in.
		    sw.Close();
	    }
		
        public void Deserialize(Stream s)
        {
		    string readStr = null;
		    string[] sa;
		    char[] delimitrs = new char[] {'$'};
		   
		    this.Dictionary.Clear();
		    
            StreamReader sr = new StreamReader(s);		    

            while( (readStr = sr.ReadLine() ) != null) 
            {
		        sa = readStr.Split(delimitrs);
		        // Lines that don't split into exactly two parts, such as a key or value containing
		        // '$', are skipped. A repeated key keeps its last value.
		        if (sa.Length == 2)
			        this.Dictionary[ sa[0] ] = sa[1];
		    }
		    sr.Close();					
		}
	}
}
