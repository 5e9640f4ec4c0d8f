/*
 * Plays the movie Name full screen unless Name is empty, cancelling on input, then loads scene
 * LevelLoad asynchronously.
 */
using UnityEngine;

public class Play : MonoBehaviour {
	public string Name = "1.mp4";
	public int LevelLoad = 2;
	void Start () {
		if(Name !=string.Empty)
		{
			Handheld.PlayFullScreenMovie (Name, Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		Application.LoadLevelAsync(LevelLoad);
		
	}
}
