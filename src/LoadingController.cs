using System.Collections;
using UnityEngine;

/// <summary>
/// Lives across scenes and loads the next one.
/// </summary>
public class LoadingController : MonoBehaviour
{
    public static LoadingController instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public IEnumerator Loading(string scene)
    {
        yield return null;
        Application.LoadLevel(scene);
    }
}
