using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers a revive after a crash (its Yes button calls GameManager.Revive); when the countdown
/// runs out, or its No button is pressed, the run ends.
/// </summary>
public class ReviveWindow : MonoBehaviour
{
    public static ReviveWindow instance;

    [SerializeField] private Text _countdownText;
    [SerializeField] private float _seconds = 5;

    private float _time;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        _time = _seconds;
        ShowTime();
    }

    private void Update()
    {
        // Real time, so a paused or sped-up game counts alike.
        _time -= Time.unscaledDeltaTime;
        if (_time <= 0)
        {
            Quit();
            return;
        }
        ShowTime();
    }

    private void ShowTime()
    {
        _countdownText.text = string.Empty + (int)System.Math.Ceiling(_time);
    }

    public void Quit()
    {
        gameObject.SetActive(false);
        GameManager.instance.GameOver();
    }
}
