/*
 * Works like ProductCodeCheckLocal but has its own static list, used set and initialized flag, so
 * a code used in one class never affects the other. Used codes are saved through
 * UserData.SaveRussianUsedCode. Initialize must run first: before it, CheckCode answers
 * NOT_INITIALIZED (-3), and UpdateUsedCode needs the list Initialize creates.
 */
using System;
using System.Collections.Generic;

public class RussianProductCodeCheckLocal
{
	private static List<string> codes = null;
	private static HashSet<string> codesUsed;
	private static bool initialized = false;
	
	public static HashSet<string> UsedCodes
	{ 
		get 
		{ 
			return codesUsed; 
		} 
	}
	
	public static void Initialize (HashSet<string> usedCodes = null) 
	{
		// Held by reference. A null argument stays null until UpdateUsedCode or CheckCode creates
		// a set.
		codesUsed = usedCodes;
		
		codes = new List<string>();
		//Añadir código y quitar de códigos usados en la lista "codes"
		codes.Add ("3IqlI3cM");
		codes.Add ("BMjqjhZ3");
		codes.Add ("IBXQlnhM");
		codes.Add ("MBjXQ3Zc");
		codes.Add ("QXMslIcl");
		codes.Add ("Xg3sjQgZ");
		codes.Add ("ZIchXjn3");
		codes.Add ("cBIQfgXZ");
		codes.Add ("fgMZhgIq");
		codes.Add ("g3cBsq3s");
		codes.Add ("hfBgX3XX");
		codes.Add ("jIfnBcQq");
		codes.Add ("lMZQnfj3");
		codes.Add ("nQ3QZsIs");
		codes.Add ("qZ3BslMX");
		codes.Add ("sQnZhqIs");
		codes.Add ("3hlMfIhX");
		codes.Add ("3jBlfQls");
		codes.Add ("BZMllQMh");
		codes.Add ("BlnZQlfM");
		codes.Add ("IMXgZncQ");
		codes.Add ("IfMhchBI");
		codes.Add ("M3Zjlhcf");
		codes.Add ("MQclnB3g");
		codes.Add ("QIcnMZqh");
		codes.Add ("QXBgIsnZ");
		codes.Add ("XBfnlX3Q");
		codes.Add ("XnqBqI3B");
		codes.Add ("Zg33hnBM");
		codes.Add ("ZcBQhfMq");
		codes.Add ("csglMs3c");
		codes.Add ("cqjnfXZI");
		codes.Add ("fBll3f3Z");
		codes.Add ("fqgQnIqQ");
		codes.Add ("gQfsnXs3");
		codes.Add ("gsglnZ3c");
		codes.Add ("hMsfjsZn");
		codes.Add ("hclsIQ3q");
		codes.Add ("j3Ifjslq");
		codes.Add ("jZ3B3MXj");
		codes.Add ("lXgfjXjQ");
		codes.Add ("lf3BnsnM");
		codes.Add ("nI3cqMfj");
		codes.Add ("ngnlZXqQ");
		codes.Add ("qhcgBBlj");
		codes.Add ("ql3lXn3h");
		codes.Add ("sjqMIqfQ");
		codes.Add ("snqMlZhg");
		codes.Add ("333BXIlg");
		// Removes every code already in the used set, so spent codes passed in stay out of the
		// valid list.
		if (codesUsed != null)
			foreach (string str in codesUsed)
				codes.Remove (str);
		
		initialized = true;
	}
	
	public static void UpdateUsedCode (string code)
	{
		if (codesUsed == null)
			codesUsed = new HashSet<string> ();
		
		codesUsed.Add (code);
		codes.Remove (code);
	}
	
	public static void CheckCode (string code, Action<int> callback)
	{
		if (!initialized)
		{
			callback(ProductCodeCheck.NOT_INITIALIZED);
			return;
		}

		if (codesUsed == null)
			codesUsed = new HashSet<string> ();
		
		// A valid code is removed, recorded, saved, and answered with 25000. Otherwise the answer
		// is 0 if the code was used before, or -1 if it was never listed.
		if (codes.Contains(code))
		{
			codes.Remove(code);
			UsedCodes.Add(code);
			UserData.SaveRussianUsedCode(UsedCodes);
			callback(25000);
		}
		else if (UsedCodes.Contains(code))
			callback (ProductCodeCheck.ALREADY_USED_CODE);
		else
			callback (ProductCodeCheck.INVALID_CODE);
	}
}
