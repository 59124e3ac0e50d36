/*
 * Builds the whole scene in one pass. It makes the main camera with its intro, and an inactive
 * Prefabs holder of floor, fever particle and floor effect templates. It then makes the Tower with
 * its parts and sounds, the screen and fever-frame animators, two intro trees, the UI, and last
 * the GameManager. Other scripts look these objects up by name, as UIManager does with "UI Root"
 * and its panels, so the names here must match theirs.
 */
using System;
using UnityEngine;
using PelbeLor;

/// <summary>
/// Builds the objects that the game's scene holds, named as the scripts look them up, with the
/// clicks that the scene binds to each button. The art is blank.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        Engine.Load(build);
    }

    private static void build()
    {
        GameObject camera = make("Main Camera", null);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(12.75f, 0.0f, -7.02f);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraAnimationFunction>();
        Animator intro = camera.AddComponent<Animator>();
        // Each tuple pairs a time in seconds with an event name; the Intro clip's one event sits
        // at 1.5 s, its very end.
        intro.AddClip("Intro", 1.5f, (1.5f, "OnIntroFinish"));
        intro.Play("Intro");

        GameObject prefabs = make("Prefabs", null);
        // Deactivating the holder keeps every template under it inactive, so they serve as prefabs
        // for the Tower rather than live objects.
        prefabs.SetActive(false);
        GameObject floorObject = makeFloor("FloorObject", prefabs);
        GameObject feverParticle = make("FeverParticle", prefabs);
        feverParticle.AddComponent<ParticleStar>();
        feverParticle.AddComponent<SpriteRenderer>().sprite = blank("Star", 32, 32);
        feverParticle.AddComponent<Rigidbody2D>();
        GameObject floorEffect = make("FloorEffect", prefabs);

        GameObject towerObject = make("Tower", null);
        Tower tower = towerObject.AddComponent<Tower>();
        tower.FloorObject = floorObject;
        tower.FeverParticle = feverParticle;
        tower.FloorEffect = floorEffect;
        // The tower sits at the origin, so these local positions are also world positions;
        // FirstFloor and Neck share x 12.75, y -2, with x matching the camera's.
        makeFloor("FirstFloor", towerObject).transform.localPosition = new Vector3(12.75f, -2.0f, 0.0f);
        make("Neck", towerObject).AddComponent<SpriteRenderer>().transform.localPosition = new Vector3(12.75f, -2.0f, 0.0f);
        make("Head", towerObject).AddComponent<SpriteRenderer>().transform.localPosition = new Vector3(13.5f, 0.0f, 0.0f);
        make("Body", towerObject).AddComponent<SpriteRenderer>().transform.localPosition = new Vector3(12.75f, -3.0f, 0.0f);
        make("FinishSound", towerObject).AddComponent<AudioSource>();
        make("StartSound", towerObject).AddComponent<AudioSource>();
        make("CoinSound", towerObject).AddComponent<AudioSource>();
        GameObject superSound = make("SuperSound", towerObject);
        superSound.AddComponent<AudioSource>();
        superSound.AddComponent<SuperSound>().Sounds = new AudioClip[5];
        // Names run from Super1 to Super5: i + 1 turns the zero-based index into the clip number.
        for (int i = 0; i < 5; i++)
        {
            superSound.GetComponent<SuperSound>().Sounds[i] = new AudioClip { name = "Super" + (i + 1) };
        }

        make("BtTower", null).AddComponent<TouchAllObject>();

        GameObject screen = make("ScreenManager", null);
        screen.AddComponent<ScreenManager>();
        // The 0.6-second clip fires OnWhiteInCallback at its midpoint, 0.3 s, and
        // OnWhiteOutCallback at its end.
        screen.AddComponent<Animator>().AddClip("WhiteInOut", 0.6f, (0.3f, "OnWhiteInCallback"), (0.6f, "OnWhiteOutCallback"));
        GameObject feverFrame = make("FeverFrame", null);
        feverFrame.AddComponent<Animator>().AddClip("Fever_Disappear", 0.5f);
        feverFrame.AddComponent<AudioSource>();
        feverFrame.AddComponent<SpriteRenderer>().sprite = blank("Frame", 720, 1280);

        for (int i = 1; i <= 2; i++)
        {
            GameObject tree = make("IntroTree" + i, null);
            tree.AddComponent<IntroTree>().Delay = 0.5f * i;
            tree.AddComponent<Animator>().AddClip("Tree_Appear", 0.5f);
        }

        // The UI is built before GameManager is added; GameManager.Start asks for
        // UIManager.Instance, whose Initialize looks up "UI Root" and its panels by name.
        buildUI(tower);

        // The tower reference is set here because GameManager.OnReadyStart and StartBuild call
        // into it.
        make("GameManager", null).AddComponent<GameManager>().Tower = tower;
    }

    private static void buildUI(Tower tower)
    {
        GameObject root = make("UI Root", null);
        root.AddComponent<UIPanel>().width = 720;
        GameObject uiCamera = make("Camera", root);
        uiCamera.AddComponent<UICamera>();
        UICamera.currentCamera = uiCamera.AddComponent<Camera>();

        GameObject inGame = make("InGameUI", root);
        inGame.AddComponent<InGameUI>();
        // Phone.Show lists a label only when its alpha is above 0 and its text is non-empty, so
        // none of these three labels shows until the game fills it or fades it in.
        UILabel score = label(inGame, "LabelScore", string.Empty, 1.0f);
        // The score's scale tween runs from 1.3 to TweenScale's default of 1 on x and y.
        tween<TweenScale>(score.gameObject).from = new Vector3(1.3f, 1.3f, 1.0f);
        UILabel tutorial = label(inGame, "LabelTutorial", "Tap to stop the floor!", 0.0f);
        tween<TweenScale>(tutorial.gameObject);
        TweenAlpha tutorialAlpha = tween<TweenAlpha>(tutorial.gameObject);
        tutorialAlpha.from = 0.0f;
        tutorialAlpha.to = 1.0f;
        UILabel effect = label(inGame, "LabelEffectMessage", string.Empty, 0.0f);
        // TweenAlpha's from defaults to 1, so the effect message fades from fully shown to 0.
        tween<TweenAlpha>(effect.gameObject).to = 0.0f;
        tween<TweenScale>(effect.gameObject).from = new Vector3(1.5f, 1.5f, 1.0f);
        GameObject guage = make("SuperGuage", make("AnchorRight", inGame));
        guage.AddComponent<UI2DSprite>();
        // The width and height tweens start from their default of 0 and grow to 120.
        tween<TweenWidth>(guage).to = 120;
        tween<TweenHeight>(guage).to = 120;
        make("Activate", guage);
        Sprite[] guageSprites = new Sprite[6];
        for (int i = 0; i < guageSprites.Length; i++)
        {
            guageSprites[i] = blank("Guage" + i, 100, 100);
        }
        guage.AddComponent<SuperGuage>().m_guageSprite = guageSprites;
        // These lambdas look up SystemManager.Instance only when clicked, so building brings up no
        // manager; the tower's handlers below are bound to the existing tower now.
        button(inGame, "BtPause", () => SystemManager.Instance.Pause());
        button(inGame, "BtResume", () => SystemManager.Instance.Resume());

        // ResultUI, ReadyBoosterUI, GameBoosterUI and BottomUI start hidden through panel, and
        // UIManager toggles them; InGameUI above starts shown.
        GameObject result = panel(root, "ResultUI");
        result.AddComponent<ResultUI>();
        label(result, "LabelScore", string.Empty, 1.0f);
        label(result, "LabelBest", string.Empty, 1.0f);

        GameObject ready = panel(root, "ReadyBoosterUI");
        button(ready, "BtHeadStart", tower.OnClickBtHeadStart);
        button(ready, "BtFeverStart", tower.OnClickBtFeverStart);
        button(panel(root, "GameBoosterUI"), "BtUndo", tower.OnClickBtUndo);

        GameObject bottom = panel(root, "BottomUI");
        button(bottom, "BtDinosaur", () => openDinosaurUI(root));
        button(bottom, "BtSound", () => OptionManager.Instance.ToggleSound());
        button(bottom, "BtRate", () => SPASAdManager.Instance.ShowRateUsPopup());
        button(bottom, "BtMoreApps", () => SPASAdManager.Instance.ShowChartBoostMoreApps());
        button(bottom, "BtNoAds", () => PurchaseManager.Instance.PurchaseNoAds());
        button(bottom, "BtDonation", () => PurchaseManager.Instance.PurchaseDonation());
        button(bottom, "BtInfiniteChoco", () => PurchaseManager.Instance.Purchase(GameManager.m_kInfiniteChocoProductId));
        button(bottom, "BtRestore", () => PurchaseManager.Instance.Restore());
    }

    /// <summary>
    /// The dinosaur popup is made anew on each open, as a prefab's instance would be: DinosaurUI
    /// reads the current dinosaur in its Start. Its own close button destroys it.
    /// </summary>
    private static void openDinosaurUI(GameObject root)
    {
        // The popup stays inactive while its components and children are added, and is activated
        // only at the end, once all its parts exist.
        GameObject popup = panel(root, "DinosaurUI");
        DinosaurUI dinosaurUI = popup.AddComponent<DinosaurUI>();
        popup.AddComponent<PopUpResize>();
        make("Bg", popup).AddComponent<UI2DSprite>().width = 600;
        button(popup, "BtLeft", dinosaurUI.OnClickBtLeft);
        button(popup, "BtRight", dinosaurUI.OnClickBtRight);
        button(popup, "BtUnlock", dinosaurUI.OnClickBtUnlcok);
        button(popup, "BtSelect", dinosaurUI.OnClickBtSelect);
        button(popup, "BtClose", () => UnityEngine.Object.Destroy(popup));
        make("UnlockIcon", popup);
        make("SelectedIcon", popup);
        GameObject dino = make("Dino", popup);
        dino.AddComponent<DinoPortrait>();
        dino.AddComponent<UI2DSprite>();
        popup.SetActive(true);
    }

    private static GameObject make(string name, GameObject parent)
    {
        GameObject gameObject = new GameObject(name);
        if (null != parent)
        {
            gameObject.transform.parent = parent.transform;
        }
        return gameObject;
    }

    private static GameObject makeFloor(string name, GameObject parent)
    {
        GameObject floor = make(name, parent);
        floor.AddComponent<Floor>();
        floor.AddComponent<SpriteRenderer>();
        floor.AddComponent<AudioSource>();
        return floor;
    }

    private static GameObject panel(GameObject root, string name)
    {
        GameObject panel = make(name, root);
        panel.SetActive(false);
        return panel;
    }

    private static UILabel label(GameObject parent, string name, string text, float alpha)
    {
        UILabel label = make(name, parent).AddComponent<UILabel>();
        label.text = text;
        label.alpha = alpha;
        return label;
    }

    /// <summary>
    /// Tweens wait in the scene until the game plays them.
    /// </summary>
    private static T tween<T>(GameObject target) where T : UITweener
    {
        T tween = target.AddComponent<T>();
        // At 0.3 s, each enabled frame moves the factor by deltaTime / 0.3; a 0.1-second frame
        // advances it a third of the way.
        tween.duration = 0.3f;
        // While disabled, the tween's Update does not run, so it holds still until PlayForward or
        // Toggle enables it.
        tween.enabled = false;
        return tween;
    }

    private static void button(GameObject parent, string name, Action click)
    {
        // Each call appends to the button's onClick list; Phone.Click runs every action in that
        // list, then one frame.
        make(name, parent).AddComponent<UIButton>().onClick.Add(click);
    }

    private static Sprite blank(string name, int width, int height)
    {
        // Phone.Show reports a sprite's width as texture width times x scale over 100, so the
        // 720-wide Frame shows as 7.20 at scale 1.
        return new Sprite(new Texture2D(width, height)) { name = name };
    }
}
