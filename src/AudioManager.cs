using UnityEngine;

/// <summary>
/// Plays sounds by clip name on the AudioSource of its object: one shots over the background
/// music, which is the source's own clip (LevelUpSound waits on that source's isPlaying).
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    [SerializeField] private AudioClip[] _clips;

    private AudioSource _source;

    private void Awake()
    {
        instance = this;
        _source = GetComponent<AudioSource>();
    }

    private AudioClip Find(string name)
    {
        for (int i = 0; i < _clips.Length; i++)
        {
            if (_clips[i].name == name) return _clips[i];
        }
        Debug.Log("No sound " + name);
        return null;
    }

    public void Play(string name)
    {
        AudioClip clip = Find(name);
        if (clip != null) _source.PlayOneShot(clip);
    }

    public void SetBG(string name)
    {
        PlayBG(name, true);
    }

    public void SetBGUnlooped(string name)
    {
        PlayBG(name, false);
    }

    public void MuteBG()
    {
        _source.Stop();
    }

    private void PlayBG(string name, bool loop)
    {
        AudioClip clip = Find(name);
        if (clip == null) return;
        _source.clip = clip;
        _source.loop = loop;
        _source.Play();
    }
}
