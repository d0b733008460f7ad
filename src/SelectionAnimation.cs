using UnityEngine;

/// <summary>
/// A character on the selection strip; SetAnim picks one of its poses at random (the "Pose"
/// parameter of its animator's blend tree).
/// </summary>
public class SelectionAnimation : MonoBehaviour
{
    [SerializeField] private Animator _anim;
    [SerializeField] private int _poses = 3;

    public void SetAnim()
    {
        _anim.SetFloat("Pose", Random.Range(0, _poses));
    }
}
