/*
 * Moves a single light object onto one of five fixed crystal positions when SetPress is called,
 * and hides it whenever the component is enabled.
 */
using UnityEngine;

public class Magic_CrystalControl : MonoBehaviour
{
    public GameObject LightObj;
    private Vector3[] Cry_pos = new Vector3[]
    {
        new Vector3(-448,-134,-290),
        new Vector3(-237,-82,-290),
        new Vector3(-12,-68,-290),
        new Vector3(219,-83,-290),
        new Vector3(426,-141,-290),
    };
    public void SetPress(int p)
    {
        // Toggling it off and then on reruns its enable logic, so the effect restarts even when
        // the same crystal is pressed twice; p must be 0 to 4.
        LightObj.SetActive(false);
        LightObj.SetActive(true);
        LightObj.transform.localPosition = Cry_pos[p];
    }
    private void OnEnable()
    {
        LightObj.SetActive(false);
    }
    void Update()
    {

    }
}
