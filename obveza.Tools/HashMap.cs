/*
 * AHashCalculator is the pluggable hash function passed to DataSerializer. HashMap keeps byte
 * arrays per path as Base64 strings inside a HashMapData tree. Load and Save move that tree to and
 * from one file through DataSerializer using the same calculator.
 */
using System;
using System.IO;
using System.Reflection;

namespace obveza.Tools
{
    public abstract class AHashCalculator
    {
        public abstract byte[] calculateHash(byte[] data);
    }

    public class HashMap
    {
        private readonly HashMapData Data;
        private readonly string HashFileName;

        /// <summary>
        /// A non-empty full path wins. Otherwise hashesFileName is placed in the entry assembly's
        /// directory.
        /// </summary>
        public HashMap(string fullHashesFileName, string hashesFileName, AHashCalculator hashCalculator)
        {
            Data = new HashMapData(hashCalculator);
            if (String.IsNullOrEmpty(fullHashesFileName))
                HashFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), hashesFileName);
            else
                HashFileName = fullHashesFileName;
        }
        public HashMap(string hashesFileName, AHashCalculator hashCalculator)
        {
            Data = new HashMapData(hashCalculator);
            HashFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), hashesFileName);
        }

        public byte[] this[string path]
        {
            get
            {
                string s = Data[path];
                // A path with no stored value yields null.
                return s != null ? Convert.FromBase64String(s) : null;
            }

            set
            {
                // Assigning null stores null for the path instead of Base64 text.
                string s = value == null ? null : Convert.ToBase64String(value);
                Data[path] = s;
            }
        }

        public bool IsEmpty { get { return Data.Empty; } }
        public string[] GetNames(string path)
        {
            return Data.GetNames(path);
        }

        public void Save()
        {
            Data.Save(HashFileName);
        }

        public void Load()
        {
            Data.Load(HashFileName);
        }
    }

    internal class HashMapData : DataTreeObject
    {
        private readonly AHashCalculator HashCalculator;
        /// <summary>
        /// The tree root is named "HashMap". Each Save or Load builds a fresh serializer around the
        /// calculator given at construction.
        /// </summary>
        internal HashMapData(AHashCalculator hash_calculator) : base("HashMap")
        {
            HashCalculator = hash_calculator;
        }

        internal void Save(string filename)
        {
            DataSerializer ser = new DataSerializer(HashCalculator);
            ser.Save(filename, this);
        }
        internal void Load(string filename)
        {
            DataSerializer ser = new DataSerializer(HashCalculator);
            ser.Load(filename, this);
        }
    }
}
