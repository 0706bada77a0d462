using UnityEngine;

/// <summary>
/// Lives across scenes and plays the sound effects while the "Sound" setting is on.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySingle(AudioClip clip, float delay = 0)
    {
        if (!PlayerPrefs.HasKey("Sound") || PlayerPrefs.GetInt("Sound") == 1)
        {
            Debug.Log("Sound " + clip.name);
        }
    }
}
