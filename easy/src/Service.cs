/*
 * Shows either the service panel or the notice popup, depending on the flag that ServiceInfo
 * loads, then counts ticks on two check boxes. Start loads the file before deciding, and Onflag
 * lets SetGameService choose only once. A stored true flag starts Count at 2. Otherwise both
 * SetCheckL and SetCheckR must be called, and the call that reaches 2 hides the panel, shows the
 * popup, and sets and saves the flag.
 */
using UnityEngine;

public class Service : MonoBehaviour
{
    public GameObject ServiceObj;
    public ServiceInfo ServiceXml;
    public GameObject LCheck,RCheck;
    public Collider LCheckCol, RCheckCol;
    int Count;
    bool Onflag;

    public GameObject AlimPopUp;

    void Start()
    {
        ServiceXml.LoadXML();
        SetGameService();
    }

    public void SetGameService()
    {
        if (ServiceXml.GetServiceflag() == true && Onflag == false)
        {
            Onflag = true;
            Count = 2;
            ServiceObj.SetActive(false);
            AlimPopUp.SetActive(true);
        } else if (ServiceXml.GetServiceflag() == false && Onflag == false)
        {
            Onflag = true;
            Count = 0;
            AlimPopUp.SetActive(false);

            ServiceObj.SetActive(true);


        }
    }

    public void SetCheckL()
    {
        Count ++;
        LCheckCol.enabled = false;
        LCheck.SetActive(true);
        // Each box disables its own collider, so it counts only once. Ticking both reaches 2,
        // sets the consent flag and saves it.
        if (Count >= 2)
        {
            ServiceObj.SetActive(false);
            AlimPopUp.SetActive(true);
            ServiceXml.SetServiceflag(true);
            ServiceXml.xmlSave();
        }
    }

    public void SetCheckR()
    {
        Count++;
        RCheckCol.enabled = false;
        RCheck.SetActive(true);
        if (Count >= 2)
        {
            ServiceObj.SetActive(false);
            AlimPopUp.SetActive(true);
            ServiceXml.SetServiceflag(true);
            ServiceXml.xmlSave();
        }
    }

    /// <summary>
    /// Reads 2 or more once both boxes are ticked, either now or from a flag saved in an earlier
    /// session.
    /// </summary>
    public int GetCount()
    {
        return Count;
    }

    void OffAlimPopUp()
    {
        Count ++;
        AlimPopUp.SetActive(false);
    }

    public void ServiceUrl()
    {
        Application.OpenURL("https://game.nanoo.so/FLIPFLIP/notice/2657");
    }
}
