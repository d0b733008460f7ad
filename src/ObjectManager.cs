/*
 * On each enable, picks a random string from _orders and reads its first three characters, one per
 * index, showing the obstacle for 'a', the ramp for 'b' or the high obstacle for 'c'.
 */
using UnityEngine;

public class ObjectManager : MonoBehaviour
{
    [SerializeField]
    GameObject[] _obstacle;
    [SerializeField]
    GameObject[] _ramp;
    [SerializeField]
    GameObject[] _hiObstacle;
    [SerializeField]
    string[] _orders;
    [SerializeField]
    string ID;

    void OnEnable()
    {
        // Integer Random.Range excludes its maximum, so any entry can be chosen; each entry needs
        // at least three characters.
        var index = Random.Range(0, _orders.Length);
        ID = _orders[index];

        // All three kinds are hidden first so that, at each index, at most one stays visible.
        for (int i = 0; i < 3; i++)
        {
            _obstacle[i].SetActive(false);
            _ramp[i].SetActive(false);
            _hiObstacle[i].SetActive(false);
        }


        for (int i = 0; i < 3; i++)
        {
            float z = Random.Range(-3, 4);

            if (ID[i].ToString().Equals("a")) _obstacle[i].SetActive(true);
            if (ID[i].ToString().Equals("b")) _ramp[i].SetActive(true);
            if (ID[i].ToString().Equals("c")) _hiObstacle[i].SetActive(true);

            _hiObstacle[i].transform.SetLocalZ(0);
        }
    }
}
