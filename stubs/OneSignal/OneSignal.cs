// Stand-in for the OneSignal push-notification SDK: no server; EndInit records the settings and logs a line.
using UnityEngine;

public class OneSignal
{
    public enum LOG_LEVEL { NONE, FATAL, ERROR, WARN, INFO, DEBUG, VERBOSE }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static string AppId, GoogleProjectNumber;
    public static NotificationOpened NotificationOpenedHandler;
    public static bool Started;

    public static UnityBuilder StartInit(string appID, string googleProjectNumber)
    {
        return new UnityBuilder { appID = appID, googleProjectNumber = googleProjectNumber };
    }

    public class UnityBuilder
    {
        internal string appID, googleProjectNumber;
        internal NotificationOpened notificationOpened;

        public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
        {
            notificationOpened = handler;
            return this;
        }

        public void EndInit()
        {
            AppId = appID;
            GoogleProjectNumber = googleProjectNumber;
            NotificationOpenedHandler = notificationOpened;
            Started = true;
            Debug.Log("push notifications started for " + appID);
        }
    }
}

public class OSNotificationOpenedResult { }

// OneSignalConfig imports this namespace; nothing in it is used.
namespace OneSignalPush.MiniJSON
{
    public static class Json { }
}
