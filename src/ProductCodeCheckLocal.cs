/*
 * Checks codes against a fixed local list held in static state. Initialize builds the list minus
 * already-used codes, CheckCode consumes a valid one, and the used set is saved through UserData.
 * The callback runs synchronously with a ProductCodeCheck constant, or 25000 for a consumed code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProductCodeCheckLocal {
	private static List<string> codes = null;
	private static HashSet<string> codesUsed;
	private static bool initialized = false;

	public static HashSet<string> UsedCodes { 
		get 
		{ 
			return codesUsed; 
		} 
	}
	
	public static void Initialize (HashSet<string> usedCodes = null) 
	{
		// Kept by reference, so later additions also change the caller's set.
		codesUsed = usedCodes;

		codes = new List<string>();
		//Añadir código y quitar de códigos usados en la lista "codes"
		codes.Add ("fZsB");
		codes.Add ("IhjM");
		codes.Add ("ncqg");
		codes.Add ("gZfX");
		codes.Add ("hQBj");
		codes.Add ("scIq");
		codes.Add ("Bhcn");
		codes.Add ("ZjQs");
		codes.Add ("QXqg");
		codes.Add ("njfI");
		codes.Add ("MXcB");
		codes.Add ("glhZ");
		codes.Add ("fscq");
		codes.Add ("njQc");
		codes.Add ("BMgh");
		codes.Add ("Qnsg");
		codes.Add ("XZcq");
		codes.Add ("ljgM");
		codes.Add ("hcng");
		codes.Add ("ZhjQ");
		codes.Add ("nghB");
		codes.Add ("qZsM");
		codes.Add ("fhQX");
		codes.Add ("Icfs");
		if (codesUsed != null)
			foreach (string str in codesUsed)
				codes.Remove (str);

		initialized = true;
	}

	/// <summary>
	/// Call only after Initialize, since codes is null until then.
	/// </summary>
	public static void UpdateUsedCode (string code) {
		if (codesUsed == null)
			codesUsed = new HashSet<string> ();

		codesUsed.Add (code);
		codes.Remove (code);
	}

	public static void CheckCode (string code, Action<int> callback) {
		if (!initialized) {
			callback(ProductCodeCheck.NOT_INITIALIZED);
			return;
		}

		if (codesUsed == null)
			codesUsed = new HashSet<string> ();

		// A consumed code moves from codes to UsedCodes, so checking it again answers
		// ALREADY_USED_CODE (0).
		if (codes.Contains(code)) {
			codes.Remove(code);
			UsedCodes.Add(code);
			UserData.SaveUsedCode(UsedCodes);
			callback(25000);
		}
		else if (UsedCodes.Contains(code))
			callback (ProductCodeCheck.ALREADY_USED_CODE);
		else
			callback (ProductCodeCheck.INVALID_CODE);
	}
}
