using UnityEngine;

/// <summary>
/// Reuses a fixed set of objects in turn; re-activating one lets its OnEnable roll it anew.
/// </summary>
public class PoolManager : MonoBehaviour
{
    [SerializeField] private GameObject[] _objects;

    private int _next;

    public void Pool(Vector3 pos)
    {
        GameObject obj = _objects[_next];
        _next = (_next + 1) % _objects.Length;
        if (obj.activeSelf) obj.SetActive(false);
        obj.transform.position = pos;
        obj.SetActive(true);
    }

    public void DisableAll()
    {
        for (int i = 0; i < _objects.Length; i++)
        {
            _objects[i].SetActive(false);
        }
    }
}
