/*
 * Main menu selectors: the arrow methods cycle an arena index from 1 to 3, a car index from 1 to 4
 * and a mode index from 1 to 2, and show only the matching object in each array. The arena and car
 * indices are static, so sahneYarat in the game scene reads them to turn on the chosen car and
 * track. Element 0 of each array is only ever hidden by these methods. Update swaps ready for
 * readySilik while mode 2 is selected, and readymi loads the next scene.
 */
using UnityEngine;

public class menuButton : MonoBehaviour {
    public string sahne;
    public GameObject anaButtonlar;
    public GameObject ustButtonlar;
    public GameObject[] levelMenu;
    public RaycastHit hit;
    public GameObject loading;

    public TextMesh HS1;
    public TextMesh BD1;
    public TextMesh HS2;
    public TextMesh BD2;
    public TextMesh HS3;
    public TextMesh BD3;

    /// <summary>
    /// Needs at least four elements: index 0 is always hidden, and 1 to 3 are the choices.
    /// </summary>
    public GameObject[] arena;
    public static int arenaSira;
    /// <summary>
    /// Needs at least five elements, with index 0 unused.
    /// </summary>
    public GameObject[] car;
    /// <summary>
    /// Needs at least three elements, with index 0 unused.
    /// </summary>
    public GameObject[] mode;
    public static  int carSira;
    public int modeSira;
    public GameObject ready,readySilik;
    public AudioClip ses1;
	/// <summary>
	/// Resets every choice to 1 each time the menu loads but changes no object's active state, so
	/// until an arrow is pressed the scene's own starting objects stay visible.
	/// </summary>
	void Start () {
        arenaSira = 1;
        carSira = 1;
        modeSira = 1;
	}

