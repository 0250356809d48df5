/*
 * Runs one traceable letter of a word in a Unity UI. Start gathers the child LetterPoint objects,
 * looks up the stroke order for this object's name in the static tables for the current case, and
 * places an arrow at the next stroke target. Each touch from a LetterPoint goes through
 * LetterPointTouched, which passes it to Strokes; once every point is touched, the letter is
 * scored, reported to its Word, given sounds and switched to a coloured filled image. Reset
 * switches between tracing mode and this finished state. After the whole word is complete, Update
 * lets the player push the letter with a Rigidbody2D, and collisions are reported back to the
 * Word.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Letter : MonoBehaviour {
   
    /// <summary>
    /// Filled in Start from every LetterPoint below this object, inactive ones included; the letter
    /// completes only when all of them are touched.
    /// </summary>
    private List<LetterPoint> letterPoints;
    /// <summary>
    /// The same points keyed by GameObject name and passed to Strokes to resolve stroke targets;
    /// two points with the same name make Add throw in Start.
    /// </summary>
    private Dictionary<string, LetterPoint> letterPointDict = new Dictionary<string, LetterPoint> ();
    /// <summary>
    /// Set true when all points are touched or by Reset(false); while it is true, further touches
    /// are ignored.
    /// </summary>
    private bool complete = false;
    [HideInInspector]
    public Word word;
    private Mask mask;
    [HideInInspector]
    public Image image;
    /// <summary>
    /// The second Image found under this object; it is hidden during tracing and shown with a
    /// random colour once the letter is finished.
    /// </summary>
    private Image FilledImage;
    private DrawLine drawLine;
    [HideInInspector]
    public RectTransform rectTrans;
    [HideInInspector]
    public BoxCollider2D boxCollider;
    [HideInInspector]
    private AudioSource colliderAS;
    /// <summary>
    /// Stays null when the folded name has no entry in the tables; then no arrow is made and the
    /// letter scores 1.
    /// </summary>
    private Strokes strokes = null;
    public float OffsetY = 0;
    /// <summary>
    /// Read once when the component is created; Update uses touch input on phones and mouse input
    /// in the Windows editor, and does nothing on any other platform.
    /// </summary>
    RuntimePlatform platform = Application.platform;

    /// <summary>
    /// Each letter maps to a list of strokes, and each stroke is an ordered list of point numbers;
    /// Strokes uses these to check touches and compute the score. q and x have no entry.
    /// </summary>
    static public Dictionary<string, Strokes> LetterStrokesLower = new Dictionary<string,Strokes>(){
        {"a", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5,6,7}), new StrokePoints(new List<int>{7,6,5})}},
        {"b", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{3,2,4,5,6})}},
        {"c", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5})}},
        {"d", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5,6}), new StrokePoints(new List<int>{6,5,7})}},
        {"e", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5,6})}},
        {"f", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5}),new StrokePoints(new List<int>{6,3,7})}},
        {"g", new Strokes{new StrokePoints(new List<int>{1,2,3,4,6,5}), new StrokePoints(new List<int>{5,6,7,8,9})}},
        {"h", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{3,2,4,5,6})}},
        {"i", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{4,5})}},
        {"j", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{4,5})}},
        {"k", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{3,4,5}), new StrokePoints(new List<int>{5,4,6,7})}},
        {"l", new Strokes{new StrokePoints(new List<int>{1,2,3,4})}},
        {"m", new Strokes{new StrokePoints(new List<int>{3,2,1}), new StrokePoints(new List<int>{1,2,3,4,5}), new StrokePoints(new List<int>{5,4,6,7,8})}},
        {"n", new Strokes{new StrokePoints(new List<int>{3,2,1}), new StrokePoints(new List<int>{1,2,3,4,5,6,7})}},
        {"o", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5})}},
        {"p", new Strokes{new StrokePoints(new List<int>{1,2,3,4}), new StrokePoints(new List<int>{4,3,2,1,5,6,7})}},
        {"r", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{3,2,4})}},
        {"s", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5,6,7})}},
        {"t", new Strokes{new StrokePoints(new List<int>{1,2,3,4}), new StrokePoints(new List<int>{5,6})}},
        {"u", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5})}},
        {"v", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5})}},
        {"w", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5,6,7,8,9})}},
        {"y", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5}), new StrokePoints(new List<int>{5,4,3,6,7})}}
    };
    /// <summary>
    /// The upper-case counterpart; Q and X have no entry, so those letters trace without stroke
    /// checks.
    /// </summary>
    static public Dictionary<string, Strokes> LetterStrokesUpper = new Dictionary<string,Strokes>(){
        {"A", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5,6,7}), new StrokePoints(new List<int>{2,8,6})}},
        {"B", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{1,4,5,6,7})}},
        {"C", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5})}},
        {"D", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{1,4,5,6})}},
        {"E", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{1,4}), new StrokePoints(new List<int>{2,5}), new StrokePoints(new List<int>{3,6})}},
        {"F", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{1,4}), new StrokePoints(new List<int>{2,5})}},
        {"G", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5,6})}},
        {"H", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{2,4,6}), new StrokePoints(new List<int>{5,6,7})}},
        {"I", new Strokes{new StrokePoints(new List<int>{1,2,3})}},
        {"J", new Strokes{new StrokePoints(new List<int>{1,2,3,4})}},
        {"K", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{4,5,6})}},
        {"L", new Strokes{new StrokePoints(new List<int>{1,2,3,4})}},
        {"M", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5,6,7})}},
        {"N", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5,6,7})}},
        {"O", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5})}},
        {"P", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{1,4,5})}},
        {"R", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{1,4,5,6})}},
        {"S", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5,6,7})}},
        {"T", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{2,4,5})}},
        {"U", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5})}},
        {"V", new Strokes{new StrokePoints(new List<int>{1,2,3,4})}},
        {"W", new Strokes{new StrokePoints(new List<int>{1,2,3,4,5,6,7,8})}},
        {"Y", new Strokes{new StrokePoints(new List<int>{1,2,3}), new StrokePoints(new List<int>{4,2})}}
    };
    /// <summary>
    /// Keyed by the value of Word.CurrentCase; Start indexes it directly, so any other case string
    /// makes that lookup throw KeyNotFoundException.
    /// </summary>
    static public Dictionary<string, Dictionary<string, Strokes>> LetterStrokes = new Dictionary<string, Dictionary<string, Strokes>>(){
        {"lower", LetterStrokesLower},
        {"upper", LetterStrokesUpper}
    };
    /// <summary>
    /// Created in Start only when strokes exist and the prefab loads; each use checks it for null.
    /// </summary>
    private GameObject strokeArrow = null;

    // Use this for initialization
    void Awake(){
        // Fetched in Awake so that other objects can use rectTrans and image before this object's
        // Start runs.
        rectTrans = GetComponent<RectTransform>();
        image = GetComponent<Image>();
    }

    void Start() {
        letterPoints = new List<LetterPoint> ( GetComponentsInChildren<LetterPoint> (true) );
        foreach (LetterPoint letterPoint in letterPoints) {
            letterPoint.letter = this;
            letterPointDict.Add (letterPoint.name, letterPoint);
        }

        mask = GetComponent<Mask> ();
        // GetComponentsInChildren also searches this object itself, so index 1 skips the first
        // match; with only one match there is no filled image.
        Image[] tryFilledImage = GetComponentsInChildren<Image> (true);
        if (tryFilledImage.Length > 1) {
            FilledImage = tryFilledImage [1];
            FilledImage.gameObject.SetActive (false);
        }
        drawLine = GetComponentInChildren<DrawLine> ();

        rectTrans = GetComponent<RectTransform>();
        boxCollider = GetComponent<BoxCollider2D>();
        // The collider stays off during tracing; Reset also switches it off.
        boxCollider.enabled = false;
        colliderAS = GetComponent<AudioSource>();

        // The game object's name is folded to the current case and "letter" is removed, so it must
        // be named like "letterA" or "a".
        string name = (Word.CurrentCase == Word.CaseLower)
            ? this.name.ToLower().Replace("letter", string.Empty)
            : this.name.ToUpper().Replace("LETTER", string.Empty);

        // Example: in lower case, an object named letterA becomes "a" and finds two strokes; a
        // name that folds to a letter without an entry leaves strokes null.
        if (LetterStrokes[Word.CurrentCase].ContainsKey(name)){
            strokes = LetterStrokes[Word.CurrentCase][name];
        }

        if (strokes != null){
            GameObject GoStrokeArrow = Resources.Load<GameObject>("prefabs/StrokeArrow");
            if (GoStrokeArrow != null){
                // The arrow is parented and zeroed locally so that OrientateArrow can place it
                // with anchoredPosition in this letter's space.
                strokeArrow = Instantiate(GoStrokeArrow);
                strokeArrow.transform.SetParent(transform);
                strokeArrow.transform.localScale = Vector3.one;
                strokeArrow.transform.localPosition = Vector3.zero;
                OrientateArrow();
            }
        }
    }

    /// <summary>
    /// Moves the arrow to the current target point of the active stroke and turns it about the z
    /// axis by the stroke's direction in degrees; reset first rewinds the strokes. Returns at once
    /// when no arrow exists, which also covers letters with no strokes.
    /// </summary>
    void OrientateArrow(bool reset = false){
        if (strokeArrow == null){ return;}
        if (reset) { strokes.Reset(); }
        strokeArrow.gameObject.SetActive(true);
        strokeArrow.GetComponent<RectTransform>().anchoredPosition = strokes.StrokePoints.CurrentLetterPoint(letterPointDict).Pos;
        strokeArrow.transform.rotation = Quaternion.AngleAxis(strokes.StrokePoints.StrokeDirection2D(letterPointDict), Vector3.forward);
    }

    public void LetterPointTouched(LetterPoint letterPoint) {
        if (complete) {
            return;
        }

        if (strokes != null){
            // On an accepted touch, the arrow advances unless the stroke is at its last target,
            // and an ink splat marks the touch point.
            if (strokes.Check(letterPoint, letterPointDict)){
                if (!strokes.StrokePoints.IsLastTarget){
                    OrientateArrow(false);
                }
                GameController.instance.splatManagerInk.Spawn(letterPoint.transform.position);
            }
            // finished the whole letter
            if (strokes.Complete){
                
            }
        }

        // Completion is read from the points' IsTouched flags, not from the result of Check or
        // strokes.Complete.
        complete = letterPoints.TrueForAll (p => p.IsTouched);

        if (Complete) {
            // A letter missing from the table has no order to miss, so it scores in full.
            Score = (strokes != null) ? strokes.Score : 1;
            print("complete " + name + " score " + Score);
            // Score is read before this call because Reset(false) ends in OrientateArrow(true),
            // which rewinds the strokes; the call also sets complete to true again, clears every
            // IsTouched and shows the filled image.
            Reset(false);
            if (word.LetterComplete(this, Score)) {
            }
            com.zenverio.SoundManager.playSound("letter_correct", GameController.instance.GameSource, randomPitch:true, loop:false, volume:1, cache:true);
            // Assumes Start found a second Image to use as FilledImage.
            FilledImage.color = DrawLine.RandomColor(1f,1f);
            com.zenverio.SoundManager.playSound("sounds/letters/" + name, colliderAS, randomPitch:false, loop:false, volume:5, cache:true);
            // Must come after Reset, which made the arrow active again.
            if (strokeArrow != null){ strokeArrow.SetActive(false); }
            GameController.instance.splatManagerInk.Clear();
        }
    }

    /// <summary>
    /// The last score set by LetterPointTouched: strokes.Score, or 1 for letters without strokes.
    /// </summary>
    public float Score { set; get; }

    /// <summary>
    /// Passing true puts the letter back into tracing: the filled image is hidden, the mask and
    /// line drawing are on, the drawn line and any LetterStarLayout child are removed, and complete
    /// is false. Passing false gives the finished look with complete true. Both clear the touches,
    /// remove the Rigidbody2D, switch off the collider and rewind the arrow.
    /// </summary>
    public void Reset(bool enabled) {
        // make sure the filled image isn't showing
        if (FilledImage) FilledImage.gameObject.SetActive (!enabled);
        mask.enabled = enabled;
        drawLine.enabled = enabled;

        if (enabled){
            drawLine.Delete();
            // destory the corresponding star
            LetterStarLayout letterLayout = gameObject.GetComponentInChildren<LetterStarLayout>();
            if (letterLayout != null){
                Destroy(letterLayout.gameObject);
            }
        }

        com.zenverio.SoundManager.stopSound(GameController.instance.GameSource);
        complete = !enabled;
        foreach (LetterPoint lp in letterPoints) lp.IsTouched = false;
        Destroy(gameObject.GetComponent<Rigidbody2D>());
        boxCollider.enabled = false;
        // Undoes any spin the letter picked up while it was being pushed around as a physics
        // object.
        transform.eulerAngles = Vector3.zero;

        // keep the box collider at z 0
        boxCollider.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(boxCollider.GetComponent<RectTransform>().anchoredPosition.x, boxCollider.GetComponent<RectTransform>().anchoredPosition.y, 0f);

        OrientateArrow(true);
    }

    public bool Complete {
        get {
            return complete;
        }
    }

    /// <summary>
    /// Runs only after the whole word is complete. A press that starts inside this letter's rect
    /// sets isMousePressed; while it is held and the pointer stays inside, addForce runs once per
    /// frame, and release clears the flag.
    /// </summary>
    void Update() {
        if (word.WordComplete) {
            if(platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android){
                if (Input.touchCount == 0) { return; }
                Vector2 tapPoint = new Vector2(Input.GetTouch(0).position.x , Input.GetTouch(0).position.y);
                // Converts the screen point into this rect's local space, where rect.Contains
                // tests it.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTrans, tapPoint, Camera.main, out tapPoint);

                if (Input.touchCount > 0){
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        if(rectTrans.rect.Contains(tapPoint)){
                            isMousePressed = true;
                        }
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Ended){
                        isMousePressed = false;
                    }
                    
                    if(isMousePressed){
                        if(rectTrans.rect.Contains(tapPoint)){
                            addForce();
                        }
                    }
                }
            }
            else if(platform == RuntimePlatform.WindowsEditor){
                Vector2 tapPoint = new Vector2(Input.mousePosition.x , Input.mousePosition.y );
                RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTrans, tapPoint, Camera.main, out tapPoint);

                if(Input.GetMouseButtonDown(0))
                {
                    if(rectTrans.rect.Contains(tapPoint)){
                        isMousePressed = true;
                    }
                }
                if(Input.GetMouseButtonUp(0))
                {
                    isMousePressed = false;
                }
                
                if(isMousePressed){
                    if(rectTrans.rect.Contains(tapPoint)){
                        addForce();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pushes with a random x from 0 to 359 and a downward y; with the defaults, y lies between
    /// -399 and -200 because integer Random.Range excludes max. Needs a Rigidbody2D on this object;
    /// afterwards it tells the Word about the touch.
    /// </summary>
    public void addForce(int min = 200, int max = 400){
        GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(0, 360), -UnityEngine.Random.Range(min, max)));
        word.LetterCompleteTouched(this);
    }

    void OnCollisionEnter2D(Collision2D collision) {
        // don't do if velocities are low
        if (collision.relativeVelocity.magnitude > 5) {
            com.zenverio.SoundManager.playSound("bounce", colliderAS, randomPitch:true, loop:false, volume:Mathf.Clamp(collision.relativeVelocity.magnitude/20f, 0f,1f), cache:true);
            word.LetterCollision(this, collision);
        }
    }


    /// <summary>
    /// Deactivating also stops Update and collision handling for this letter.
    /// </summary>
    void OnBecameInvisible() {
        // turn off when off screne
        gameObject.SetActive(false);
    }


    void OnBecameVisible() {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Shared by both input branches of Update; it is true from a press inside the rect until
    /// release.
    /// </summary>
    private bool isMousePressed;
}
