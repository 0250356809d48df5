/*
 * Shows up to three stars for a score, each popping to four times its size and back with a chime,
 * one after another. Awake collects the child transforms in hierarchy order and hides them, so
 * SetStars indexes stars 0 to 2 and needs that many children for high scores.
 */
using System.Collections.Generic;
using UnityEngine;
using com.zenverio;

public class LetterStarLayout : MonoBehaviour {

    AudioSource audioSource;
    List<Transform> stars = new List<Transform>();

    void Awake(){
        foreach (Transform t in this.transform){
            stars.Add(t);
        }

        foreach (Transform t in stars){
            t.gameObject.SetActive(false);
        }

        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Above 0.2 shows one star, above 0.4 two, and 0.75 or more three; for example 0.5 shows two.
    /// Every star is hidden and shrunk to zero first, so repeated calls start from a blank row.
    /// </summary>
    public void SetStars(float score){

        foreach (Transform t in stars){
            t.gameObject.SetActive(false);
            t.localScale = Vector3.zero;
        }
        float time = 0.4f;
        if (score > 0.2){
            LeanTween.scale(stars[0].gameObject, Vector3.one * 4, time).setOnComplete((e)=> {
                LeanTween.scale(stars[0].gameObject, Vector3.one, time);
                SoundManager.playSound("letter_star", audioSource, 0.8f);

            });
            stars[0].gameObject.SetActive(true);
        }

        if (score > 0.4){
            // Delays of time and time * 2 stagger the stars 0.4 seconds apart; each chime plays
            // when its star reaches full pop size, with pitch rising 0.8, 0.9, 1.
            LeanTween.scale(stars[1].gameObject, Vector3.one * 4, time).setDelay(time).setOnComplete((e)=>{
                LeanTween.scale(stars[1].gameObject, Vector3.one, time);
                SoundManager.playSound("letter_star", audioSource, 0.9f);
            });
            stars[1].gameObject.SetActive(true);
        }

        if (score >= 0.75){
            LeanTween.scale(stars[2].gameObject, Vector3.one * 4, time).setDelay(time * 2).setOnComplete((e) => {
                LeanTween.scale(stars[2].gameObject, Vector3.one, time);
                SoundManager.playSound("letter_star", audioSource, 1);
            });
            stars[2].gameObject.SetActive(true);
        }
    }
}
