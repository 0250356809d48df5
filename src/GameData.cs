/*
 * Progress, purchases and settings live only in PlayerPrefs, and the single shared instance holds
 * no fields, so every property reads or writes a key directly. Each write is saved at once. A key
 * never written reads as 0, so unset stars, scores and flags come back as 0 or false, and unbought
 * items come back as not owned. The exception is FreeItem, which HasItem reports as owned without
 * any key.
 */
using UnityEngine;

/// <summary>
/// Saved progress, purchases and settings, all kept in PlayerPrefs.
/// </summary>
public class GameData {

    // The first list is owned from the start.
    public const string FreeItem = "preprimer";

    static GameData _instance;
    public static GameData instance {
        // The instance is created on first access. Nothing else sets it.
        get { return _instance ?? (_instance = new GameData()); }
    }

    static void SetInt(string key, int value){
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public bool MadeAPurchase {
        get { return PlayerPrefs.GetInt("MadeAPurchase") == 1; }
        set { SetInt("MadeAPurchase", value ? 1 : 0); }
    }

    // null until a paper is chosen
    public string CurrentWritingPaper {
        // HasKey separates a paper never chosen, which gives null, from a stored name.
        get { return PlayerPrefs.HasKey("CurrentWritingPaper") ? PlayerPrefs.GetString("CurrentWritingPaper") : null; }
        set { PlayerPrefs.SetString("CurrentWritingPaper", value); PlayerPrefs.Save(); }
    }

    public int Stars {
        get { return PlayerPrefs.GetInt("Stars"); }
        set { SetInt("Stars", value); }
    }

    public bool HasItem(string id){
        // A bought item's key holds 1. FreeItem needs no key.
        return id == FreeItem || PlayerPrefs.GetInt("item_" + id) == 1;
    }

    public void AddItem(string id){
        SetInt("item_" + id, 1);
    }

    public float getWordScore(string word){
        return PlayerPrefs.GetFloat("score_" + word);
    }

    // Only the best score is kept.
    public void addWordScore(string word, float score){
        // The comparison is strictly greater, and an unset score reads 0, so a score of 0 is never
        // stored.
        if (score > getWordScore(word)){
            PlayerPrefs.SetFloat("score_" + word, score);
            PlayerPrefs.Save();
        }
    }

    public bool hasCompletedWord(string word){
        return PlayerPrefs.GetInt("done_" + word) == 1;
    }

    public void addCompletedWord(string word){
        SetInt("done_" + word, 1);
    }

    /// <summary>
    /// The flag is set to 0 rather than deleted, which hasCompletedWord reads as not done.
    /// </summary>
    public void clearCompletedWord(string word){
        SetInt("done_" + word, 0);
    }
}
