/*
 * Cycles a single Image through allSprites in both directions, wrapping at each end, and can
 * return to the main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Tutorial_Manager_New : MonoBehaviour {
	public Sprite[] allSprites;
	public Image mainImage;
	public int curIndex;
	// Use this for initialization
	void Start () {
		// curIndex must already be a valid index into allSprites.
		mainImage.sprite = allSprites [curIndex];
	}
	
	public void NextImage()
	{
		// With 4 sprites, index 3 wraps to 0; PrevImage wraps 0 back to 3.
		if (curIndex != allSprites.Length - 1) {
			curIndex = curIndex + 1;
		} else {
			curIndex = 0;
		}
		mainImage.sprite = allSprites [curIndex];
	}

	public void PrevImage()
	{
		if (curIndex != 0) {
			curIndex = curIndex - 1;
		} else {
			curIndex = allSprites.Length - 1;
		}
		mainImage.sprite = allSprites [curIndex];
	}


	public void BackToMain()
	{
		PlayerPrefs.SetInt ("First_Time", 1);
		SceneManager.LoadScene ("Start_Main");
	}


}
