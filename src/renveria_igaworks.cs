using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IgaworksUnityAOS;

public class renveria_igaworks : MonoBehaviour {

    // Use this for initialization
    IEnumerator Start () {
        // Waits one frame before initializing the plugin.
        yield return null;
        IgaworksUnityPluginAOS.InitPlugin();

        // The Adbrix user id is the device's unique identifier.
        IgaworksUnityPluginAOS.Common.setUserId(SystemInfo.deviceUniqueIdentifier);

        //팝업배너
        IgaworksUnityPluginAOS.LiveOps.requestPopupResource();
        // Popup resources are requested just before the popup is asked to show.
        IgaworksUnityPluginAOS.LiveOps.showPopUp("noticebanner");
    }

    void LiveOpsPluginIOS_liveOpsPopupGetPopupsResponded()
    {
        LiveOpsPluginIOS.LiveOpsPopupShowPopups("noticebanner");
    }
    /// <summary>
    ///igaworks  purchase  :  구매 이벤트를 triggering**합니다.
    /// </summary>
    public static void adbrixPurchase(string orderId, string productId, string productName, double price, int quantity, string currency, string category)
    {
        // Forwards the purchase unchanged to Adbrix.
        IgaworksUnityPluginAOS.Adbrix.purchase(orderId, productId, productName, price, quantity, currency, category);

    }
    /// <summary>
    /// igaworks  firstTimeExperience  :  이 메서드는 AppInit과 함께 app store 설치 후 단 한번만 호출 할 수 있습니다.
    /// </summary>
    public static void firstTimeExperience(string code)
    {
        // Logged before forwarding so each call shows in the log.
        Debug.Log("## firstTimeExperience : " + code);
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(code);

    }
    /// <summary>
    ///igaworks  retention  :  retention 이 발생하는 범위 안에서 여러 번 호출 될 수 있습니다. 사용자가 앱을 재실행 할 때 마다(Event 유저리텐션), 사용자가 특정 이벤트를 발생할 때 마다(Event CRM)호출 될 수 있는 메서드입니다.
    /// </summary>
    public static void retention(string code)
    {
        Debug.Log("## retention : " + code);
        IgaworksUnityPluginAOS.Adbrix.retention(code);

    }
}
