/*
 * Runs the title menu: it plays random background music, colours the word-list buttons by whether
 * each is owned, pulses the decorative images and spawns random splats until a list is chosen.
 * Choosing an owned list stores its words in Word.words and loads the game scene once a
 * book-closing transition finishes; choosing an unowned one opens the purchase panel instead. A
 * purchase event re-colours the buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenveRio;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using com.zenverio;
using SplatterSystem;

public class MainMenu : MonoBehaviour {

    /// <summary>
    /// Start builds Words in button order, so MenuButtonClick's index 0 to 3 picks prePrimer,
    /// Primer, FirstGrade or SecondGrade.
    /// </summary>
    static List<List<string>> Words;
    static List<string> CurrentList;
    static List<string> prePrimer = new List<string>(){"a", "and", "away", "big", "blue", "can", "come", "down", "find", "for", "funny", "go", "help", "here", "in", "is", "it", "jump", "little", "look", "make", "me", "my", "not", "one", "play", "red", "run", "said", "see", "the", "three", "to", "two", "up", "we", "where", "yellow", "you" };
    static List<string> Primer = new List<string>(){"all", "am", "are", "at", "ate", "be", "black", "brown", "but", "came", "did", "do", "eat", "four", "get", "good", "have", "he", "into", "like", "must", "new", "no", "now", "on", "our", "out", "please", "pretty", "ran", "ride", "saw", "say", "she", "so", "soon", "that", "there", "they", "this", "too", "under", "want", "was", "well", "went", "what", "white", "who", "will", "with", "yes"};
    static List<string> FirstGrade = new List<string>(){"after", "again", "an", "any", "as", "ask", "by", "could", "every", "fly", "from", "give", "giving", "had", "has", "her", "him", "his", "how", "just", "know", "let", "live", "may", "of", "old", "once", "open", "over", "put", "round", "some", "stop", "take", "thank", "them", "then", "think", "walk", "were", "when"};
    static List<string> SecondGrade = new List<string>(){ "always", "around", "because", "been", "before", "best", "both", "buy", "call", "cold", "does", "dont", "fast", "first", "five", "found", "gave", "goes", "green", "its", "made", "many", "off", "or", "pull", "read", "right", "sing", "sit", "sleep", "tell", "their", "these", "those", "upon", "us", "use", "very", "wash", "which", "why", "wish", "work", "would", "write", "your" };

    public GameObject MenuButtons;

    public AudioSource MusicAudioSource;
    public AudioSource GameAudioSource;

    public IAPPanel iapPanel;

    public GameObject Images;

    public BookTransistion bookTransistion;
    public MeshSplatterManager splatManager;
    private bool active;
    public AdmobManager admobManager;

    /// <summary>
    /// Hides the ad manager object for players with a recorded purchase, before Start runs.
    /// </summary>
    void Awake(){
        if (GameData.instance.MadeAPurchase){
            admobManager.gameObject.SetActive(false);
        }
    }
    // Use this for initialization
    void Start () {

        Words = new List<List<string>>(){ prePrimer, Primer, FirstGrade, SecondGrade };

        // Integer Random.Range excludes its upper bound, so this picks bgm1 or bgm2, which
        // playMusic loads from the music/ folder.
        SoundManager.playMusic("bgm" + UnityEngine.Random.Range(1,3), MusicAudioSource, 1f);

        SetButtonState();

        iapPanel.ItemPurchased += ((item) => { SetButtonState();  });

        // The panel is switched on and straight back off, so it has been activated once but starts
        // hidden.
        iapPanel.gameObject.SetActive(true);
        iapPanel.gameObject.SetActive(false);

        bookTransistion.gameObject.SetActive(true);

        foreach (Transform t in Images.transform){
            // Each image ping-pongs between normal and 1.1 scale without end, starting after a
            // random whole 3 to 9 seconds.
            LeanTween.scale(t.gameObject, new Vector3(1.1f,1.1f,1.1f), 0.4f).setLoopPingPong().setDelay(UnityEngine.Random.Range(3,10));
        }
        active = true;
        StartCoroutine(RandomSplat());

        if (GameData.instance.CurrentWritingPaper != null){
            BackgroundMenu.SetBackground(BackgroundMenu.GetItem(GameData.instance.CurrentWritingPaper), BackgroundImage);
        }
    }

    /// <summary>
    /// Spawns a splat at a random screen point every half second after a one-second wait, until
    /// MenuButtonClick sets active to false.
    /// </summary>
    IEnumerator RandomSplat(){
        yield return new WaitForSeconds(1);
        while(active){
            Vector3 randomVec = new Vector3(UnityEngine.Random.Range(0,Screen.width), UnityEngine.Random.Range(0, Screen.height), 0);
            Vector2 worldPos = Camera.main.ScreenToWorldPoint(randomVec);
            splatManager.Spawn(worldPos);
            yield return new WaitForSeconds(0.5f);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void MenuButtonClick(int i){
        // A button's object name is its item id; the clicked button is read from the EventSystem's
        // current selection.
        if (!GameData.instance.HasItem(EventSystem.current.currentSelectedGameObject.name)){
            iapPanel.gameObject.SetActive(true);
            return;
        }

        CurrentList = Words[i];
        Word.words = CurrentList;
        // Stops the splat loop and clears splats before the transition; the scene loads only in
        // the close callback.
        active = false;
        splatManager.Clear();
        bookTransistion.Close(()=> { SceneManager.LoadScene("game"); });
    }

    /// <summary>
    /// Owned lists show red, others gray, looked up by each child's name.
    /// </summary>
    private void SetButtonState(){
        foreach (Transform t in MenuButtons.transform){
            t.gameObject.GetComponent<Image>().color = GameData.instance.HasItem(t.gameObject.name) ? Color.red : Color.gray;
        }
    }

    public BackgroundMenu BackgroundMenu;
    public Image BackgroundImage;
    public void OpenPaperMenu(){
        BackgroundMenu.Show();
    }

    public void PromoIconClick(){
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenverio.zoocloseup");
    }
}
