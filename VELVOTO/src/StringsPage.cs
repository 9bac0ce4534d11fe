/*
 * One language's strings, in the same order as StringTable.keys, plus the Font used to show them.
 */
using UnityEngine;
using System;

[Serializable]
public class StringsPage{
	public Font Font;
	public string name;
	public string[] strings;
	public StringsPage(string name, int stringsCount)
	{
		this.name = name;
		this.strings = new string[stringsCount];
	}
}
