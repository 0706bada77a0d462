using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the home screen's panels and shows one at a time.
/// </summary>
public class AllSceneController : MonoBehaviour
{
    public List<GameObject> scenes;
    public bool isClickButton;

    public void ChangeScene(int index, bool isShow)
    {
        for (int i = 0; i < scenes.Count; i++)
        {
            scenes[i].SetActive(i == index && isShow);
        }
    }
}
