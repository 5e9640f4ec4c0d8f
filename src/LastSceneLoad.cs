/*
 * Clears the saved Game and RoomNow keys, then loads build index 4 one and a half seconds after
 * the component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LastSceneLoad : MonoBehaviour {

    void Start() {
        PlayerPrefs.SetString("Game", "");
        PlayerPrefs.SetString("RoomNow", "");
        Invoke("LoadLastScene", 1.5f);
    }

    public void LoadLastScene() {
        Application.LoadLevel(4);
    }
}
