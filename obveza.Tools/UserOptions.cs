/*
 * HashCalculator supplies hashes from Sign.HashProxy for DataSerializer. UserOptions keeps string
 * settings in a DataTreeObject addressed by "section/param" paths. It writes the settings to and
 * reads them from streams via DataSerializer with that calculator. Static helpers convert int
 * lists to and from comma-separated text.
 */
using System;
using System.Text;
using System.IO;

namespace obveza.Tools
{
    public class HashCalculator : AHashCalculator
    {
        public override byte[] calculateHash(byte[] data)
        {
            return Sign.HashProxy.HashMem(data);
        }
    }

    //класс для реализации реестра пользовательских настроек
    public class UserOptions
    {
        private readonly HashCalculator _hashCalculator = new HashCalculator();
        private readonly DataTreeObject _data = new DataTreeObject("UserOptions");


        public string this[string path]
        {
            get { return _data[path]; }
            set { _data[path] = value; }
        }
        public string Get(string strSection, string strParam, string strDefault)
        {
            // A missing or empty value falls back to strDefault.
            string result = this[strSection + "/" + strParam];
            return (result != null && result != "") ? result : strDefault;
        }
        public void Set(string strSection, string strParam, string strValue)
        {
            this[strSection + "/" + strParam] = strValue;
        }

        public MemoryStream Save()
        {
            MemoryStream ms = new MemoryStream();
            DataSerializer ser = new DataSerializer(_hashCalculator);
            ser.Save(ms, _data);
            // Rewound so the caller can read from the start. The caller owns and disposes the
            // stream.
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }

        public void Load(Stream s)
        {
            DataSerializer ser = new DataSerializer(_hashCalculator);
            // Reads into the existing tree rather than a new one.
            ser.Load(s, _data);
        }

        public static string MergeParamString(params int[] arrParam)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < arrParam.Length; i++)
            {
                if (i > 0)
                    result.Append(",");
                result.Append(Convert.ToString(arrParam[i], 10));
            }
            return result.ToString();
        }

        public static int[] ParseParamString(string strParam)
        {
            // Accepts comma, colon or semicolon, so "1; 2:3" gives [1, 2, 3]. An empty piece, as
            // from a trailing separator, or a non-numeric piece makes Convert throw. Null input
            // throws as well.
            char[] separators = { ',', ':', ';' };
            string[] arrParts = strParam.Split(separators);
            int[] result = new int[arrParts.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Convert.ToInt32(arrParts[i].Trim(), 10);
            return result;
        }
    }
}
