/*
 * Holds one row with a single lang column, kept as a list parsed from a pipe-separated cell; the
 * constructor splits and trims the cell, and the IGoogle2uRow members read it back as one string
 * rejoined with '|'.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace Google2u{
	[Serializable]
	public class LangDBRow : IGoogle2uRow
	{
 		public List<string> _lang = new List<string>();


			public LangDBRow(string __ID, string __lang)
	{
		// Empty pieces are dropped before trimming, so "en | ko||ja" gives en, ko and ja, and
		// reads back later as "en|ko|ja".
		string[] arr_lang = __lang.Split ("|".ToCharArray (),StringSplitOptions.RemoveEmptyEntries);
		for(int i = 0; i < arr_lang.Length; i++)
		{
			_lang.Add(arr_lang[i].Trim ()); 
		}
		
	}
		//IGoogle2uRow functions
		public int Length 
		{ 
		    get { return 1; } 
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
				returnVal = string.Join("|", _lang); 
				break; 
			}
			return returnVal;
		}

		public string GetStringData(string colID)
		{
		    string returnVal = string.Empty;
		    switch(colID) 
		    { 
				case "lang": 
				returnVal = string.Join("|", _lang); 
				break; 
			}
		    return returnVal;
		}

		public override string ToString()
		{
		    string returnString = string.Empty;

				returnString = returnString + "{lang : "+ string.Join("|", _lang) +"} ";
		    return returnString;
		}
	
	}
}
