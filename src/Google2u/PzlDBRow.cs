/*
 * Parses one row of tag, index and two pipe-separated hint columns into typed fields. It then
 * exposes them as strings through IGoogle2uRow, either by column position 0 to 3 or by column
 * name. List columns are rejoined with '|' on the way out, so a read returns the trimmed,
 * non-empty pieces rather than the raw cell text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Google2u{
	[Serializable]
	public class PzlDBRow : IGoogle2uRow
	{
 		public string _tag;
 		public int  _index; 
 		public List<string> _firstHint = new List<string>();
 		public List<string> _secondHint = new List<string>();


			public PzlDBRow(string __ID, string __tag, string __index, string __firstHint, string __secondHint)
	{
		_tag= __tag.Trim();
		int n_index;
		// Invariant culture keeps parsing independent of the device locale; on failure the error
		// is logged, _index keeps its default 0 and the row is still built.
		if (int.TryParse(__index, NumberStyles.Any, CultureInfo.InvariantCulture, out n_index))   
		{
			_index = n_index;
		}
		else
		{
			Debug.LogError("Failed To Convert _index string: " + __index + " to int");
		}
		// A piece made only of spaces survives the split and becomes an empty string after Trim,
		// so "a| |b" yields a, an empty string, and b.
		string[] arr_firstHint = __firstHint.Split ("|".ToCharArray (),StringSplitOptions.RemoveEmptyEntries);
		for(int i = 0; i < arr_firstHint.Length; i++)
		{
			_firstHint.Add(arr_firstHint[i].Trim ()); 
		}
		string[] arr_secondHint = __secondHint.Split ("|".ToCharArray (),StringSplitOptions.RemoveEmptyEntries);
		for(int i = 0; i < arr_secondHint.Length; i++)
		{
			_secondHint.Add(arr_secondHint[i].Trim ()); 
		}
		
	}
		//IGoogle2uRow functions
		public int Length 
		{ 
		    get { return 4; } 
		}   

		public string this[int i]
		{
		    get { return GetStringDataByIndex(i); }
		}
		
		public string GetStringDataByIndex(int index)
		{
		    string returnVal = string.Empty;
		    // Positions follow the column order behind Length 4; any other index returns an empty
		    // string.
		    switch(index) 
		    { 
				case 0: 
				returnVal = _tag.ToString(); 
				break; 
				case 1: 
				returnVal = _index.ToString(); 
				break; 
				case 2: 
				returnVal = string.Join("|", _firstHint); 
				break; 
				case 3: 
				returnVal = string.Join("|", _secondHint); 
				break; 
			}
			return returnVal;
		}

		public string GetStringData(string colID)
		{
		    string returnVal = string.Empty;
		    switch(colID) 
		    { 
				case "tag": 
				returnVal = _tag.ToString(); 
				break; 
				case "index": 
				returnVal = _index.ToString(); 
				break; 
				case "firstHint": 
				returnVal = string.Join("|", _firstHint); 
				break; 
				case "secondHint": 
				returnVal = string.Join("|", _secondHint); 
				break; 
			}
		    return returnVal;
		}

		public override string ToString()
		{
		    string returnString = string.Empty;

				returnString = returnString + "{tag : "+ _tag.ToString() +"} ";
				returnString = returnString + "{index : "+ _index.ToString() +"} ";
				returnString = returnString + "{firstHint : "+ string.Join("|", _firstHint) +"} ";
				returnString = returnString + "{secondHint : "+ string.Join("|", _secondHint) +"} ";
		    return returnString;
		}
	
	}
}
