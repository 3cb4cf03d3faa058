/*
 * Shows one of three indicators for rewarded-ad availability: no connection, loading, or ready.
 * Update polls reachability and ads_manager every frame, and the st setter swaps the objects only
 * when the state changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class rewardIsReadyChecker : MonoBehaviour {
    public Button bt;
    public GameObject normal;
    public GameObject loading;
    public GameObject wifi;
    /// <summary>
    /// Starts as noWifi, the first enum value, so a first noWifi reading switches no objects.
    /// </summary>
    state _st;

    public enum state
    {
        noWifi,
        ready,
        loading
    };
    state st
    {
        get { return _st; }
        set {
            // Skipping unchanged values keeps SetActive from being called on every frame.
            if (value != _st)
            {
                _st = value;
            
                switch (value)
                {
                    case state.loading:
                        wifi.SetActive(false);
                        loading.SetActive(true);
                        normal.SetActive(false);

                        break;
                    case state.noWifi:
                        wifi.SetActive(true);
                        loading.SetActive(false);
                        normal.SetActive(false);

                        break;
                    case state.ready:
                        wifi.SetActive(false);
                        loading.SetActive(false);
                        normal.SetActive(true);

                        break;
                }

            }
        }
    }

    void Update()
    {
        // Reachability is checked first, so ad readiness is not queried while there is no
        // connection.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            st = state.noWifi;
        }
        else if (ads_manager.rewardAdsIsReady())
        {
            st = state.ready;
        }
        else
        {
            st = state.loading;
        }
    }
}
