/*
 * A Button that carries one path word, its position index and a star bar showing that word's
 * stored score. OnEnable redraws the stars only when WordScore differs from the value last shown
 * by SetScore.
 */
using UnityEngine;
using UnityEngine.UI;
using com.zenverio;

public class PathButton : Button {

    public string word;
    public int index;

    public RectTransform rectTrans;

    StarBar starBar;
    public float WordScore;
    float OldWordScore;

    void Start(){
        rectTrans = GetComponent<RectTransform>();    
    }

    void OnEnable()
    {
        if (OldWordScore != WordScore)
        {
            SetScore(word);
        }
    }

    /// <summary>
    /// Plays the coin sound and pulses to 1.1 scale and back, looping the ping-pong twice.
    /// </summary>
    public void ChestTouch(){
        SoundManager.playSound("coin_spill", GameController.instance.GameSource);
        LeanTween.scale(rectTrans, new Vector3(1.1f,1.1f,1.1f), 0.2f).setLoopPingPong(2); 
    }

    public void SetScore(string word){
        if (starBar == null){
            starBar = gameObject.GetComponentInChildren<StarBar>();
        }
        // With no StarBar child, the score is not read and WordScore stays unchanged.
        if (starBar == null){
            return;
        }
        WordScore = GameData.instance.getWordScore(word);
        OldWordScore = WordScore;
        starBar.SetStars(WordScore, false);
    }
}
