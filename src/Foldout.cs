/*
 * Unity property attribute that only stores a group name and a foldEverything flag for a property
 * drawer to read.
 */
using UnityEngine;

public class FoldoutAttribute : PropertyAttribute
{
	public string name;
	public bool foldEverything;

	public FoldoutAttribute(string name, bool foldEverything = false)
	{
		this.foldEverything = foldEverything;
		this.name = name;
	}
}
