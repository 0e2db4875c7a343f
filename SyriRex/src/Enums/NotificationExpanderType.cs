/*
 * Distinguishes warning from information styles for a notification expander.
 */
namespace SyriRex.Enums
{
    public enum NotificationExpanderType
    {
        Warning,
        Information
    }
}
