// The host's part: the scene as the Unity editor would have wired it, built in code. No art is shipped.
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.Layout;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.Scripts.Localizer;
using Assets.Scripts.Pages;
using Assets.Scripts.Pages.FindMatch;
using Assets.Scripts.Pages.FindMax;
using Assets.Scripts.Pages.FindSolution;
using Assets.Scripts.Pages.Menu;
using Assets.Scripts.Pages.Settings;
using UnityEngine;
using Application = Assets.Scripts.Application;

/// <summary>
/// Builds the app's object tree in code under a root "App" and hooks each button's Click to
/// navigation through ApplicationBase.NavigationController. The root starts inactive, and Add
/// leaves every PageBase inactive, so no page starts before the tree is complete and the caller
/// activates the root. Templates the pages clone at runtime go under a separate inactive "Prefabs"
/// object kept in _prefabs, which Build sets before any Prefab call. Each Build* helper returns a
/// finished page, and Build links it from the game menu with Navigate.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Localize adds one value for each language listed here, and DefaultValue is the value for any
    /// language not listed.
    /// </summary>
    private static readonly SystemLanguage[] SoundLanguages =
    {
        SystemLanguage.French, SystemLanguage.Italian, SystemLanguage.German, SystemLanguage.Spanish,
        SystemLanguage.Russian, SystemLanguage.Korean, SystemLanguage.Thai, SystemLanguage.Japanese
    };

    /// <summary>
    /// The inactive parent of every template. Prefab reads it, so it is valid only after Build has
    /// run. Build replaces it on each call.
    /// </summary>
    private static Transform _prefabs;

    /// <summary>
    /// Builds the scene under an inactive root "App"; activating the root starts the app.
    /// </summary>
    public static GameObject Build()
    {
        var root = new GameObject("App");
        // The root is deactivated before any component is added, so Unity holds back Awake and
        // OnEnable on everything below until the whole tree and its fields are wired.
        root.SetActive(false);
        _prefabs = new GameObject("Prefabs").transform;
        _prefabs.gameObject.SetActive(false);

        var localizer = root.AddComponent<AppLocalizer>();
        var app = root.AddComponent<Application>();
        // There are two lockalizers, one for each Application field, and both share the same
        // AppLocalizer.
        Localize(root, localizer, app, "SoundsPath");
        Localize(root, localizer, app, "ChildlockLanguage");

        var menu = Add<MenuPage>(root.transform, "MainMenu");
        var gameMenu = Add<PageBase>(root.transform, "GameMenu");
        var languages = Add<PageBase>(root.transform, "Languages");
        app.StartPage = menu.gameObject;
        app.GameMenu = gameMenu.gameObject;
        app.BuildName = "googleFree";
        // A free store build: More Games leads to the store's publisher page.
        app.ShowExternalLinks = true;

        // The menu's Play and Language buttons navigate to gameMenu and languages, so those pages
        // must exist before this call.
        BuildMenu(menu, gameMenu, languages);
        Navigate(gameMenu, "Numbers", BuildNumbers(root.transform), null);
        Navigate(gameMenu, "Counting", BuildCounting(root.transform), null);
        Navigate(gameMenu, "Addition", BuildAddition(root.transform), null);
        Navigate(gameMenu, "Exercises", BuildExercises(root.transform), null);
        // One balloons page serves two menu entries, and the argument passed to Navigate picks Max
        // or Min for it.
        var balloons = BuildBalloons(root.transform);
        Navigate(gameMenu, "Largest", balloons, FindMaxMinPage.GameType.Max);
        Navigate(gameMenu, "Smallest", balloons, FindMaxMinPage.GameType.Min);
        Navigate(gameMenu, "Memory", BuildMemory(root.transform), null);
        BackButton(gameMenu.transform);
        // This also adds the FullVersion button to gameMenu, after its Back button.
        BuildBuyFull(root.transform, gameMenu);

        // Each value of SoundsPathes gets its own button, with a label reading that value. Each
        // handler captures its own loop variable, so it reloads the language it was made for.
        foreach (var language in new OptionsProvider().SoundsPathes.Values)
        {
            Labelled<UIButtonSimple>(languages.transform, language).Click += (s, e) =>
            {
                ((Application)ApplicationBase.Current).ReloadNumbersSounds(language);
                // After the sounds reload, the app returns to the page that opened the language
                // list.
                ApplicationBase.NavigationController.GoBack();
            };
        }
        BackButton(languages.transform);
        return root;
    }

    /// <summary>
    /// A MonoBehaviourLockalizer on the root that sets one of Application's folder names from the
    /// device language.
    /// </summary>
    private static void Localize(GameObject root, AppLocalizer localizer, Application app, string field)
    {
        var lockalizer = root.AddComponent<MonoBehaviourLockalizer>();
        lockalizer.AppLocalizer = localizer;
        lockalizer.TargetMonoBehaviour = app;
        lockalizer.TargetField = field;
        // This is the fallback string written into the field when the device language has no
        // entry.
        lockalizer.DefaultValue = new SerializableValue { Type = SerializeType.String, StringValue = "Default" };
        foreach (var language in SoundLanguages)
        {
            // Languages and values are added in lockstep, so a language and its value share an
            // index. For example, French is paired with the string "French".
            lockalizer.LanguageObjectPair.Add(language);
            lockalizer.LocalizationValues.Add(new SerializableValue { Type = SerializeType.String, StringValue = language.ToString() });
        }
    }

    private static void BuildMenu(MenuPage menu, PageBase gameMenu, PageBase languages)
    {
        var play = Labelled<UIButtonSimple>(menu.transform, "Play");
        // Play is the only button that also gets a ButtonScaling.
        play.gameObject.AddComponent<ButtonScaling>();
        play.Click += (s, e) => ApplicationBase.NavigationController.Navigate(gameMenu);
        menu.ButtonPlay = play.transform;
        menu.ButtonPlaySprite = play.GetComponent<UISprite>();
        var moreGames = Labelled<UIButtonLockable>(menu.transform, "MoreGames");
        menu.ButtonMoreGames = moreGames.gameObject;
        menu.ButtonMoreGamesSprite = moreGames.GetComponent<UISprite>();
        var buy = Labelled<UIButtonLockable>(menu.transform, "BuyFullVersion");
        menu.ButtonBuyFullVersion = buy.gameObject;
        menu.ButtonBuyFullVersionSprite = buy.GetComponent<UISprite>();
        var language = Labelled<UIButtonSimple>(menu.transform, "Language");
        language.Click += (s, e) => ApplicationBase.NavigationController.Navigate(languages);
        menu.ButtonLanguages = language.GetComponent<UISprite>();
        var childlock = Add<ChildlockLocalizer>(menu.transform, "Childlock");
        // The childlock control's Text is a UISprite on its own object, not a label.
        childlock.Text = childlock.gameObject.AddComponent<UISprite>();
    }

    /// <summary>
    /// The buy-full popup removes itself after use: an opening navigates to the popup still there, else to a new one.
    /// </summary>
    private static void BuildBuyFull(Transform root, PageBase gameMenu)
    {
        // The template lives under the inactive Prefabs object, and Instantiate clones the
        // template's object with its components.
        var popup = Prefab<BuyFullPopUp>("BuyFull");
        popup.gameObject.AddComponent<PageBase>();
        popup.BackgroundPage = popup.gameObject.AddComponent<UISprite>();
        popup.ButtonBuyFull = Labelled<UIButtonLockable>(popup.transform, "Buy");
        // The closure holds the live popup. Unity's == reports a destroyed object as null, so the
        // tap after the popup removes itself makes a fresh clone.
        GameObject page = null;
        Labelled<UIButtonSimple>(gameMenu.transform, "FullVersion").Click += (s, e) =>
        {
            if (page == null)
            {
                page = (GameObject)UnityEngine.Object.Instantiate(popup.gameObject);
                // The clone is reparented under the App root, so Program.Find and ScreenText can
                // reach it.
                page.transform.parent = root;
            }
            ApplicationBase.NavigationController.Navigate(page.GetComponent<PageBase>());
        };
    }

    private static NumbersPage BuildNumbers(Transform root)
    {
        var page = Add<NumbersPage>(root, "Numbers");
        page.NumberLabel = Label(page.transform, "Number", "");
        // The number label doubles as a button. It has no collider, so Program.Tap's collider
        // check lets taps through.
        page.NumberButton = page.NumberLabel.gameObject.AddComponent<UIButtonSimple>();
        page.LeftArrowButton = Button<UIButtonSimple>(page.transform, "Left");
        page.RightArrowButton = Button<UIButtonSimple>(page.transform, "Right");
        page.ButtonSettings = Button<UIButtonLockable>(page.transform, "Settings");
        page.Settings = Bar<NumbersSettings>(page.transform);
        BackButton(page.transform);
        return page;
    }

    private static CountingPage BuildCounting(Transform root)
    {
        var page = SolutionPage<CountingPage>(root, "Counting");
        var flower = Prefab<FlowerController>("Flower");
        flower.FlowerSprite = flower.gameObject.AddComponent<UISprite>();
        // FlowerPrefab is a template whose only visible part is an unnamed sprite.
        page.FlowerPrefab = flower.gameObject;
        page.CountingSettings = Bar<CountingSettings>(page.transform);
        return page;
    }

    private static AdditionPage BuildAddition(Transform root)
    {
        var page = SolutionPage<AdditionPage>(root, "Addition");
        page.FormulaSet = Formula(page.transform);
        var apple = Prefab<UISprite>("Apple");
        // Sprite names are set here because the scene ships no art. Named sprites are the ones
        // ScreenText lists.
        apple.spriteName = "apple";
        page.miniAppleGO = apple.gameObject;
        var pear = Prefab<UISprite>("Pear");
        pear.spriteName = "pear";
        page.miniPearGO = pear.gameObject;
        page.AdditionSettings = Bar<AdditionSettings>(page.transform);
        return page;
    }

    private static AdvancedExercisesPage BuildExercises(Transform root)
    {
        var page = SolutionPage<AdvancedExercisesPage>(root, "Exercises");
        page.Background = Add<UITexture>(page.transform, "Background");
        page.FormulaSet = Formula(page.transform);
        page.AdvancedExerciseSettings = Bar<AdvancedExerciseSettings>(page.transform);
        return page;
    }

    private static FindMaxMinPage BuildBalloons(Transform root)
    {
        var page = Add<FindMaxMinPage>(root, "Balloons");
        var balloon = Prefab<Balloon>("Balloon");
        balloon.BoxCollider = balloon.gameObject.AddComponent<BoxCollider>();
        balloon.Label = Label(balloon.transform, "Label", "");
        // Each balloon has a box collider, a number label and a sprite. Page code reaches them
        // through these fields rather than by child lookup.
        balloon.Sprite = Add<UISprite>(balloon.transform, "Sprite");
        page.BalloonPrefab = balloon;
        page.BalloonsContainer = new GameObject("Container").transform;
        page.BalloonsContainer.parent = page.transform;
        page.ButtonSettings = Button<UIButtonLockable>(page.transform, "Settings");
        page.PrizePrefab = Prize(page.transform);
        page.FindMaxMinSettings = Bar<FindMaxMinSettings>(page.transform);
        var triple = Prefab<SettingsTripleButtonSimple>("TripleButton");
        triple.ButtonSimple = new UIButtonSimple[3];
        for (var i = 0; i < 3; i++)
        {
            // The children are named 2, 3 and 4. Program.Find reads a numeric path part as a child
            // index first, so ".../TripleButton/2" picks the child at index 2, which is the one
            // named "4".
            triple.ButtonSimple[i] = Button<UIButtonSimple>(triple.transform, (i + 2).ToString());
        }
        page.FindMaxMinSettings.TripleButtonSimplePrefab = triple.gameObject;
        BackButton(page.transform);
        return page;
    }

    private static MemoryPage BuildMemory(Transform root)
    {
        var page = Add<MemoryPage>(root, "Memory");
        var cloud = Prefab<Cloud>("Cloud");
        cloud.Sprite = cloud.gameObject.AddComponent<UISprite>();
        cloud.Sprite.spriteName = "cloud";
        cloud.BoxCollider = cloud.gameObject.AddComponent<BoxCollider>();
        cloud.Label = Label(cloud.transform, "Label", "");
        // The inactive label is skipped by ScreenText, because GetComponentsInChildren leaves out
        // inactive objects.
        cloud.Label.gameObject.SetActive(false);
        page.CloudPrefab = cloud;
        page.CloudsContainer = new GameObject("Clouds").transform;
        page.CloudsContainer.parent = page.transform;
        page.ButtonBack = BackButton(page.transform).gameObject;
        page.ButtonSettings = Button<UIButtonLockable>(page.transform, "Settings");
        page.SunsClickListener = Button<UIButtonSimple>(page.transform, "Sun");
        page.SunsContainer = page.SunsClickListener.gameObject;
        // The Sun button is also the suns' container. While it is inactive, Program.Tap rejects it
        // through activeInHierarchy, and ScreenText leaves it out.
        page.SunsContainer.SetActive(false);
        page.SunList.Add(Add<UITexture>(page.SunsContainer.transform, "Background"));
        // SunList gets two textures in order, Background then Foreground.
        page.SunList.Add(Add<UITexture>(page.SunsContainer.transform, "Foreground"));
        // The memory page uses a FindMatchSettings bar, not a bar named after the page.
        page.MemorySettings = Bar<FindMatchSettings>(page.transform);
        return page;
    }

    /// <summary>
    /// A page of the exercise game: three answers, the items' parent, the settings button and the prize.
    /// </summary>
    private static T SolutionPage<T>(Transform root, string name) where T : FindSolutionBase
    {
        var page = Add<T>(root, name);
        page.ItemsParent = new GameObject("Items").transform;
        page.ItemsParent.parent = page.transform;
        page.AnswerSet = Add<AnswerSet>(page.transform, "Answers");
        // FindSolutionBase.UpdateAnswers takes the answer count from this array's length. With 3
        // answers, wrong ones lie within ±3 of the right one. For example, a right answer of 0
        // leaves only 1, 2 or 3 as wrong answers.
        page.AnswerSet.Answers = new AnswerController[3];
        for (var i = 0; i < 3; i++)
        {
            // The answers are named by their index, so a numeric path part in Program.Find gives
            // the same child whether it is read as an index or a name.
            var answer = Add<AnswerController>(page.AnswerSet.transform, i.ToString());
            answer.Text = answer.gameObject.AddComponent<UILabel>();
            answer.Transform = answer.transform;
            // The collider gives the answer a target for NGUI's raycast, and Tap checks that it is
            // enabled.
            answer.gameObject.AddComponent<BoxCollider>();
            page.AnswerSet.Answers[i] = answer;
        }
        page.ButtonSettings = Button<UIButtonLockable>(page.transform, "Settings");
        page.Prize = Prize(page.transform);
        BackButton(page.transform);
        return page;
    }

    private static FormulaSet Formula(Transform page)
    {
        var formula = Add<FormulaSet>(page, "Formula");
        // The five labels are children named "0" to "4", matching their indexes.
        formula.FormulaLabels = new UILabel[5];
        for (var i = 0; i < 5; i++)
        {
            formula.FormulaLabels[i] = Label(formula.transform, i.ToString(), "");
        }
        // A tap on the formula swaps its middle labels, as a button message set in the editor would.
        formula.gameObject.AddComponent<BoxCollider>();
        formula.gameObject.AddComponent<UIButtonSimple>().Click += (s, e) => formula.FormulaAnimation();
        return formula;
    }

    private static Prize Prize(Transform page)
    {
        var prize = Add<Prize>(page, "Prize");
        prize.PrizeTexture = prize.gameObject.AddComponent<UITexture>();
        prize.PrizeButton = prize.gameObject.AddComponent<UIButtonSimple>();
        // The prize starts inactive. FindSolutionBase.CheckAnswer calls ShowPrize on the fourth
        // right answer in a row.
        prize.gameObject.SetActive(false);
        return prize;
    }

    /// <summary>
    /// An inactive settings bar with the control prefabs every bar shares.
    /// </summary>
    private static T Bar<T>(Transform page) where T : SettingsBar
    {
        // SettingsBar.Awake records the bar's position and builds its SettingsHelper from
        // ContentList and the four prefab fields. All of them are set below, before the bar is
        // first activated.
        var bar = Add<T>(page, "SettingsBar");
        bar.ContentList = Add<UIList>(bar.transform, "Content");
        // Every bar gets its own set of templates. That means several objects under Prefabs share
        // the names Title, Label, Done, Range and Radio.
        var title = Prefab<TitleButton>("Title");
        title.Label = title.gameObject.AddComponent<UILabel>();
        title.Localizer = title.gameObject.AddComponent<SettingsLocalizer>();
        title.Localizer.ChineseFont = Add<UIFont>(title.transform, "ChineseFont");
        title.Localizer.KoreanFont = Add<UIFont>(title.transform, "KoreanFont");
        title.Localizer.JapaneseFont = Add<UIFont>(title.transform, "JapaneseFont");
        title.UIButtonSimple = title.gameObject.AddComponent<UIButtonSimple>();
        bar.TitleButtonPrefab = title.gameObject;
        var label = Prefab<SettingsLabel>("Label");
        label.Localizer = label.gameObject.AddComponent<SettingsLocalizer>();
        label.Label = label.gameObject.AddComponent<UILabel>();
        bar.SettingsLabelPrefab = label.gameObject;
        var done = Prefab<DoneButton>("Done");
        done.Sprite = done.gameObject.AddComponent<UISprite>();
        done.UIButtonSimple = done.gameObject.AddComponent<UIButtonSimple>();
        bar.DoneButtonPrefab = done.gameObject;
        var group = Prefab<RadioButtonGroup>("Range");
        group.gameObject.AddComponent<UISprite>();
        group.ContentList = Add<UIList>(group.transform, "List");
        var radio = Prefab<UIToggle>("Radio");
        // This value is copied into every radio cloned from the template.
        radio.value = true;
        radio.gameObject.AddComponent<BoxCollider>().size = new Vector3(200, 40, 0);
        Label(radio.transform, "Label", "");
        group.RadioButtonPrefab = radio.gameObject;
        bar.RadioButtonGroupPrefab = group.gameObject;
        // The bar stays inactive after the root is activated, so its Awake runs only when it is
        // first activated.
        bar.gameObject.SetActive(false);
        return bar;
    }

    private static void Navigate(PageBase from, string name, PageBase to, object argument)
    {
        // The argument is handed to Navigate unchanged. It is null for most pages and a GameType
        // for the balloons.
        Labelled<UIButtonSimple>(from.transform, name).Click += (s, e) => ApplicationBase.NavigationController.Navigate(to, argument);
    }

    private static T Labelled<T>(Transform parent, string name) where T : UIButtonSimple
    {
        var button = Button<T>(parent, name);
        // The label's text equals the button's name. For example, Play shows "Play" under the path
        // "MainMenu/Play/Label".
        Label(button.transform, "Label", name);
        return button;
    }

    private static UIButtonSimple BackButton(Transform page)
    {
        var back = Button<UIButtonSimple>(page, "Back");
        // Every page's Back button calls GoBack, as the device back key does in Program.Do.
        back.Click += (s, e) => ApplicationBase.NavigationController.GoBack();
        return back;
    }

    private static T Button<T>(Transform parent, string name) where T : UIButtonSimple
    {
        var button = Add<T>(parent, name);
        // The sprite is unnamed and untinted, so Program.Shown leaves plain buttons out of the
        // screen text. The collider is enabled, so Tap reaches them.
        button.gameObject.AddComponent<UISprite>();
        button.gameObject.AddComponent<BoxCollider>();
        return button;
    }

    private static UILabel Label(Transform parent, string name, string text)
    {
        var label = Add<UILabel>(parent, name);
        label.text = text;
        return label;
    }

    private static T Prefab<T>(string name) where T : Component
    {
        // This needs _prefabs, so it can be called only from within Build.
        return Add<T>(_prefabs, name);
    }

    private static T Add<T>(Transform parent, string name) where T : Component
    {
        var go = new GameObject(name);
        // The object is parented before AddComponent, so the component's Awake, if its branch is
        // active, already sees its parent. Under an inactive parent, Awake waits for activation.
        go.transform.parent = parent;
        var component = go.AddComponent<T>();
        // Only components that are PageBase instances leave their object inactive. Any other
        // component stays active and is hidden only through an inactive ancestor.
        if (component is PageBase)
        {
            go.SetActive(false);
        }
        return component;
    }
}
