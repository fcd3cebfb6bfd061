/*
 * Hides its own object at start and lets callers show the panel (playing its default animation) or
 * hide it.
 */
using UnityEngine;

public class RestorePurchase : MonoBehaviour {

	void Start () {
        gameObject.SetActive(false);
        panelAnim = iCloudPanel.GetComponent<Animation>();
    }
	
    public void ShowPanel(bool show){
        if(show){
            iCloudPanel.SetActive(show);
            panelAnim.Play();
            return;
        }
        iCloudPanel.SetActive(false);
    }

    public GameObject iCloudPanel;
    Animation panelAnim;
}
