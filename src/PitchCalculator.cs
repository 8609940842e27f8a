using UnityEngine;

public class PitchCalculator {
	// One semitone up per step: step 12 is an octave, twice the base pitch.
	public static float calculatePitch(int step) {
		return Mathf.Pow(2f, step / 12f);
	}
}
