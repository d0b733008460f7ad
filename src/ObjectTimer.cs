/*
 * Disables its own game object once the set duration, counted from the last enable, has passed.
 */
using UnityEngine;

public class ObjectTimer : MonoBehaviour
{
    [SerializeField]
    private float _duration;
    private float _time;

    void OnEnable()
    {
        _time = 0;
    }

    void Update()
    {
        // Unscaled time keeps counting even when Time.timeScale is zero.
        _time += Time.unscaledDeltaTime;

        if (_time > _duration) gameObject.SetActive(false);
    }

    void OnDisable()
    {
        _time = 0;
        gameObject.SetActive(false);
    }
}
