// Stand-in for Prime31's Utils.logObject (prints an object, lists and dictionaries item by item) and its older namespace P31.
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			if (obj is IDictionary dict)
				foreach (DictionaryEntry e in dict)
					Debug.Log(e.Key + ": " + e.Value);
			else if (obj is IEnumerable list && !(obj is string))
				foreach (object item in list)
					Debug.Log(item);
			else
				Debug.Log(obj);
		}
	}
}

// The game's splash screen still says `using P31;`.
namespace P31 { }
