/*
 * Builds a word on screen from one letter prefab per character and reacts as its letters are
 * completed. AddWord clears the old children, loads prefabs for the current case and lets the
 * HorizontalLayoutGroup place them; after a short wait, OffSetLetters turns the layout off,
 * applies each letter's vertical offset and shows it. Each Letter gets a reference to this Word,
 * and once all letters are complete, LetterComplete averages their scores, stores the score and
 * star total in GameData and shows the end-level UI. The word index and the static letter case are
 * shared state that NextWord, AddWord and ChangeCase move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Word : MonoBehaviour
{
    public static readonly string CaseUpper = "upper";
    public static readonly string CaseLower = "lower";
    /// <summary>
    /// Holds the letters instantiated for the current word; it is created in Start, so AddWord must
    /// not run before Start.
    /// </summary>
    private List<Letter> letters;
    public bool WordComplete;

    private string CurrentWord;
    /// <summary>
    /// Holds the position of the current word in words; AddWord wraps it to 0 once it reaches
    /// words.Count.
    /// </summary>
    private int CurrentWordIndex = 0;

    /// <summary>
    /// Because this is static, the case is shared by every Word; it names the prefab folder that
    /// AddWord loads from.
    /// </summary>
    public static string CurrentCase = CaseLower;
    public static bool IsLower {
        get { return CurrentCase == CaseLower; }
    }
    public Dictionary<string, GameObject> letterPrefabs;
    /// <summary>
    /// The order sets the progression: NextWord and LetterComplete step through the list by index
    /// and wrap from the last entry, "you", back to "a".
    /// </summary>
    public static List<string> words = new List<string>() {
        "a",
        "and",
        "away",
        "big",
        "blue",
        "can",
        "come",
        "down",
        "find",
        "for",
        "funny",
        "go",
        "help",
        "here",
        "in",
        "is",
        "it",
        "jump",
        "little",
        "look",
        "make",
        "me",
        "my",
        "not",
        "one",
        "play",
        "red",
        "run",
        "said",
        "see",
        "the",
        "three",
        "to",
        "two",
        "up",
        "we",
        "where",
        "yellow",
        "you"
    };

    public ParticleSystem letterCompletePS;
    public ParticleSystem letterCompletePS2;
    public ParticleSystem wordCompletePS;
    public GameObject Hand;
    public GameObject EndLevelContainer;
    public GameObject ChestPanel;
    public StarBar StarBarLarge;
    public StarBar StarBarSmall;

    [HideInInspector]
    public HorizontalLayoutGroup hlg;
    [HideInInspector]
    private AudioSource wordAS;
    [HideInInspector]
    private Mask mask;

    /// <summary>
    /// Caches the layout group, audio source and mask used by AddWord, OffSetLetters and Reset,
    /// then removes any leftover children.
    /// </summary>
    void Start()
    {
        letters = new List<Letter>();
        hlg = GetComponent<HorizontalLayoutGroup>();
        wordAS = GetComponent<AudioSource>();
        mask = GetComponent<Mask>();

        Clear();
        ChestPanel.SetActive(false);
    }

    public void NextWord()
    {
        // Increments the index before AddWord runs, so with 39 words, index 38 becomes 39 and
        // AddWord wraps it to 0, which loads "a".
        AddWord(string.Empty, ++CurrentWordIndex);
    }

    public void Clear()
    {
        for (int i = gameObject.transform.childCount - 1; i >= 0; --i)
        {
            // Destroys every child, including letters from the previous word; Unity carries out
            // the removal at the end of the frame.
            Destroy(gameObject.transform.GetChild(i).gameObject);
        }
        EndLevelContainer.gameObject.SetActive(false);
    }

    public void AddWord(string word = "", int index = 0)
    {
        Clear();

        CurrentWord = word;
        // A negative index keeps the current position; an index at or past the end then wraps to
        // 0.
        if (index >= 0) CurrentWordIndex = index;
        if (CurrentWordIndex >= words.Count) CurrentWordIndex = 0;
        // A non-empty word overrides the list entry, but the index is still updated, so NextWord
        // continues from it.
        if (word == string.Empty)
            CurrentWord = words[CurrentWordIndex];
        letters.Clear();
        WordComplete = false;

        // Layout and mask are switched on so the new letters line up in a row; OffSetLetters later
        // switches both off.
        hlg.enabled = true;
        mask.enabled = true;

        foreach (var c in CurrentWord)
        {
            // Loads the prefab at prefabs/letters/<case>/Letter<char>, for example Letterb under
            // the lower folder for the b in "big".
            var go = Resources.Load<GameObject>("prefabs/letters/" + Word.CurrentCase + "/Letter" + c);

            // Characters without a prefab are skipped, so letters can end up with fewer entries
            // than the word has characters.
            if (go == null)
            {
                continue;
            }

            var newGo = Instantiate(go);
            var letter = newGo.GetComponent<Letter>();
            newGo.transform.SetParent(transform, false);
            newGo.transform.localScale = Vector3.one;
            // Keeps the x and y read from the letter's world position and sets its local z to 0.
            newGo.transform.localPosition = new Vector3(
                newGo.transform.position.x,
                newGo.transform.position.y,
                0);
            letter.word = this;
            letter.name = c.ToString();
            letters.Add(letter);
        }
        print("Word score "+GameData.instance.getWordScore(CurrentWord));
        StarBarSmall.SetStars(GameData.instance.getWordScore(CurrentWord), false);
        // Positions are final only after the layout group has run, so the offsets are applied in a
        // coroutine.
        StartCoroutine(OffSetLetters());
    }

    private IEnumerator OffSetLetters()
    {
        // The short wait lets the HorizontalLayoutGroup place the new letters before it is
        // disabled.
        yield return new WaitForSeconds(.01f);
        // Disabling the layout stops it from overwriting the offsets set below.
        hlg.enabled = false;
        foreach (var letter in letters)
        {
            if (letter.OffsetY != 0f)
            {
                letter.rectTrans.anchoredPosition = new Vector2(
                    letter.rectTrans.anchoredPosition.x,
                    letter.rectTrans.anchoredPosition.y + letter.OffsetY
                    );
            }

            letter.image.enabled = true;
        }

        mask.enabled = false;
    }

    public bool LetterComplete(Letter letter,float score)
    {
        // Once the word is complete, later calls return at once without replaying effects or
        // adding score again.
        if (WordComplete) return true;

        // TrueForAll returns true on an empty list, so a word whose letters all lacked prefabs
        // counts as complete.
        WordComplete = letters.TrueForAll(p => p.Complete);
        // Moves the effect to the centre of the letter's rect in world space, then sets its z to
        // 0.
        letterCompletePS.transform.position = letter.rectTrans.transform.TransformPoint(letter.rectTrans.rect.center);
        letterCompletePS.transform.position = new Vector3(
                    letterCompletePS.transform.position.x,
                    letterCompletePS.transform.position.y,
                    0
                    );
        letterCompletePS.Play();

        letterCompletePS2.transform.position = letterCompletePS.transform.position;
        letterCompletePS2.Play();

        letter.boxCollider.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(letter.boxCollider.GetComponent<RectTransform>().anchoredPosition.x, letter.boxCollider.GetComponent<RectTransform>().anchoredPosition.y, 30);
        letter.boxCollider.enabled = true;

        // Parents a star layout to the letter to show this letter's score.
        GameObject go = Instantiate(LetterStarLayoutPrefab);
        LetterStarLayout lsl = go.GetComponent<LetterStarLayout>();
        lsl.transform.SetParent(letter.transform, false);
        lsl.SetStars(score);

        if (WordComplete)
        {
            // Averages the letter scores; for example, scores of 1, 0.5 and 0.9 over three letters
            // give 2.4 / 3 = 0.8.
            float wordScore = 0;
            letters.ForEach((letter2) =>
            {
                wordScore +=letter2.Score;
            });
            wordScore /= letters.Count;
            print("word complete "+CurrentWord+" total score "+wordScore);
            com.zenverio.SoundManager.playSound("word_correct", GameController.instance.GameSource, true, false, 1f, true, 1f);
            // After two seconds, plays the spoken word, choosing at even odds between the clip
            // named after the word and the one with "2" appended.
            StartCoroutine(com.zenverio.SoundManager.playSoundDelayed(2f, "sounds/words/" + CurrentWord + (UnityEngine.Random.value > 0.5 ? "" : "2"), wordAS, false, false, 1f, true));
            wordCompletePS.Play();
            foreach (var item in letters)
            {
                item.gameObject.AddComponent<Rigidbody2D>();
                item.boxCollider.enabled = true;
                item.addForce(10, 20);
            }
            Hand.SetActive(true);
            GameData.instance.addWordScore(CurrentWord, wordScore);

            // Takes the next word's index, wrapping to 0 after the last; finishing the last word
            // also shows the chest panel.
            int newIndex = CurrentWordIndex + 1;
            if (newIndex >= words.Count)
            {
                newIndex = 0;
                ChestPanel.SetActive(true);
            }

            // The next word, upper-cased when CurrentCase is upper, is what goes to
            // addCompletedWord, not the word just finished.
            string word = CurrentCase == CaseLower? words[newIndex] : words[newIndex].ToUpper();

            GameData.instance.addCompletedWord(word);
            EndLevelContainer.gameObject.SetActive(true);
            StarBarLarge.SetStars(wordScore, true);
            StarBarSmall.SetStars(wordScore, false);
            GameController.instance.UpdatePathScore(CurrentWord);
            // Counts the stars earned from the averaged score, adds them to the running total and
            // shows the total in StarText.
            GameData.instance.Stars += StarBarSmall.NumStars(wordScore);
            GameController.instance.StarText.text = GameData.instance.Stars.ToString();
        }
        return WordComplete;
    }

    public void LetterCompleteTouched(Letter letter)
    {
        // Replays only the secondary effect at the letter's centre with z set to 0; no score or
        // state changes.
        letterCompletePS2.transform.position = letter.rectTrans.transform.TransformPoint(letter.rectTrans.rect.center);
        letterCompletePS2.transform.position = new Vector3(
                    letterCompletePS2.transform.position.x,
                    letterCompletePS2.transform.position.y,
                    0
                    );
        letterCompletePS2.Play();
    }

    /// <summary>
    /// Resets every letter and the completion flag for the same word without reloading any prefabs.
    /// </summary>
    public void Reset()
    {
        foreach (var letter in letters)
        {
            letter.Reset(true);
        }
        WordComplete = false;

        mask.enabled = true;
        // Turning the layout group off and on again makes it lay the letters out afresh before
        // OffSetLetters reapplies the offsets.
        hlg.enabled = false;
        hlg.enabled = true;

        StartCoroutine(OffSetLetters());
    }

    public void LetterCollision(Letter letter,Collision2D collision)
    {
        // Plays the main effect at the letter's world position with z set to 0.
        letterCompletePS.transform.position = letter.transform.position;
        letterCompletePS.transform.position = new Vector3(letterCompletePS.transform.position.x,
                                                                          letterCompletePS.transform.position.y,0);

        letterCompletePS.Play();
    }
    /// <summary>
    /// Flips between lower and upper case; words already built keep their prefabs until the next
    /// AddWord.
    /// </summary>
    public static void ChangeCase()
    {
        CurrentCase = CurrentCase == CaseLower ? CaseUpper : CaseLower;
    }
    /// <summary>
    /// The prefab that LetterComplete instantiates under each completed letter to show its stars.
    /// </summary>
    public GameObject LetterStarLayoutPrefab;
}