    /// <summary>
    /// Steps backward with wrap: 3 to 2, 2 to 1 and 1 to 3. A value outside 1..3 matches no branch,
    /// and only the sound plays.
    /// </summary>
    public void arenaYukariOk()
    {
        if (arenaSira == 3)
        {
            arena[0].SetActive(false);
            arena[1].SetActive(false);
            arena[2].SetActive(true);
            arena[3].SetActive(false);
            arenaSira = 2;
        }
        else if (arenaSira == 2)
        {
            arena[0].SetActive(false);
            arena[1].SetActive(true);
            arena[2].SetActive(false);
            arena[3].SetActive(false);
            arenaSira = 1;
        }
        else if (arenaSira == 1)
        {
            arena[0].SetActive(false);
            arena[1].SetActive(false);
            arena[2].SetActive(false);
            arena[3].SetActive(true);
            arenaSira = 3;

        }
        audio.PlayOneShot(ses1);
    }
    /// <summary>
    /// Steps forward with wrap: 1 to 2, 2 to 3 and 3 to 1.
    /// </summary>
    public void arenaAsagiOk()
    {
        if (arenaSira == 1)
        {
            arena[0].SetActive(false);
            arena[1].SetActive(false);
            arena[2].SetActive(true);
            arena[3].SetActive(false);
            arenaSira = 2;
        }
        else if (arenaSira == 2)
        {
            arena[0].SetActive(false);
            arena[1].SetActive(false);
            arena[2].SetActive(false);
            arena[3].SetActive(true);
            arenaSira = 3;
        }
        else if (arenaSira == 3)
        {
            arena[0].SetActive(false);
            arena[1].SetActive(true);
            arena[2].SetActive(false);
            arena[3].SetActive(false);
            arenaSira = 1;
        }
        audio.PlayOneShot(ses1);
    }
    /// <summary>
    /// Steps backward through the cars 4, 3, 2, 1 and wraps from 1 to 4.
    /// </summary>
    public void carYukariOk()
    {
        if (carSira == 4)
        {
            car[0].SetActive(false);
            car[1].SetActive(false);
            car[2].SetActive(false);
            car[3].SetActive(true);
            car[4].SetActive(false);
            carSira = 3;
        }
        else if (carSira == 3)
        {
            car[0].SetActive(false);
            car[1].SetActive(false);
            car[2].SetActive(true);
            car[3].SetActive(false);
            car[4].SetActive(false);
            carSira = 2;
        }
        else if (carSira == 2)
        {
            car[0].SetActive(false);
            car[1].SetActive(true);
            car[2].SetActive(false);
            car[3].SetActive(false);
            car[4].SetActive(false);
            carSira = 1;
        }
        else if  (carSira == 1)
        {
            car[0].SetActive(false);
            car[1].SetActive(false);
            car[2].SetActive(false);
            car[3].SetActive(false);
            car[4].SetActive(true);
            carSira = 4;
        }
        audio.PlayOneShot(ses1);
    }
    /// <summary>
    /// Steps forward through 1, 2, 3, 4 and wraps back to 1.
    /// </summary>
    public void carAsagiOk()
    {
        if (carSira == 1)
        {
            car[0].SetActive(false);
            car[1].SetActive(false);
            car[2].SetActive(true);
            car[3].SetActive(false);
            car[4].SetActive(false);
            carSira = 2;
        }
        else if (carSira == 2)
        {
            car[0].SetActive(false);
            car[1].SetActive(false);
            car[2].SetActive(false);
            car[3].SetActive(true);
            car[4].SetActive(false);
            carSira = 3;
        }
        else if (carSira == 3)
        {
            car[0].SetActive(false);
            car[1].SetActive(false);
            car[2].SetActive(false);
            car[3].SetActive(false);
            car[4].SetActive(true);
            carSira = 4;
        }
        else if (carSira == 4)
        {
            car[0].SetActive(false);
            car[1].SetActive(true);
            car[2].SetActive(false);
            car[3].SetActive(false);
            car[4].SetActive(false);
            carSira = 1;
        }
        audio.PlayOneShot(ses1);
    }
    /// <summary>
    /// With only two modes, up and down both toggle between 1 and 2.
    /// </summary>
    public void modeYukariOk()
    {
        if (modeSira == 2)
        {
            mode[0].SetActive(false);
            mode[1].SetActive(true);
            mode[2].SetActive(false);
            modeSira = 1;
        }
        else if (modeSira == 1)
        {
            mode[0].SetActive(false);
            mode[1].SetActive(false);
            mode[2].SetActive(true);
            modeSira = 2;
        }

        audio.PlayOneShot(ses1);
    }
    public void modeAsagiOk()
    {
        if (modeSira == 1)
        {
            mode[0].SetActive(false);
            mode[1].SetActive(false);
            mode[2].SetActive(true);
            modeSira = 2;
        }
        else if (modeSira == 2)
        {
            mode[0].SetActive(false);
            mode[1].SetActive(true);
            mode[2].SetActive(false);
            modeSira = 1;
        }
        audio.PlayOneShot(ses1);
    }
    /// <summary>
    /// Runs every frame, so ready and readySilik follow modeSira without the mode methods touching
    /// them.
    /// </summary>
    void Update()
    {
        if (modeSira == 1)
        {
            ready.SetActive(true);
            readySilik.SetActive(false);
        }
        else
        {
            ready.SetActive(false);
            readySilik.SetActive(true);
        }
    }
    /// <summary>
    /// A stored infoOk of 0, which is also the default when the key was never set, sends the player
    /// to the info scene first; info.infoOk stores 1, so later starts go straight to oyunSahnesi.
    /// </summary>
    public void readymi()
    {
        AdMob.destroyBanner();
        if(PlayerPrefs.GetInt("infoOk") == 0)
        Application.LoadLevel("info");
        else
        {
            // The lines after LoadLevel still run in this call: they show the loading object and
            // hide the menu buttons.
            Application.LoadLevel("oyunSahnesi");
            loading.SetActive(true);
            ustButtonlar.SetActive(false);
            anaButtonlar.SetActive(false);
            audio.PlayOneShot(ses1);
        }

    }


     /// <summary>
     /// Opens the game's page in the device browser.
     /// </summary>
     public void like()
    {
        Application.OpenURL("https://social.example/pages/drift-game");
    }
   
    public void rate()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.driftgame");
    }
   
    /// <summary>
    /// Hides all three level menus and brings back the top and main buttons.
    /// </summary>
    public void back()
    {



      
       
        levelMenu[0].SetActive(false);
        levelMenu[1].SetActive(false);
        levelMenu[2].SetActive(false);
        ustButtonlar.SetActive(true);
        anaButtonlar.SetActive(true);
   }
    public void quit()
    {
        Application.Quit();
    }

}
