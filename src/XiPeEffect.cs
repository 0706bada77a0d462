/*
 * Plays the game's sounds and the win effect. Every sound goes through
 * SoundManager.instance.PlaySingle. Betting actions pick a random clip from the list that matches
 * an action code. Deal sounds alternate their second argument between 0 and 1. The win effect is a
 * prefab instance parented under a given UI object and destroyed after a delay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class XiPeEffect : MonoBehaviour
{

    public AudioClip audioJoinRoom;
    public AudioClip audioLeaveRoom;
    public AudioClip audioDealCard;
    public AudioClip auidoNewGame;
    public AudioClip audioLose, audioWin;

    public List<AudioClip> listAudioUpBo;
    public List<AudioClip> listAudioNhuongTo;
    public List<AudioClip> listAudioTheo;
    public List<AudioClip> listAudioTo;
    public List<AudioClip> listAudioTox2;
    public List<AudioClip> listAudioTo1_4;
    public List<AudioClip> listAudioTo1_2;
    public List<AudioClip> listAudioToTatCa;
    public List<AudioClip> listAudioToToiBen;
    /// <summary>
    /// Alternates between 0 and 1 across successive deal sounds; AudioDealCard folds it back before
    /// each use.
    /// </summary>
    private int indexAudio = 0;

    public GameObject pfEffectWin;
    public GameObject pfEffectTo;

    public void AudioChoiToiBen() {
        // Random.Range with ints excludes the upper bound, so every clip in the list can be
        // picked. An empty list yields 0 and the indexing then fails, so each list needs at least
        // one clip.
        int index = Random.Range(0, listAudioToToiBen.Count);
        SoundManager.instance.PlaySingle(listAudioToToiBen[index], 0);
    }
    /// <summary>
    /// Codes 0 to 7 each select one clip list; any other code falls through the switch and plays
    /// nothing.
    /// </summary>
    public void AudioTo(int _type) {
        switch (_type) {
            case 0:
                int randomUpBo = Random.Range(0, listAudioUpBo.Count);
                SoundManager.instance.PlaySingle(listAudioUpBo[randomUpBo], 0);
                break;
            case 1:
                int randomNhuongTo = Random.Range(0, listAudioNhuongTo.Count);
                SoundManager.instance.PlaySingle(listAudioNhuongTo[randomNhuongTo], 0);
                break;
            case 2:
                int randomTheo = Random.Range(0, listAudioTheo.Count);
                SoundManager.instance.PlaySingle(listAudioTheo[randomTheo], 0);
                break;
            case 3:
                int randomTo = Random.Range(0, listAudioTo.Count);
                SoundManager.instance.PlaySingle(listAudioTo[randomTo], 0);
                break;
            case 4:
                int randomToX2 = Random.Range(0, listAudioTox2.Count);
                SoundManager.instance.PlaySingle(listAudioTox2[randomToX2], 0);
                break;
            case 5:
                int random1_4 = Random.Range(0, listAudioTo1_4.Count);
                SoundManager.instance.PlaySingle(listAudioTo1_4[random1_4], 0);
                break;
            case 6:
                int random1_2 = Random.Range(0, listAudioTo1_2.Count);
                SoundManager.instance.PlaySingle(listAudioTo1_2[random1_2], 0);
                break;
            case 7:
                int randomToTatCa = Random.Range(0, listAudioToTatCa.Count);
                SoundManager.instance.PlaySingle(listAudioToTatCa[randomToTatCa], 0);
                break;
        }
    }

    public void AudioJoinRoom() {
        SoundManager.instance.PlaySingle(audioJoinRoom, 0);
    }

    public void AudioLeaveRoom() {
        SoundManager.instance.PlaySingle(audioLeaveRoom, 0);
    }

    public void AudioWin() {
        SoundManager.instance.PlaySingle(audioWin, 0);
    }

    public void AudioLose() {
        SoundManager.instance.PlaySingle(audioLose, 0);
    }

    public void AudioDealCard() {
        // Folding before use keeps the value at 0 or 1 and stops it from growing, so successive
        // calls pass 0, 1, 0, 1.
        indexAudio = indexAudio % 2;
        SoundManager.instance.PlaySingle(audioDealCard, indexAudio);
        indexAudio++;
    }

    public void AudioNewGame() {
        SoundManager.instance.PlaySingle(auidoNewGame, 0);
    }

    public void PlayerWin(Vector3 pos, GameObject parent, bool isUser) {
        if (isUser) {
            AudioWin();
        }
        // isActive false makes ShowEffect destroy the effect after the 5 seconds given here.
        StartCoroutine(ShowEffect(pfEffectWin, pos, parent, false, 5f));
    }

    IEnumerator ShowEffect(GameObject pfEffect, Vector3 position, GameObject parent, bool isActive, float time) {
        GameObject sparkleInstance = Instantiate(pfEffect, position, Quaternion.identity) as GameObject;
        // SetParent keeps the world position, which can alter the scale under a scaled parent, so
        // the local scale is reset to 1 right after.
        sparkleInstance.transform.SetParent(parent.transform);
        sparkleInstance.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // With isActive true, the instance is never destroyed here and stays until something else
        // removes it.
        if (!isActive) {
            yield return new WaitForSeconds(time);
            Destroy(sparkleInstance);
        }
    }
}
