// Stand-in for UnityScript's runtime library (UnityScript.Lang): only what the compiled scripts call.
using System.Collections;

namespace UnityScript.Lang {

	public class Array : ArrayList {
	}

	public static class UnityBuiltins {
		public static int parseInt(float value) { return (int)value; }
	}
}
