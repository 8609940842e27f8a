using UnityEngine;

/// <summary>
/// On the runner's model: turns on its lane-change particles at each lane change, and blinks the
/// model while the runner is invincible.
/// </summary>
public class SwitchLaneParticleTurner : MonoBehaviour
{
    private const float blinkInterval = 0.1f;
    private bool blinking;
    private float blinkTime;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_START_BLINK);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_END_BLINK);
    }

    void OnSwitchLeft()
    {
        PlayParticles();
    }

    void OnSwitchRight()
    {
        PlayParticles();
    }

    void PlayParticles()
    {
        if (!enabled)
        {
            return;
        }
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
        {
            particle.Play();
        }
    }

    public void StartBlink()
    {
        if (!enabled)
        {
            return;
        }
        blinking = true;
        blinkTime = 0;
    }

    public void EndBlink()
    {
        blinking = false;
        ShowModel(true);
    }

    void Update()
    {
        if (blinking)
        {
            blinkTime += Time.deltaTime;
            ShowModel((int)(blinkTime / blinkInterval) % 2 == 1);
        }
    }

    /// <summary>
    /// A model going back to the pool stops blinking, so it comes out of the pool shown.
    /// </summary>
    void OnDisable()
    {
        EndBlink();
    }

    void ShowModel(bool show)
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
        {
            r.enabled = show;
        }
    }
}
