/*
 * Deletes every stored PlayerPrefs key once, when this component starts.
 */
using UnityEngine;

public class ResetAll : MonoBehaviour
{
    void Start()
    {
        PlayerPrefs.DeleteAll();
    }

    void Update()
    {

    }
}
