using UnityEngine;
using UnityEngine.UI;
using SplatterSystem;

public class GameController : MonoBehaviour {

    public static GameController instance;

    public AudioSource WritingAudioSource, GameSource;
    public MeshSplatterManager splatManagerInk;
    public Text StarText;
    public Path path;
    public Word word;

    void Awake(){
        instance = this;
    }

    // The game scene opens on the path of the chosen list.
    void Start () {
        StarText.text = GameData.instance.Stars.ToString();
        path.Show();
    }

    // The path button has already hidden the path.
    public void StartWriting(string word, int index){
        this.word.AddWord(word, index);
    }

    public void UpdatePathScore(string word){
        path.UpdateScore(word);
    }
}
