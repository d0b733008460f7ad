using UnityEngine;

public class ResetAll : MonoBehaviour
{
    public ResetAll()
    {

    }
    void Start()
    {
        // Erases every PlayerPrefs key, not selected ones, whenever this scene starts.
        PlayerPrefs.DeleteAll();
    }

    void Update()
    {

    }
}
