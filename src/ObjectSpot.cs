/*
 * Each time it is enabled, calls the pool with this object's position.
 */
using UnityEngine;

public class ObjectSpot : MonoBehaviour
{
    [SerializeField]
    PoolManager _pool;
    
    void OnEnable()
        {
            _pool.Pool(transform.position);
        }
}
