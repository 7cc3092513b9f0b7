// Stand-in for UnityScript's runtime library (UnityScript.Lang): only what the compiled scripts call.
using System.Collections;

namespace UnityScript.Lang {

	public class Array : ArrayList {
	}

	public static class UnityBuiltins {
		public static int parseInt(float value) { return (int)value; }
	}

	public static class UnityRuntimeServices {
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }

		// Writes a changed value back to the collection; the scripts' values are references.
		public static void Update(IEnumerator enumerator, object newValue) {
		}
	}
}
