/*
 * While the player is flying, copies the flight energy from the player's FlightStatus into the
 * alpha of the cut-off blend modifier on every frame. At other times the alpha is left as it was.
 */
using UnityEngine;

public class FlyEnergyUI : MonoBehaviour
{
    private IconCutOffBlendModifier modifier;
    private FlightStatus flightStatus;
    // Use this for initialization
    void Start()
    {
        modifier = GetComponent<IconCutOffBlendModifier>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.sharedPlayer() != null && Player.sharedPlayer().isFlight)
        {
            // FlightStatus is fetched on the first flying frame and reused after that.
            if (flightStatus == null)
            {
                flightStatus = Player.sharedPlayer().GetComponent<FlightStatus>();
            }
            modifier.alpha = flightStatus.GetFlightEnergy();
        }
    }
}
