/*
 * Declares a parameterless callback delegate and an internal bridge that loads by int sid.
 */
namespace TELVORIX
{
    public delegate void NotificationCallback();
    internal interface INotificationAdBridge
    {
        void LoadNotification(int sid);
    }
}
