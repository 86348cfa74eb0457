/*
 * Plays and stops ten AudioSources indexed by AudioType's integer value, and gives global access
 * through a static instance. isMusicList marks indexes 0 and 9 as music, which plays only when
 * GameData.isMusicOn is set; the other indexes are sounds gated by isSoundOn.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public const int AudioCount = 10;
    public AudioSource[] audioSources = new AudioSource[AudioCount];

    public static bool[] isMusicList = new bool[AudioCount] {
        true,
        false, false, false, false, false, false, false, false, true    
    };

    public bool isPlayingHuanhu = false;

    public bool isPlayingShatu = false;

    public static AudioController instance;

    public void play(AudioType audioType)
    {
        int index = (int)audioType;
        // Types outside the array's range and empty slots are ignored and do not throw.
        if (index >= 0 && index < audioSources.Length)
        {
            bool willCanPlay = true;
            AudioSource audioPlaySource = audioSources[index];
            bool isMusic = isMusicList[index];
            if (willCanPlay && audioPlaySource != null)
            {
                if (isMusic)
                {
                    if (GameData.isMusicOn)
                    {
                        audioPlaySource.Play();
                    }

                }
                else if (GameData.isSoundOn)
                {
                    audioPlaySource.Play();
                }


            }
        }
        GameFuncShow.Instance.FuncShowLogic();
    }

    public void reset()
    {

        stopAll();
    }

    /// <summary>
    /// Last one to wake up becomes the instance; OnDestroy clears it only while it is this one.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void stop(AudioType audioType)
    {
        int index = (int)audioType;
        if (index >= 0 && index < audioSources.Length)
        {
            AudioSource audioPlaySource = audioSources[index];
            if (audioPlaySource != null)
            {
                audioPlaySource.Stop();
            }
        }
        GameFuncShow.Instance.FuncShowLogic();
    }
    public void stopAll()
    {
        // play() never sets these two flags; stopAll only clears them.
        isPlayingHuanhu = false;
        isPlayingShatu = false;
        for (int i = 0; i < audioSources.Length; i++)
        {
            if (audioSources[i] != null)
            {
                audioSources[i].Stop();
            }
        }
        GameFuncShow.Instance.GameShowUpdate();
    }

}
