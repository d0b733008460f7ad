/*
 * Activates a given window object; Awake makes the last-woken instance the static one.
 */
using UnityEngine;

public class WindowManager : MonoBehaviour
{
    public static WindowManager instance;

    private void Awake()
    {
        instance = this;
    }

    public void OpenWindow(GameObject window)
    {
        window.SetActive(true);
    }
}
