/*
 * Parses one item row of tag, index, name and description into typed fields, with the last two as
 * lists split from pipe-separated cells, and serves them back as strings through IGoogle2uRow by
 * position 0 to 3 or by column name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Google2u{
	[Serializable]
	public class itemDBRow : IGoogle2uRow
	{
 		public string _tag;
 		public int  _index; 
 		public List<string> _name = new List<string>();
 		public List<string> _des = new List<string>();


			public itemDBRow(string __ID, string __tag, string __index, string __name, string __des)
	{
		_tag= __tag.Trim();
		int n_index;
		// On a non-numeric cell only an error is logged and _index stays 0, so a failed parse
		// reads back the same as a stored 0.
		if (int.TryParse(__index, NumberStyles.Any, CultureInfo.InvariantCulture, out n_index))   
		{
			_index = n_index;
		}
		else
		{
			Debug.LogError("Failed To Convert _index string: " + __index + " to int");
		}
		// Split is called directly on each cell, so every cell argument must be non-null or a
		// NullReferenceException is thrown.
		string[] arr_name = __name.Split ("|".ToCharArray (),StringSplitOptions.RemoveEmptyEntries);
		for(int i = 0; i < arr_name.Length; i++)
		{
			_name.Add(arr_name[i].Trim ()); 
		}
		string[] arr_des = __des.Split ("|".ToCharArray (),StringSplitOptions.RemoveEmptyEntries);
		for(int i = 0; i < arr_des.Length; i++)
		{
			_des.Add(arr_des[i].Trim ()); 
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
		    switch(index) 
		    { 
				case 0: 
				returnVal = _tag.ToString(); 
				break; 
				case 1: 
				returnVal = _index.ToString(); 
				break; 
				case 2: 
				returnVal = string.Join("|", _name); 
				break; 
				case 3: 
				returnVal = string.Join("|", _des); 
				break; 
			}
			return returnVal;
		}

		public string GetStringData(string colID)
		{
		    string returnVal = string.Empty;
		    // Column names match exactly and case-sensitively; an unknown name such as "Name"
		    // returns an empty string.
		    switch(colID) 
		    { 
				case "tag": 
				returnVal = _tag.ToString(); 
				break; 
				case "index": 
				returnVal = _index.ToString(); 
				break; 
				case "name": 
				returnVal = string.Join("|", _name); 
				break; 
				case "des": 
				returnVal = string.Join("|", _des); 
				break; 
			}
		    return returnVal;
		}

		/// <summary>
		/// Builds one brace group per column in index order, for example "{tag : a} {index : 3}
		/// {name : x|y} {des : z} ".
		/// </summary>
		public override string ToString()
		{
		    string returnString = string.Empty;

				returnString = returnString + "{tag : "+ _tag.ToString() +"} ";
				returnString = returnString + "{index : "+ _index.ToString() +"} ";
				returnString = returnString + "{name : "+ string.Join("|", _name) +"} ";
				returnString = returnString + "{des : "+ string.Join("|", _des) +"} ";
		    return returnString;
		}
	
	}
}
