/*
 * Starts OneSignal push notifications on scene start with two identifiers and a
 * notification-opened handler that does nothing.
 */
using UnityEngine;
using OneSignalPush.MiniJSON;

public class OneSignalConfig : MonoBehaviour {

    // Use this for initialization
    void Start () {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER")
        .HandleNotificationOpened(HandleNotificationOpened)
        .EndInit();
    }

    static void HandleNotificationOpened(OSNotificationOpenedResult result) { }
}
