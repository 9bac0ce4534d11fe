using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class FileSearch {

	public static List<string> DirSearch(string sDir, string searchPattern) 
	{
		List<string> list = new List<string>();
		// The directory's own files first; the overload below adds those of its subdirectories.
		list.AddRange(Directory.GetFiles(sDir, searchPattern));
		DirSearch (sDir, searchPattern, list);
		return list;

	}

	/// <summary>
	/// Adds to and returns currentList the files below sDir, not sDir's own. Each subdirectory's
	/// files are listed before descending into it, giving depth-first order.
	/// </summary>
	public static List<string> DirSearch(string sDir, string searchPattern, List<string> currentList) 
	{
		foreach (string d in Directory.GetDirectories(sDir)) 
		{
			foreach (string f in Directory.GetFiles(d, searchPattern)) 
			{
			        currentList.Add(f);
			}
			DirSearch(d, searchPattern, currentList);
		}
		return currentList;
	}

}
