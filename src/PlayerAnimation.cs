/*
 * Copies the PlayerControl singleton's movement, swipe, jump, crouch, death and reverse flags,
 * plus GameManager's main-menu flag, into Animator parameters every frame. It also shows the
 * helmet while the player has one. The public methods play trick sounds, end a trick, open the
 * revive window and spawn pooled score popups. Go picks the helmet for the cached character and
 * leaves the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class PlayerAnimation : MonoBehaviour
{
    [SerializeField]
    Animator _anim;

    [SerializeField]
    GameObject _helmet;

    [SerializeField]
    GameObject[] _helmets;

    [SerializeField]
    InputManager _input;

    [SerializeField]
    PoolManager _score200;
    [SerializeField]
    PoolManager _score300;
    [SerializeField]
    private Transform _score3DPos;

    int _state;
    int _animPedal = 1;
    int _animLeft = 2;
    int _animRight = 3;
    int _animTransition = 4;

    void Start()
    {
        _state = PlayerControl.instance._xPos;
    }

    void Update()
    {
        PlayerControl player = PlayerControl.instance;

        _anim.SetFloat("MoveX", player._moveX);

        _anim.SetBool("Jumping", player._flagJumping);

        _anim.SetBool("Crouching", player._flagOnCrouch);

        _anim.SetBool("LeftSwipe", player._flagLeftSwipe);
        _anim.SetBool("RightSwipe", player._flagRightSwipe);
        _anim.SetBool("UpSwipe", player._flagUpSwipe);
        _anim.SetBool("DownSwipe", player._flagDownSwipe);

        _anim.SetBool("Dead", player._flagDead);
        _anim.SetBool("Reverse", player._flagReverse);

        _anim.SetBool("MainMenu", GameManager.instance._mainMenu);

        // Go can swap _helmet, so this toggles whichever helmet matches the current character.
        if (player._flagHelmet) _helmet.SetActive(true);
        else _helmet.SetActive(false);


    }

    public void SwitchSound()
    {
        AudioManager.instance.Play("trick");
        AudioManager.instance.Play("trick");
        AudioManager.instance.Play("trick");
    }

    public void EndTrick()
    {
        PlayerControl.instance.EndTrick();
    }

    public void GameOverWindow()
    {
        GameManager.instance.ReviveWindow();
    }

    /// <summary>
    /// Waits one frame at a time until a ReviveWindow instance exists, then calls its Quit.
    /// </summary>
    IEnumerator Quit()
    {
        while (ReviveWindow.instance == null) yield return null;

        ReviveWindow.instance.Quit();
    }

    public void Score200()
    {
        // Spawns from the pool at the anchor's current world position.
        _score200.Pool(_score3DPos.position);
    }

    public void Score300()
    {
        _score300.Pool(_score3DPos.position);
    }

    public void Go()
    {
        int character = CachedData.instance.CHARACTER;
        // CHARACTER must be a valid index into _helmets.
        _helmet = _helmets[character];

        // Every helmet is hidden here; Update then shows only the selected one while the player's
        // helmet flag is set.
        for (int i = 0; i < _helmets.Length; i++)
            _helmets[i].SetActive(false);

        GameManager.instance._mainMenu = false;
    }
}
