/*
 * Static, stateless helpers that turn objects into DataContract XML strings and back, encode int
 * lists as pipe-terminated text and back, and check a Saver list for an ID. Serialize and
 * Deserialize<T> pair up through UTF-8 XML, and ConvertIntListToString and ConvertStringToIntList
 * pair up through the trailing separator format.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    public class Utils
    {
        public static string Serialize(object obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {

                // The reader wraps the same stream; after the write, rewinding to position 0 lets
                // ReadToEnd return all of the XML.
                using (StreamReader reader = new StreamReader(stream))
                {
                    DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
                    serializer.WriteObject(stream, obj);
                    stream.Position = 0;
                    return reader.ReadToEnd();
                }

            }
        }

        public static T Deserialize<T>(string xmlString)
        {
            // Whitespace-only input returns default(T), which is null for reference types rather
            // than an exception.
            if (xmlString.Trim().Length == 0) return default(T);

            Stream stream = new MemoryStream();
            try
            {
                // UTF-8 bytes match the encoding DataContractSerializer writes in Serialize, so
                // its output round-trips.
                var data = System.Text.Encoding.UTF8.GetBytes(xmlString);
                stream.Write(data, 0, data.Length);
                stream.Position = 0;
                DataContractSerializer deserializer = new DataContractSerializer(typeof(T));
                return (T)deserializer.ReadObject(stream);
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }
        }

        /// <summary>
        /// Each element is followed by '|', so [3, 15] becomes "3|15|", and an empty list becomes
        /// an empty string.
        /// </summary>
        public static string ConvertIntListToString(List<int> list)
        {
            string str = string.Empty;
            for(int i = 0; i < list.Count; i++)
            {
                str += list[i] + "|";
            }

            return str;
        }

        public static List<int> ConvertStringToIntList(string str)
        {
            List<int> list = new List<int>();
           
            char[] separators = {'|'};

            string[] strArr = str.Split(separators);

            // The last piece is skipped because of the trailing separator: "3|15|" splits into
            // "3", "15" and "", giving [3, 15]; an empty string gives an empty list, and any
            // non-numeric piece makes int.Parse throw.
            for(int i = 0; i < strArr.Length-1; i++)
            {
                list.Add(int.Parse(strArr[i]));
            }

            return list;
        }

        /// <summary>
        /// Linear scan that returns true at the first Saver whose ID equals id.
        /// </summary>
        public static bool SaverContainsIndex(List<Saver> saveObjs, int id)
        {
            foreach(Saver s in saveObjs)
            {
                if(s.ID == id)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
