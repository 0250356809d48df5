// The engine's part: the "menu" and "game" scenes and the Resources, built in code as the editor's
// scene and prefab files would hold them. Art and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using SplatterSystem;

public static class Scenes
{
    /// <summary>
    /// The index in this array is what each menu button passes to MenuButtonClick. Every entry
    /// after the first, the free list, also gets a buy button on the IAP panel.
    /// </summary>
    public static readonly string[] Lists = { GameData.FreeItem, "primer", "firstgrade", "secondgrade" };
    /// <summary>
    /// Each paper name serves as its Resources key under papers/ and as the BackgroundMenu item id
    /// its button sends.
    /// </summary>
    public static readonly string[] Papers = { "lines", "dots", "grid" };

    /// <summary>
    /// This is non-null only while Build runs. During that time, Make collects objects made without
    /// a parent here and keeps them inactive. Outside Build, Make leaves parentless objects active.
    /// </summary>
    static List<GameObject> roots;

    /// <summary>
    /// Menu and Game are handed to Host as builders and are not run here.
    /// </summary>
    public static void Register()
    {
        // Each letter in each Letter.LetterStrokes table gets one prefab, keyed
        // prefabs/letters/<table key>/Letter<letter key>.
        foreach (var table in Letter.LetterStrokes)
            foreach (var letter in table.Value)
                Host.AddResource("prefabs/letters/" + table.Key + "/Letter" + letter.Key, LetterPrefab(letter.Value));
        Host.AddResource("prefabs/StrokeArrow", Host.Prefab(Make("StrokeArrow", null, typeof(Image))));
        // Blank one-second clips are made for the effect sounds, for each letter a to z, and for
        // each word in Word.words, with a second clip per word whose name ends in 2.
        foreach (string sound in new[] { "brush", "word_correct", "letter_correct", "letter_star", "bounce", "creak", "fire_crackers", "coin_spill" }
            .Concat("abcdefghijklmnopqrstuvwxyz".Select(c => "sounds/letters/" + c))
            .Concat(Word.words.SelectMany(w => new[] { "sounds/words/" + w, "sounds/words/" + w + "2" })))
            Host.AddResource(sound, new AudioClip { name = sound, length = 1 });
        Host.AddResource("music/bgm1", new AudioClip { name = "music/bgm1", length = 60 });
        Host.AddResource("music/bgm2", new AudioClip { name = "music/bgm2", length = 60 });
        // The paper sprites are blank and carry only their names.
        foreach (string paper in Papers) Host.AddResource("papers/" + paper, new Sprite { name = paper });
        Host.AddScene("menu", Menu);
        Host.AddScene("game", Game);
    }

    /// <summary>A letter: its image, the filled image first, the ink line, and its points on a circle.</summary>
    static GameObject LetterPrefab(Strokes strokes)
    {
        GameObject letter = Host.Prefab(Make("Letter", null, typeof(Image), typeof(Mask), typeof(BoxCollider2D), typeof(AudioSource), typeof(Letter)));
        // The 240 by 300 size also becomes the letter's hit box, because its BoxCollider2D keeps a
        // zero size and so takes the RectTransform's.
        Size(letter, 240, 300);
        Make("Filled", letter.transform, typeof(Image));
        Size(Make("Line", letter.transform, typeof(UILineRenderer), typeof(DrawLine)), 240, 300);
        // n is the highest point number in any stroke, so points run Point1 to Pointn even if a
        // number is skipped. A letter with no stroke points would make Max throw.
        int n = strokes.SelectMany(s => s).Max();
        for (int i = 1; i <= n; i++)
        {
            // Point1 sits at the top, at angle pi/2, and the rest follow clockwise at equal steps.
            // With n = 4, Point2 is at angle 0 and lands at (100, 0).
            double angle = Math.PI / 2 - 2 * Math.PI * (i - 1) / n;
            GameObject point = Make("Point" + i, letter.transform, typeof(LetterPoint));
            // The 30 by 30 box lets a Physics2D.Raycast origin within 15 units of the point's
            // centre hit it.
            point.AddComponent<BoxCollider2D>().size = new Vector2(30, 30);
            point.transform.localPosition = new Vector3((float)(100 * Math.Cos(angle)), (float)(100 * Math.Sin(angle)), 0);
        }
        return letter;
    }

    /// <summary>
    /// Every object gets a RectTransform, so a RectTransform listed in components is skipped rather
    /// than added twice.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // Inside Build, a parentless object is a scene root and is turned off at once, so it does
        // not wake before Build has set its fields.
        if (parent == null && roots != null)
        {
            roots.Add(go);
            go.SetActive(false);
        }
        // Passing false keeps the local values, so positions set afterwards are relative to the
        // parent.
        go.transform.SetParent(parent, false);
        foreach (Type t in components.Where(t => t != typeof(RectTransform))) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// The offset (x, y) is a local position, relative to the parent, and the returned value is the
    /// new object's T component.
    /// </summary>
    static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
    {
        GameObject go = Make(name, parent, typeof(T));
        go.transform.localPosition = new Vector3(x, y, 0);
        return go.GetComponent<T>();
    }

