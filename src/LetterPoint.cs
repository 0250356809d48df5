/*
 * Marks one touchable point of a letter: Touched flags it and forwards it to the attached Letter,
 * if any.
 */
using UnityEngine;

public class LetterPoint : MonoBehaviour {

    public bool IsTouched;
    public int Index;
    [HideInInspector]
    public Letter letter;
    public RectTransform rectTrans;

    void Awake(){
        rectTrans = GetComponent<RectTransform>();
        // Strips "Point" from the object name, so "Point3" gives Index 3; any other remainder
        // makes int.Parse throw.
        Index = int.Parse(this.name.Replace("Point", string.Empty));
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void Touched(){
        IsTouched = true;
        if (letter){
            letter.LetterPointTouched(this);
        }
    }

    public Vector3 Pos{
        get{
            return rectTrans.anchoredPosition;
        }
    }
}
