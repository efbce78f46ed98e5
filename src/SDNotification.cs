/// <summary>
/// The kind of a local notification.
/// </summary>
public enum SDNotification {
}
