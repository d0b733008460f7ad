/*
 * On each enable, hides every listed object and then shows one picked at random.
 */
using UnityEngine;

public class ObjectEnabler : MonoBehaviour
{
    [SerializeField]
    GameObject[] _object;

    void OnEnable()
    {
        for (int i = 0; i < _object.Length; i++)
            _object[i].SetActive(false);

        var index = Random.Range(0, _object.Length);
        _object[index].SetActive(true);
    }
}
