using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bar whose children are its three star images.
/// </summary>
public class StarBar : MonoBehaviour {

    List<GameObject> stars = new List<GameObject>();

    // Same thresholds as LetterStarLayout.
    public int NumStars(float score){
        return score >= 0.75 ? 3 : score > 0.4 ? 2 : score > 0.2 ? 1 : 0;
    }

    public void SetStars(float score, bool animate){
        // Gathered here, as Path calls this right after Instantiate.
        if (stars.Count == 0){
            foreach (Transform t in transform) stars.Add(t.gameObject);
        }
        int n = NumStars(score);
        for (int i = 0; i < stars.Count; i++){
            GameObject s = stars[i];
            s.SetActive(i < n);
            if (animate && i < n){
                // Each star grows 0.4 s after the one before.
                s.transform.localScale = Vector3.zero;
                LeanTween.scale(s, Vector3.one, 0.4f).setDelay(i * 0.4f);
            } else {
                s.transform.localScale = Vector3.one;
            }
        }
    }
}