    static GameObject Size(GameObject go, float width, float height)
    {
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// Every clickable in both scenes is made here. Program's click finds it by this name or by a
    /// Text under it.
    /// </summary>
    static void AddButton(string name, Transform parent, float x, float y, UnityAction onClick)
    {
        Button b = Add<Button>(name, parent, x, y);
        b.gameObject.AddComponent<Image>();
        b.onClick.AddListener(onClick);
    }

    /// <summary>A path button prefab, its rectTrans set as the editor would.</summary>
    static PathButton PathButtonPrefab(string name)
    {
        // Made with no parent, so inside Build the prefab is a root, kept off until Build ends
        // like the scene objects.
        PathButton button = Add<PathButton>(name, null);
        Size(button.gameObject, 160, 160).AddComponent<Image>();
        // rectTrans is the button's own transform, cast to RectTransform.
        button.rectTrans = (RectTransform)button.transform;
        Host.Prefab(button.gameObject);
        return button;
    }

    static T AddStars<T>(string name, Transform parent, float x, float y) where T : Component
    {
        T bar = Add<T>(name, parent, x, y);
        // Star1 to Star3 sit at x -60, 0 and 60 under the bar. These are the children
        // StarBar.SetStars gathers.
        for (int i = 0; i < 3; i++) Add<Image>("Star" + (i + 1), bar.transform, 60 * i - 60);
        return bar;
    }

    /// <summary>The roots are built inactive, wired, then activated, so every Awake sees its fields set.</summary>
    static void Build(Action<Transform> build)
    {
        // A fresh list turns on root collection in Make for this build only.
        roots = new List<GameObject>();
        Make("Main Camera", null, typeof(Camera));
        Make("EventSystem", null, typeof(EventSystem));
        GameObject canvas = Make("Canvas", null, typeof(Canvas), typeof(CanvasScaler));
        // The Canvas is centred on the screen and sized to it, so a child at local (0, 0) is at
        // the screen centre. A 1920 by 1080 screen puts the Canvas at (960, 540).
        canvas.transform.localPosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Size(canvas, Screen.width, Screen.height);
        build(canvas.transform);
        // roots is cleared before the roots are turned on, so any parentless object made while
        // they wake stays active instead of joining the list being iterated.
        List<GameObject> built = roots;
        roots = null;
        built.ForEach(r => r.SetActive(true));
    }

    static void Menu() => Build(canvas =>
    {
        MainMenu menu = Add<MainMenu>("MainMenu", canvas);
        menu.BackgroundImage = Size(Add<Image>("Background", canvas).gameObject, 1920, 1080).GetComponent<Image>();
        menu.MenuButtons = Add<RectTransform>("MenuButtons", canvas).gameObject;
        for (int i = 0; i < Lists.Length; i++)
        {
            // A copy of i is needed because the lambda would otherwise read the shared loop
            // variable after the loop ends, when it equals Lists.Length.
            int list = i;
            // The buttons sit at x -600, -200, 200 and 600.
            AddButton(Lists[i], menu.MenuButtons.transform, 400 * i - 600, 0, () => menu.MenuButtonClick(list));
        }
        menu.MusicAudioSource = Add<AudioSource>("Music", canvas);
        menu.GameAudioSource = Add<AudioSource>("Sounds", canvas);
        menu.Images = Add<RectTransform>("Images", canvas).gameObject;
        for (int i = 1; i <= 3; i++) Add<Image>("Image" + i, menu.Images.transform, 500 * i - 1000, 300);
        AddButton("Papers", canvas, -800, -400, menu.OpenPaperMenu);
        AddButton("PromoIcon", canvas, 800, -400, menu.PromoIconClick);
        Add<Rigidbody>("Star", canvas, 800, 400).gameObject.AddComponent<Star>();
        Add<OneSignalConfig>("OneSignal", canvas);
        menu.splatManager = Add<MeshSplatterManager>("Splats", canvas);
        menu.admobManager = Add<AdmobManager>("AdmobManager", canvas);
        // This fixed unit id is what AdmobManager passes to the banner it makes in Start.
        menu.admobManager.adUnitId = "menu-banner";
        menu.BackgroundMenu = Add<BackgroundMenu>("BackgroundMenu", canvas);
        menu.BackgroundMenu.Background = menu.BackgroundImage;
        for (int i = 0; i < Papers.Length; i++)
        {
            string paper = Papers[i];
            AddButton(paper, menu.BackgroundMenu.transform, 300 * i - 300, 0, () => menu.BackgroundMenu.ItemClick(paper));
        }
        AddButton("ClosePapers", menu.BackgroundMenu.transform, 0, -300, () => menu.BackgroundMenu.gameObject.SetActive(false));
        // The paper menu starts hidden once its buttons exist, and ClosePapers hides it again.
        menu.BackgroundMenu.gameObject.SetActive(false);
        menu.iapPanel = Add<IAPPanel>("IAPPanel", canvas);
        // The loop starts at 1 because the free list has no buy button. The three buy buttons sit
        // at x -400, 0 and 400.
        for (int i = 1; i < Lists.Length; i++)
        {
            string item = Lists[i];
            AddButton("buy-" + item, menu.iapPanel.transform, 400 * i - 800, 0, () => menu.iapPanel.Buy(item));
        }
        menu.iapPanel.gameObject.SetActive(false);
        menu.bookTransistion = Add<BookTransistion>("BookTransistion", canvas);
        menu.bookTransistion.gameObject.AddComponent<Image>();
        // Starting off means BookTransistion's OnEnable opening tween runs only when something
        // turns it on later.
        menu.bookTransistion.gameObject.SetActive(false);
    });

    static void Game() => Build(canvas =>
    {
        // The reference resolution is set to the screen size, so this scene's canvas scales at 1
        // to 1.
        canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(Screen.width, Screen.height);
        // The TouchManager is a root of its own, outside the Canvas.
        Make("TouchManager", null, typeof(TouchManager2D));
        GameController game = Add<GameController>("GameController", canvas);
        game.WritingAudioSource = Add<AudioSource>("WritingSource", canvas);
        game.GameSource = Add<AudioSource>("GameSource", canvas);
        game.splatManagerInk = Add<MeshSplatterManager>("InkSplats", canvas);
        game.StarText = Add<Text>("StarText", canvas, 850, 480);

        Word word = game.word = Add<Word>("Word", canvas);
        Size(word.gameObject, 1600, 400);
        word.gameObject.AddComponent<HorizontalLayoutGroup>();
        word.gameObject.AddComponent<AudioSource>();
        word.gameObject.AddComponent<Mask>();
        word.letterCompletePS = Add<ParticleSystem>("LetterCompletePS", canvas);
        word.letterCompletePS2 = Add<ParticleSystem>("LetterCompletePS2", canvas);
        word.wordCompletePS = Add<ParticleSystem>("WordCompletePS", canvas);
        word.Hand = Add<Image>("Hand", canvas, 0, -300).gameObject;
        word.Hand.SetActive(false);
        word.StarBarSmall = AddStars<StarBar>("StarBarSmall", canvas, 0, 400);
        // LetterStars has no parent, so Build collects it as a root and turns it on at the end.
        // LetterStarLayout is added to it after Host.Prefab.
        word.LetterStarLayoutPrefab = Host.Prefab(AddStars<AudioSource>("LetterStars", null, 0, 0).gameObject);
        word.LetterStarLayoutPrefab.AddComponent<LetterStarLayout>();

        Path path = game.path = Add<Path>("Path", canvas);
        // Content sits at the origin of a Viewport placed at x -Screen.width/2 inside Path, which
        // is the Canvas's left edge.
        path.content = Add<RectTransform>("Content", Add<RectTransform>("Viewport", path.transform, -Screen.width / 2).transform).gameObject;
        path.PathButton = PathButtonPrefab("PathButton");
        // Only the word button prefab gets a Text and a StarBar, the bar at y -60. The chest
        // prefab gets neither.
        Add<Text>("Text", path.PathButton.transform);
        AddStars<StarBar>("StarBar", path.PathButton.transform, 0, -60);
        path.ChestPrefab = PathButtonPrefab("ChestButton");
        // Clicking the chest prefab runs its own ChestTouch.
        path.ChestPrefab.onClick.AddListener(path.ChestPrefab.ChestTouch);

        word.EndLevelContainer = Add<RectTransform>("EndLevel", canvas, 0, -350).gameObject;
        word.StarBarLarge = AddStars<StarBar>("StarBarLarge", word.EndLevelContainer.transform, 0, 100);
        AddButton("Next", word.EndLevelContainer.transform, 300, 0, word.NextWord);
        // Replay restarts the current word through Word.Reset.
        AddButton("Replay", word.EndLevelContainer.transform, 0, 0, word.Reset);
        AddButton("ShowPath", word.EndLevelContainer.transform, -300, 0, () => path.Show());
        AddButton("Case", canvas, -850, 480, Word.ChangeCase);
        AddButton("ClearPath", canvas, -650, 480, path.Clear);

        word.ChestPanel = Add<RectTransform>("ChestPanel", canvas).gameObject;
        Chest chest = Add<Chest>("Chest", word.ChestPanel.transform, 700, 250);
        chest.gameObject.AddComponent<BoxCollider2D>();
        chest.ChestAnimation = chest.gameObject.AddComponent<Animation>();
        // The chest's Animation gets a one-second clip named open.
        chest.ChestAnimation.clip = new AnimationClip { name = "open", length = 1 };
        chest.audioSource = chest.gameObject.AddComponent<AudioSource>();
        chest.particleSystem1 = Add<ParticleSystem>("Coins", chest.transform);
        chest.particleSystem2 = Add<ParticleSystem>("Fireworks", chest.transform);
    });
}
