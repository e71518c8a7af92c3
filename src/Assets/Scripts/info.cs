using UnityEngine;

public class info : MonoBehaviour {

    public GameObject loading, menu;
    public void infoOk()
    {
        // Marks the info screen as seen, so readymi goes straight to the game next time.
        PlayerPrefs.SetInt("infoOk", 1);
        Application.LoadLevel("oyunSahnesi");
        menu.SetActive(false);
        loading.SetActive(true);
    }
}
