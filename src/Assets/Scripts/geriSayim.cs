/*
 * Runs one race round: a slowed 3-2-1 countdown, an elapsed-time counter, pause and resume by
 * Escape or buttons, and a finish sequence when the car enters the finish trigger. Time.timeScale
 * holds the state: 0.1 during countdowns, 1 while racing, and 0 when paused or finished. OyunBitti
 * stops the timer and turns Escape into a return to the lobby.
 */
using UnityEngine;
using System.Collections;

public class geriSayim : MonoBehaviour
{
    /// <summary>
    /// reklamver is static, so it survives scene reloads; Finish flips it, so an interstitial ad is
    /// shown on every second finish.
    /// </summary>
    public static bool reklamver;
    public TextMesh g;
    public AudioClip ses1,ses2,ses3;
  public bool animasyonBitir;
    public GameObject animasyonCamera,arabaCamera;
/// <summary>
/// Elapsed race time in seconds; it counts up from 120.
/// </summary>
public float sure=120;
public TextMesh sureYazi;
public TextMesh sureYaziFinal;
public GameObject OyunButtonlar,PauseButtonlar,arabaSesler,ustBar,finalObje,Son10Saniye,loading;
    public bool reklamAc=true;
    public bool tusBasildi,OyunBitti;
    public GameObject best;
     void OnTriggerEnter(Collider nesne)
    {
         if (nesne.gameObject.name == "finish")
         {
             if (reklamver==true)
                AdMob.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
             audio.PlayOneShot(ses3);
             // Destroying the finish collider stops a second trigger from starting Finish again.
             Destroy(nesne);
             StartCoroutine(Finish());
        }
    }

     public IEnumerator Finish()
     {
         // At timeScale 0.1, the 0.2 s wait lasts about 2 real seconds.
         Time.timeScale = 0.1f;
         yield return new WaitForSeconds(0.2f);
         OyunBitti = true;
         sureYaziFinal.text = string.Format("{0:0.}", sure);
         ustBar.SetActive(false);
         OyunButtonlar.SetActive(false);
         PauseButtonlar.SetActive(false);
         arabaSesler.SetActive(false);
         finalObje.SetActive(true);
         // The best time is the largest stored sure. GetFloat returns 0 when the key is absent and
         // sure is at least 120, so the first finish stores it.
         if (sure > PlayerPrefs.GetFloat("en iyi sure"))
         {
             PlayerPrefs.SetFloat("en iyi sure", sure);
             best.SetActive(true);
         }
         yield return new WaitForSeconds(0.2f);
       
         if (reklamver==true)
         {
             AdMob.displayInterstital();
             reklamver = false;
         }
         else
         {
             reklamver = true;
         }
         // Freezes the game behind the final screen; MainMenu and Retry set timeScale back to 1.
         Time.timeScale = 0;


     }

    


