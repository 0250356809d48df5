/*
 * Builds a horizontal scrolling path of word buttons, one per entry in Word.words, followed by a
 * chest, and scrolls it to the furthest interactable word. Show triggers the build and then sets
 * each button's state from GameData. Clicking a word starts writing it through GameController with
 * its index and hides the path. Clear wipes completion for just these words.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Path : MonoBehaviour {

    public PathButton PathButton, ChestPrefab;
    public GameObject content;
    Canvas canvas;//need for proper scaling
    CanvasScaler scaler;
    List<PathButton> PathButtons = new List<PathButton>();
    int highestWordIndex;

    const int buttonSpace = 200;

    PathButton chest;

    // Use this for initialization
    void Start () {
		
	}

    /// <summary>
    /// Canvas is assigned only here, so a non-null canvas means the buttons already exist and Build
    /// returns at once.
    /// </summary>
    void Build()
    {
        if (canvas != null)
        {
            return;
        }

        int wordIndex = 0;

        canvas = transform.parent.GetComponent<Canvas>();
        scaler = canvas.GetComponent<CanvasScaler>();

        foreach (string word in Word.words){
            PathButton btn = Instantiate(PathButton, Vector3.zero, Quaternion.identity, content.transform);
            // Buttons sit 200 units apart from x = 100, e.g. index 2 at x = 500; y is the prefab
            // height plus a random offset within half that height.
            btn.transform.localPosition = new Vector3(100 + (buttonSpace * wordIndex), btn.rectTrans.sizeDelta.y + UnityEngine.Random.Range(-btn.rectTrans.sizeDelta.y / 2, btn.rectTrans.sizeDelta.y /2),0);


            Text t = btn.GetComponentInChildren<Text>();
            // The button's word is the cased label text, while SetScore below receives the list's
            // original spelling.
            t.text = Word.CurrentCase == Word.CaseLower ? word.ToLower() : word.ToUpper();
            btn.word = t.text;

            btn.rectTrans = btn.GetComponent<RectTransform>();
            // Width changes by a random whole -30 to 29 units.
            btn.rectTrans.sizeDelta = new Vector2(btn.rectTrans.sizeDelta.x + UnityEngine.Random.Range(-30, 30), btn.rectTrans.sizeDelta.y);
           
            btn.index = wordIndex;
            // btn is declared inside the loop, so each listener captures its own button's word and
            // index.
            btn.onClick.AddListener(()=> { GameController.instance.StartWriting(btn.word, btn.index); gameObject.SetActive(false); });

            wordIndex++;

            btn.SetScore(word);
            PathButtons.Add(btn);
        }

        //setup chest
        chest = Instantiate(ChestPrefab, Vector3.zero, Quaternion.identity, content.transform);
        // Uses wordIndex after the loop, placing the chest in the slot after the last word.
        chest.transform.localPosition = new Vector3(100 + (buttonSpace * wordIndex), chest.rectTrans.sizeDelta.y / 2, 0);
    }


    /// <summary>
    /// Updates only the first button whose stored (cased) word matches.
    /// </summary>
    public void UpdateScore(string word){
        foreach (PathButton pb in PathButtons){
            if (pb.word == word){
                pb.WordScore = GameData.instance.getWordScore(word);
                break;
            }
        }
    }


    public void Show(float time = 1, float delay = 0.5f){
        Build();

        foreach (PathButton pb in PathButtons){
            if (pb.index > 0){
                if (!pb.interactable){
                    pb.interactable = true;
                }
                // Every button after the first ends up interactable exactly when GameData marks
                // its word completed; index 0 keeps its existing state.
                pb.interactable = GameData.instance.hasCompletedWord(pb.word);
            }
            if (pb.interactable){
                highestWordIndex = pb.index;
            }
        }

        if (!gameObject.activeSelf){
            gameObject.SetActive(true);
        }

        // Centres the furthest interactable button: e.g. index 10, reference width 1080 and prefab
        // width 200 give 2000 - (540 - 100) = 1560; negative results clamp to 0.
        float moveTo = (highestWordIndex * buttonSpace) - ((scaler.referenceResolution.x / 2) - PathButton.GetComponent<RectTransform>().sizeDelta.x / 2);

        if (moveTo < 0){
            moveTo = 0;
        }

        // Content is widened to 12000, jumped instantly so the chest sits at screen centre, then
        // eased to the target after delay.
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(12000, content.GetComponent<RectTransform>().sizeDelta.y);
        LeanTween.moveX(content.GetComponent<RectTransform>(), -chest.rectTrans.anchoredPosition.x + scaler.referenceResolution.x / 2, 0);
        LeanTween.moveX(content.GetComponent<RectTransform>(), -moveTo, time).setEase(LeanTweenType.easeOutSine).setDelay(delay);

        // After the scroll, width is cut to one slot past the furthest open word plus half a
        // screen (index 10 with width 1080 gives 2200 + 540 = 2740), or one slot plus a full
        // screen when that slot lies within half a screen.
        LeanTween.delayedCall(time + delay, ()=> {
            if ((highestWordIndex + 1) * buttonSpace > scaler.referenceResolution.x / 2)
            {
                content.GetComponent<RectTransform>().sizeDelta = new Vector2((highestWordIndex + 1) * buttonSpace + scaler.referenceResolution.x / 2, content.GetComponent<RectTransform>().sizeDelta.y);
            } else{
                content.GetComponent<RectTransform>().sizeDelta = new Vector2(buttonSpace + scaler.referenceResolution.x, content.GetComponent<RectTransform>().sizeDelta.y);     
            }
        });
    }

    public void Clear(){
        foreach (PathButton pb in PathButtons){
            GameData.instance.clearCompletedWord(pb.word);
        }
    }
}
