/*
 * Handles main-menu buttons, storing the game mode, language and sound choice in PlayerPrefs and
 * switching scenes. A "Sound" value of "off" disables every active AudioSource found and swaps
 * SoundButton's sprite. ClickSource plays the click sound at volume 0 or 1 to match.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {
	public GameObject setting;
	public GameObject All;

	/// <summary>
	/// True while the settings panel is shown and the main group is hidden; Setting flips it.
	/// </summary>
	private bool _isset = false;
	public AudioClip Click;

	public GameObject SoundButton;
	public Sprite SoundOff;
	public Sprite SoundOn;
	
	private void Start () {
		if(PlayerPrefs.GetString("Sound")== "off")
		{
			foreach (AudioSource audio in FindObjectsOfType<AudioSource>()) {
				audio.GetComponent<AudioSource> ().enabled = false;			
			}
						
			if(SoundButton != null)
			{
				// SoundOn is shown while muted, so the button shows the state it would switch to.
				SoundButton.GetComponent<UnityEngine.UI.Image>().sprite = SoundOn;
			}
		}
	}

	private void Update () {
	
		
	}
	
	public void NewGame () {
		ClickSource ();
		// Continue proceeds only when this preference is "Continue", so a new game stops it until
		// the value is changed.
		PlayerPrefs.SetString ("Game", "NewGame");                        
		Application.LoadLevel (1);
		PlayerPrefs.SetString ("RoomNow", string.Empty);                           
	}
	
	public void Continue () {
		ClickSource ();
		// Requires both the save file in the persistent data folder and the "Continue" mode;
		// otherwise nothing happens.
		if (System.IO.File.Exists (System.IO.Path.Combine (Application.persistentDataPath, "SaveItem.xml")) && PlayerPrefs.GetString("Game") == "Continue")
						Application.LoadLevel (5);
	}
	
	public void Setting () {
		ClickSource ();

		if (!_isset) {
			setting.SetActive (true);
			_isset = true;
			All.SetActive (false);
				} else {
			setting.SetActive (false);
			_isset = false;
			All.SetActive (true);
				}
		
	}
	
	public void Language () {
		ClickSource ();

		
	}

	public void Adblock () {
		ClickSource ();

	
	}
	
	public void BackMenu () {
		// Requires a SaveAndLoading component on this same GameObject.
		GetComponent<SaveAndLoading> ().ExitGame ();
		ClickSource ();

		Application.LoadLevel ("LoadingScene");
	}


	public void Language (int i) {
		ClickSource ();

		// Index 0 selects Russian and any other index selects English.
		if (i == 0) {
						PlayerPrefs.SetString ("Language", "Russian");
				} else {
			PlayerPrefs.SetString ("Language", "English");
				}
	}


	public void Sound() {
		// Plays the click at default volume before toggling, even when sound is currently off.
		AudioSource.PlayClipAtPoint (Click, transform.position);

		// Any value other than "off", including unset, counts as sound on.
		if(PlayerPrefs.GetString("Sound")== "off")
		{
			PlayerPrefs.SetString("Sound","on");

			foreach (AudioSource audio in FindObjectsOfType<AudioSource>()) {
				audio.GetComponent<AudioSource> ().enabled = true;	
			}

			SoundButton.GetComponent<UnityEngine.UI.Image>().sprite = SoundOff;

			
		}else{
			PlayerPrefs.SetString("Sound","off");
			
			foreach (AudioSource audio in FindObjectsOfType<AudioSource>()) {
				audio.GetComponent<AudioSource> ().enabled = false;			
			}
			
			SoundButton.GetComponent<UnityEngine.UI.Image>().sprite = SoundOn;
		}
		
	}

	public void VK()
	{
		ClickSource ();
		Application.OpenURL("http://community.example/vk-group");
	}
	
	public void FB()
	{
		ClickSource ();
		Application.OpenURL("https://community.example/facebook-group/");
	}

	public void ClickSource()
	{


		if(PlayerPrefs.GetString("Sound")== "off")
		{
			// Volume 0 keeps the click silent while muted.
			AudioSource.PlayClipAtPoint(Click, transform.position,0);
			
		}else{
			
			AudioSource.PlayClipAtPoint(Click, transform.position,1);
		}
	}
}
