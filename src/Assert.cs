using UnityEngine;

// Internal, so the tests' own Assert (xunit) is not shadowed by this one.
internal class Assert {
	public static void assertEquals(string msg, object expected, object actual) {
		if (!expected.Equals(actual)) {
			Debug.LogError("assertion failed with msg " + msg + " expected " + expected + " but actual " + actual);
		}
	}
}
