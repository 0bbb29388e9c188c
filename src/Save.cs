/*
 * Holds game data in four string-keyed dictionaries, one for each value type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalmera{
	[System.Serializable]
	public sealed class Save{
		public Dictionary<string, int> intDictionary = new Dictionary<string, int>();
		public Dictionary<string, float> floatDictionary = new Dictionary<string, float>();
		public Dictionary<string, string> stringDictionary = new Dictionary<string, string>();
		public Dictionary<string, bool> boolDictionary = new Dictionary<string, bool>();
		
		/// <summary>
		/// Seeds each dictionary with one placeholder entry, so a new Save starts with none of them
		/// empty.
		/// </summary>
		public Save(){
			intDictionary.Add("intKey", 0);
			floatDictionary.Add("floatKey", 0);
			stringDictionary.Add("stringKey", "empty");
			boolDictionary.Add("boolKey", false);
		}
	}
}
