/*
 * Runs one round of the climb. It spawns tiles as the camera rises, moves this object upward once
 * a start tile is tapped, ramps speed every three seconds, and on death shows the score screen and
 * saves the best score. Ad, update-message and speed settings come from PlayerPrefs at Start and
 * are refreshed from Remote Settings. The static flags and score are shared with the tile scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MedzioValdytojas : MonoBehaviour {


    float yAxis;
    int lastPosition;
    int currentPosition;
    public GameObject MedzioGabalas;
    public float[] KurStatytMediPerX; 
    public GameObject PagrUIm;
    public static bool ArPradejoMedisAugti;
    public static bool ArMedisMires;
    public Text MedzioTaskai;
    public static int MedzioTaskuSkaicius;
    public GameObject StartinisAntMedzioUzrasas;
    public Text Mirtiesscoretextas;
    public Text mirtiesgeriausiastaskai;
    public GameObject PomirtinesCanvas;
    public GameObject EinamasisCanvasas;
    bool deathSoundPlayed, growthStarted;
    public AudioClip MedzioMirtiesgarsas;
    public GameObject MedzioMuzikosGrojiklis;
    public float KiekSecPalauktPradzioj = 2;
    public GameObject MessageBoard;
    public GameObject IsejimoMyg;
    float EpicSpeed = 7.2f;
    float EpicSpeedInc = 0.2f;
    /// <summary>
    /// Y of the last spawned tile in the parent's anchored space; each tile adds 127.1, so the
    /// first one lands at -65.86.
    /// </summary>
    float MedzioGabaluYpoz = -192.96f;

    public static bool AdOn { get; private set; }
    public static int AdInt { get; private set; }
    public static bool UpdOn { get; private set; }
    public static bool UpdOpt { get; private set; }
    public static string UpdSource { get; private set; }

    public void MessageButtonAction()
    {
        Application.OpenURL(UpdSource);
        IsejimoMyg.SetActive(true);
    }

    public void StartOver()
    {
        SceneManager.LoadScene(0); //cia pasakom, kad susikrautu 0 indeko scena (su -1 crasina)
        // The counter is static, so it survives the reload. Starting at 1 with AdInt 2, the first
        // restart reaches 2 and shows a ready ad if AdOn is set, then resets to 0.
        paprastasSkaiciuoklis += 1;
        if ((paprastasSkaiciuoklis >= AdInt) && AdsManager.Instance.IsVideoAdReady()&& AdOn)
          {
              AdsManager.Instance.ShowVideoAd();
              paprastasSkaiciuoklis = 0;
          }
    }
    // Update is called once per frame
    void Update () {
        MedzioTaskai.text = "" + MedzioTaskuSkaicius;
            if (ArMedisMires == true) //tikrint ar medis mires
            {
                PagrUIm.GetComponent<CanvasGroup>().blocksRaycasts = false; //padaro, kad negalima butu spausti ant plyteliu
                // This block runs every frame while dead, so Activatecanvas is queued again each
                // frame and the best score is rechecked each time.
                Invoke("Activatecanvas", 1); //po sekundes suaktyvina pomirtinis kanvesas
                EinamasisCanvasas.SetActive(false); //nuima sito einamo kanvaso kad neuztrugdytu
                if (deathSoundPlayed == false) //sito deathSoundPlayed tam kad sitas isjungimas animacijos butu naudojamas 1 karta savo gyvavimo cikla
                {
                    deathSoundPlayed = true;
                    MedzioMuzikosGrojiklis.GetComponent<AudioSource>().Stop();
                    GetComponent<AudioSource>().PlayOneShot(MedzioMirtiesgarsas,1);
                }
                Mirtiesscoretextas.text = "" + MedzioTaskuSkaicius;
                // GetInt returns 0 when no best score is saved, so any positive score becomes the
                // first best.
                if (MedzioTaskuSkaicius > PlayerPrefs.GetInt("best"))
                {
                    PlayerPrefs.SetInt("best",MedzioTaskuSkaicius);
                }
            mirtiesgeriausiastaskai.text = "" + PlayerPrefs.GetInt("best");

        }

        // Each time the camera passes yAxis, the threshold rises by 2.45 and one tile is spawned;
        // a large jump still adds only one tile per frame.
        if (Camera.main.transform.position.y > yAxis)
        {
            yAxis = yAxis + 2.45f;
            CreateTheTiles();
        }
        if (ArPradejoMedisAugti == true && growthStarted == false)
        {
            growthStarted = true;
            // growthStarted makes this run once per round: speed ramps every 3 seconds from now,
            // and the music starts KiekSecPalauktPradzioj seconds into the clip.
            InvokeRepeating("MedzioAugimoGreitis", 0, 3);
            MedzioMuzikosGrojiklis.GetComponent<AudioSource>().time = KiekSecPalauktPradzioj;
            MedzioMuzikosGrojiklis.GetComponent<AudioSource>().Play();
        }
        if (ArPradejoMedisAugti == true && ArMedisMires == false)
        {
                // Scaled by deltaTime, so EpicSpeed is in units per second; movement stops once
                // the tree dies.
                transform.Translate(Vector2.up * EpicSpeed * Time.deltaTime);

                StartinisAntMedzioUzrasas.SetActive(false);
        }
    }
    void Start()
    {
        // Cached settings are applied first. ForceUpdate asks for fresh remote values, and
        // HandleRemoteUpdate overwrites the fields when they arrive, so the message board below
        // uses the cached values.
        LoadSettings();
        RemoteSettings.Updated += HandleRemoteUpdate;
        RemoteSettings.ForceUpdate();
        if(UpdOn)
        {
            MessageBoard.SetActive(true);
            if(UpdOpt == false)
            {
                IsejimoMyg.SetActive(false);
            }
        
        }
            else
            MessageBoard.SetActive(false);
        AdsManager.Instance.Initialize(AdsProvider.UnityAds);
            // Static fields persist across scene loads, so each new round has to reset them here.
            ArPradejoMedisAugti = false;
            PomirtinesCanvas.SetActive(false);
            MedzioTaskuSkaicius = 0;
            ArMedisMires = false;
        for (int index = 1; index < 6; ++index)
        {
            CreateTheTiles();
        }
    }

    void Activatecanvas()
    {
        PomirtinesCanvas.SetActive(true);
    }
    public void MessageCanvasExit()
    { MessageBoard.SetActive(false);
    }
    void CreateTheTiles()
    {
        // Re-rolls until the column differs from the last one. Integer Random.Range excludes 4, so
        // columns are 0 to 3, and KurStatytMediPerX needs at least four entries.
        lastPosition = currentPosition;
        while (currentPosition == lastPosition)
        {
            currentPosition = Random.Range(0, 4);
        }
        MedzioGabaluYpoz += 127.1f;
        GameObject tile = Instantiate(MedzioGabalas); //instantiate nustato objekta pagal prefab
        tile.GetComponent<RectTransform>().anchoredPosition = new Vector3(KurStatytMediPerX[currentPosition], MedzioGabaluYpoz, transform.position.z); //nustato jo kur maz instantiate nes cia seno varianto ilgas daiktas 
        tile.transform.SetParent(PagrUIm.transform, false); //nustato blocko transforma pagal transform parenta , false nes tokiu budu jis nenustatys pozicijos relationship su tevu
    }
    void MedzioAugimoGreitis() //Didina medzio greiti per laika
    {
        // The cap is checked before the increment is added, so speed can reach 15 plus one
        // increment for a tick before being set back to 15.
        if (EpicSpeed > 15.0f)
        {
            EpicSpeed = 15f;
        }
        else
        {
            EpicSpeed += EpicSpeedInc;
        }
    }

    void LoadSettings()
    {
        // Missing keys give 0, so the flags default to false. AdInt and the speeds fall back to
        // their current values, and AdInt is 0 on first launch.
        AdOn = PlayerPrefs.GetInt("AdOn") == 1;
        AdInt = PlayerPrefs.GetInt("AdInt", AdInt);
        UpdOn = PlayerPrefs.GetInt("UpdOn") == 1;
        UpdOpt = PlayerPrefs.GetInt("UpdOpt") == 1;
        UpdSource = string.IsNullOrEmpty(PlayerPrefs.GetString("UpdSource")) ? "https://play.google.com" : PlayerPrefs.GetString("UpdSource");
        EpicSpeed = PlayerPrefs.GetFloat("SpeedIni", EpicSpeed);
        EpicSpeedInc = PlayerPrefs.GetFloat("SpeedInc", EpicSpeedInc);
    }

    void HandleRemoteUpdate()
    {
        // Global keys are read first with built-in defaults, then per-game keys prefixed with X
        // and a short product name override them.
        AdOn = RemoteSettings.GetBool("AdOn", true);
        AdInt = RemoteSettings.GetInt("AdInt", 2);
        UpdOn = RemoteSettings.GetBool("UpdOn", false);
        UpdOpt = RemoteSettings.GetBool("UpdOpt", false);
        UpdSource = RemoteSettings.GetString("UpdSource", "https://play.google.com");
        EpicSpeed = RemoteSettings.GetFloat("SpeedIni", 7.2f);
        EpicSpeedInc = RemoteSettings.GetFloat("SpeedInc", 0.2f);

        var productName = Application.productName;
        var separatorIndex = productName.IndexOf(" - ", System.StringComparison.Ordinal);
        // The short name is the product name up to the first " - ", with spaces, !, ?, & and .
        // removed; for example "Tree Climb! - Free" becomes "TreeClimb", giving keys like
        // X.TreeClimb.AdOn.
        var strShort = (separatorIndex >= 0 ? productName.Substring(0, separatorIndex) : productName).Replace(" ", "").Replace("!","").Replace("?","").Replace("&", "").Replace(".","");
        AdOn = RemoteSettings.GetBool(string.Format("X.{0}.AdOn", strShort), AdOn);
        AdInt = RemoteSettings.GetInt(string.Format("X.{0}.AdInt", strShort), AdInt);
        UpdOn = RemoteSettings.GetBool(string.Format("X.{0}.UpdOn", strShort), UpdOn);
        UpdOpt = RemoteSettings.GetBool(string.Format("X.{0}.UpdOpt", strShort), UpdOpt);
        UpdSource = RemoteSettings.GetString(string.Format("X.{0}.UpdSource", strShort), UpdSource);
        EpicSpeed = RemoteSettings.GetFloat(string.Format("X.{0}.SpeedIni", strShort), EpicSpeed);
        EpicSpeedInc = RemoteSettings.GetFloat(string.Format("X.{0}.SpeedInc", strShort), EpicSpeedInc);

        PlayerPrefs.SetInt("AdOn", AdOn ? 1 : 0);
        PlayerPrefs.SetInt("AdInt", AdInt);
        PlayerPrefs.SetInt("UpdOn", UpdOn ? 1 : 0);
        PlayerPrefs.SetInt("UpdOpt", UpdOpt ? 1 : 0);
        PlayerPrefs.SetString("UpdSource", UpdSource);
        PlayerPrefs.SetFloat("SpeedIni", EpicSpeed);
        PlayerPrefs.SetFloat("SpeedInc", EpicSpeedInc);

        Debug.Log(string.Format("AdOn: {0} | AdInt: {1} | SpeedIni: {2} | SpeedInc: {3} | UpdOn: {4} | UpdOpt: {5} | UpdSource: {6}", AdOn, AdInt, EpicSpeed, EpicSpeedInc, UpdOn, UpdOpt, UpdSource));

        // Reads back the values just stored, so the fields match PlayerPrefs; an empty UpdSource
        // becomes the store homepage.
        LoadSettings();
    }

    public static float paprastasSkaiciuoklis = 1;
}
