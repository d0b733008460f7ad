using UnityEngine;

/// <summary>
/// Holds prefab sets for obstacles, ramps and buildings on each side.
/// </summary>
public class Road : MonoBehaviour
{

    public Transform _extender;

    [SerializeField]
    GameObject[] _obstacle, _ramp, _buildingLeft, _buildingRight;

    [SerializeField]
    bool _initialRoad;

    float _time;
}
