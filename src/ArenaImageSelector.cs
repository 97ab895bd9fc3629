/*
 * The lobby's arena picker: the host steps through the arena pictures; LobbyManager.SelectLevel
 * takes curIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaImageSelector : MonoBehaviour {

	public int curIndex;
	public Image ArenaImage;
	public Sprite[] arenaTexs;

	public void NextArena () {
		curIndex = (curIndex + 1) % arenaTexs.Length;
		ArenaImage.sprite = arenaTexs [curIndex];
	}

	public void PrevArena () {
		curIndex = (curIndex + arenaTexs.Length - 1) % arenaTexs.Length;
		ArenaImage.sprite = arenaTexs [curIndex];
	}
}
