/// <summary>
/// Declares a one-argument callback, a status and permission enums.
/// </summary>
public delegate void EventHandlerDelegate(object param);
public enum CallBackStatus
{
    SUCCEED = 0,
    FAILURE = 1,
};
public enum OSNotificationPermission
{
    NotDetermined = 0,
    Denied = 1,
    Authorized = 2,
};
