using System.Collections;
using UnityEngine;

/// <summary>
/// One clip per ESound on the effects source, and the music. Each channel's mute is saved; a muted
/// channel plays nothing.
/// </summary>
public class SoundController : MonoSingleton<SoundController>
{
    public enum ESound
    {
        Jump,
        Death,
        MenuStart,
        BigButton,
        Reward,
        Gift,
        NewCharacter,
        BasicButton,
        LockedCharacter,
        NewRecord
    }

    [SerializeField]
    private AudioSource _sfxSource;
    [SerializeField]
    private AudioSource _musicSource;
    [SerializeField]
    private AudioClip[] _clips;

    public bool MuteSFX
    {
        get { return Saving.GetValue("MuteSFX") == 1; }
        set { Saving.SetValue("MuteSFX", value ? 1 : 0); }
    }

    public bool MuteMusic
    {
        get { return Saving.GetValue("MuteMusic") == 1; }
        set
        {
            Saving.SetValue("MuteMusic", value ? 1 : 0);
            _musicSource.mute = value;
        }
    }

    public override void Init()
    {
        base.Init();
        _musicSource.mute = MuteMusic;
    }

    public void Play(ESound sound)
    {
        if (!MuteSFX)
        {
            _sfxSource.PlayOneShot(_clips[(int)sound]);
        }
    }

    public void Play(ESound sound, float delay)
    {
        StartCoroutine(PlayDelayed(sound, delay));
    }

    private IEnumerator PlayDelayed(ESound sound, float delay)
    {
        yield return new WaitForSeconds(delay);
        Play(sound);
    }

    /// <summary>
    /// Starts the music again from its beginning.
    /// </summary>
    public void Reset()
    {
        _musicSource.Stop();
        _musicSource.Play();
    }
}
