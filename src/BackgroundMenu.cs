using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZenveRio;

/// <summary>
/// The writing paper menu. Each paper's name is its id and its sprite under Resources/papers.
/// </summary>
public class BackgroundMenu : MonoBehaviour {

    static List<MenuItem> items = new List<MenuItem>(){
        new MenuItem("lines", 0, Image.Type.Sliced),
        new MenuItem("dots", 5, Image.Type.Tiled),
        new MenuItem("grid", 10, Image.Type.Tiled)
    };

    public Image Background;

    public void Show(){
        gameObject.SetActive(true);
    }

    public static MenuItem GetItem(string name){
        return items.Find(i => i.Name == name);
    }

    public static void SetBackground(MenuItem item, Image image){
        image.sprite = Resources.Load<Sprite>("papers/" + item.Name);
        image.type = item.type;
    }

    // A paper is bought once with stars, then chosen and shown.
    public void ItemClick(string name){
        MenuItem item = GetItem(name);
        GameData data = GameData.instance;
        if (!data.HasItem(name)){
            if (data.Stars < item.cost) return;
            data.Stars -= item.cost;
            data.AddItem(name);
        }
        data.CurrentWritingPaper = name;
        SetBackground(item, Background);
    }
}
