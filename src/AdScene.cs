/*
 * On start, logs into game services, then either shows the consent panel or, if ad consent is
 * already set, starts ads and loads the next scene; each consent button stores its choice and then
 * follows that same path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdScene : MonoBehaviour
{
    public GameObject panelQ;
    public GameObject rB;


    private void Awake()
    {
        GameServices.Instance.LogIn();
        if (!Advertisements.Instance.UserConsentWasSet())
        {
            panelQ.SetActive(true);
        }
        else
        {
            panelQ.SetActive(false);
            StartCoroutine(StartAdsAndLoadMenu());

        }
    }

    public void Random()
    {
        // Stores consent as false; Relevant stores true.
        Advertisements.Instance.SetUserConsent(false);
        panelQ.SetActive(false);
        StartCoroutine(StartAdsAndLoadMenu());
    }
    public void Relevant()
    {
        Advertisements.Instance.SetUserConsent(true);
        panelQ.SetActive(false);
        StartCoroutine(StartAdsAndLoadMenu());
    }
    IEnumerator StartAdsAndLoadMenu()
    {
         
            rB.SetActive(true);
        Advertisements.Instance.Initialize();
        // Scene index 1 loads after a fixed two-second wait, whatever state the ads are in.
        yield return new WaitForSeconds(2f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
}
