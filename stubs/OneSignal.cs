// Stand-in for the OneSignal push SDK, not the SDK: there is no push server here. It keeps what it
// is given, and no notification arrives.
public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

    public static OSInFocusDisplayOption inFocusDisplayType;
    public static string appId;
    public static NotificationOpened notificationOpened;

    public static Builder StartInit(string appId)
    {
        OneSignal.appId = appId;
        return new Builder();
    }

    public class Builder
    {
        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            notificationOpened = handler;
            return this;
        }

        public void EndInit() { }
    }
}

public class OSNotificationOpenedResult { }
