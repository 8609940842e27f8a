using UnityEngine;

public static class ParticleHelper {
	// Restarts every particle system under obj from the beginning, as a pooled effect is reused.
	public static void ResetAllParticles(this GameObject obj) {
		foreach (ParticleSystem particle in obj.GetComponentsInChildren<ParticleSystem>()) {
			particle.Stop();
			particle.Clear();
			particle.Play();
		}
	}
}
