// Stand-in for Prime31's Utils.logObject (prints an object, lists item by item) and its older namespace P31.
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			if (obj is IEnumerable list)
				foreach (object item in list)
					Debug.Log(item);
			else
				Debug.Log(obj);
		}
	}
}

// The game's splash screen still says `using P31;`.
namespace P31 { }