    void Start()
    {
        AdMob.destroyBanner();
        // timeScale carries over between scenes, so it is reset here after a frozen end state.
        Time.timeScale = 1;
        // animasyonBitir becomes true here, so a later Resume plays the countdown again.
        if (animasyonBitir == false)
        {
            StartCoroutine(geriSayimBaslat());
              animasyonBitir = true;
        }
    }

    
    void Update()
    {
        
       
        if (Input.GetKey(KeyCode.Escape))
        {
            if (OyunBitti == false)
            {
                // tusBasildi latches while Escape is held, so one press toggles pause once rather
                // than every frame.
                if (tusBasildi == false)
                {
                    tusBasildi = true;
                    // Compares the game buttons' active flag with this component's enabled flag.
                    // Both are true while racing, so the game pauses; once Pause has hidden the
                    // buttons, the game resumes.
                    if (OyunButtonlar.gameObject.active == enabled)
                        Pause();
                    else
                        StartCoroutine(Resume());
                }
            }
            else
                MainMenu();
                      
        }
        else
        {
            if (tusBasildi == true)
                tusBasildi = false;
        }
      
       
        // Both branches add deltaTime, but only the first updates the text, and neither moves
        // while timeScale is 0. The "{0:0.}" format rounds the time, so 125.6 shows as 126.
        if (sure >= 1)
        {
            if (OyunBitti == false)
            {
                sure += Time.deltaTime;
                sureYazi.text = string.Format("{0:0.}", sure);
            }
        }
        else
        {
            sure += Time.deltaTime;
       }
    }
    public void geriSayimButton()
    {
        animasyonBitir=true;
        StartCoroutine(geriSayimBaslat());
     }
    public IEnumerator geriSayimBaslat()
    {
        // WaitForSeconds uses scaled time, so each 0.1 s step at timeScale 0.1 takes about one
        // real second.
        Time.timeScale = 0.1f;
        animasyonCamera.gameObject.SetActive(false);
        arabaCamera.gameObject.SetActive(true);
        g.text = string.Empty;
        yield return new WaitForSeconds(0.1f);
        g.text = "3";
        audio.PlayOneShot(ses2);
        yield return new WaitForSeconds(0.1f);
        g.text = "2";
        audio.PlayOneShot(ses2);
        yield return new WaitForSeconds(0.1f);
        g.text = "1";
        audio.PlayOneShot(ses2);
        yield return new WaitForSeconds(0.1f);
        g.text = "GO";
        audio.PlayOneShot(ses1);
        Time.timeScale = 1;

        yield return new WaitForSeconds(1);
        g.text = string.Empty;
        // Keeps the device screen on during the race.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    public void Pause()
    {
        ustBar.SetActive(false);
        OyunButtonlar.SetActive(false);
        PauseButtonlar.SetActive(true);
        arabaSesler.SetActive(false);
        // A zero timeScale stops physics, the timer and the scaled coroutine waits.
        Time.timeScale = 0;
    }
    public IEnumerator Resume()
    {
        // With animasyonBitir set, play resumes through the same slowed countdown; otherwise the
        // HUD returns but time stays at 0.1.
        if (animasyonBitir == true)
        {
            Time.timeScale = 0.1f;
            arabaSesler.SetActive(true);
            OyunButtonlar.SetActive(true);
            PauseButtonlar.SetActive(false);
            ustBar.SetActive(true);
            g.text = "3";
            audio.PlayOneShot(ses2);
            yield return new WaitForSeconds(0.1f);
            g.text = "2";
            audio.PlayOneShot(ses2);
            yield return new WaitForSeconds(0.1f);
            g.text = "1";
            audio.PlayOneShot(ses2);
            yield return new WaitForSeconds(0.1f);
            g.text = "go";
            audio.PlayOneShot(ses2);
            Time.timeScale = 1;
            yield return new WaitForSeconds(1);
            g.text = string.Empty;

        }
        else
        {
            arabaSesler.SetActive(true);
            OyunButtonlar.SetActive(true);
            PauseButtonlar.SetActive(false);
            Time.timeScale = 0.1f;
        }

    }
    public void MainMenu()
    {
        // Restores normal time before loading, since timeScale carries into the next scene.
        Time.timeScale = 1;
        finalObje.SetActive(false);
         arabaSesler.SetActive(false);
        OyunButtonlar.SetActive(false);
        PauseButtonlar.SetActive(false);
        ustBar.SetActive(false);
        loading.SetActive(true);
        Application.LoadLevel("lobby");
    }
    public void Retry()
    {

        Time.timeScale = 1;
        finalObje.SetActive(false);
        arabaSesler.SetActive(false);
        OyunButtonlar.SetActive(false);
        PauseButtonlar.SetActive(false);
        ustBar.SetActive(false);
        loading.SetActive(true);
        // Reloads the current scene by index to restart the round; the static reklamver keeps its
        // value.
        Application.LoadLevel(Application.loadedLevel);
    }
}
