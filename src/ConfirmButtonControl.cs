/*
 * Each frame while the down panel is up, shows the confirm button and price label when cards are
 * selected and hides them when none are; while the panel is down they stay unchanged.
 */
using UnityEngine;
public class ConfirmButtonControl : MonoBehaviour
{
    private GameObject confirmButton;
    private GameObject priceLabel;
    private bool downloadPanelStuats;
    DownPanelControl downPanel;
    void Start()
    {
        confirmButton = transform.GetChild(0).GetChild(1).gameObject;
        priceLabel = transform.GetChild(0).GetChild(3).GetChild(0).gameObject;

        downPanel = transform.GetComponent<DownPanelControl>();
    }

    void Update()
    {
        // The activeSelf checks make each switch happen once instead of every frame.
        if (GeneralControler.selectCards.Count == 0 && confirmButton.activeSelf && downPanel.active)
        {
            confirmButton.SetActive(false);
            priceLabel.SetActive(false);
        }
        else if (GeneralControler.selectCards.Count > 0 && !confirmButton.activeSelf && downPanel.active)
        {
            confirmButton.SetActive(true);
            priceLabel.SetActive(true);
            
        }
        
    }

   
    
}
