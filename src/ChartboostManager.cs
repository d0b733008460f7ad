using UnityEngine;

/// <summary>
/// Placeholder for the Chartboost ad service; ads go through AdsManager.
/// </summary>
public class ChartboostManager : MonoBehaviour
{
}
