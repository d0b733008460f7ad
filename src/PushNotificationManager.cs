using UnityEngine;

/// <summary>
/// Placeholder for the push notification service; it schedules nothing.
/// </summary>
public class PushNotificationManager : MonoBehaviour
{
}
