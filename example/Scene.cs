/*
 * Builds the whole game hierarchy in code inside the callback given to Engine.Load. Managers go on
 * App, the board and its controls under Game, and each window is a top-level object created
 * inactive. Components are added and their public fields assigned directly, and button listeners
 * are bound to manager methods or lambdas. The helpers Obj, Window, Label, Btn and Localize give
 * every object a fixed name under its parent. This yields paths such as Home/Play or Game/Num5
 * that Player.Find reaches.
 */
using System.Collections.Generic;
using EVVONEX;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as the scene file would hold it: every field that the scripts
/// read is wired as the inspector would, and so are the buttons' events.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        // The objects are created by the callback that Engine.Load receives, not by this call
        // itself.
        Engine.Load(BuildObjects);
    }

    static void BuildObjects()
    {
        // App: the managers. BF_App comes first, so the tables and the save load before any other script wakes.
        GameObject app = Obj("App");
        app.AddComponent<BF_App>();
        app.AddComponent<ItemManager>();
        Dradetix_Popup popup = app.AddComponent<Dradetix_Popup>();
        Dradetix_SoundManager sound = app.AddComponent<Dradetix_SoundManager>();
        // The sound manager plays through an AudioSource on the same App object.
        sound._audio = app.AddComponent<AudioSource>();
        // These clips carry only a name.
        sound._clickSnd = new AudioClip { name = "click" };
        sound._successSnd = new AudioClip { name = "success" };
        sound._resultStarSnd = new AudioClip { name = "resultStar" };
        app.AddComponent<ObjectPool>();
        PopUp_Manager pm = app.AddComponent<PopUp_Manager>();
        P3_Time time = app.AddComponent<P3_Time>();
        GPGS gpgs = app.AddComponent<GPGS>();
        app.AddComponent<IAP_manager>();
        app.AddComponent<Settings>().androidPackageName = "com.example.sudoku";
        app.AddComponent<AdMobManager>();

        // Game is a plain object, not a Window, so it starts active.
        GameObject game = Obj("Game");
        P3_PuzzleGM gm = game.AddComponent<P3_PuzzleGM>();
        TakeScreenshot shot = game.AddComponent<TakeScreenshot>();
        game.AddComponent<FPSDisplay>();

        // Windows.
        GameObject home = Window("Home");
        Label(home, "Title", "SUDOKU");
        // Method groups convert to UnityAction and run as onClick listeners.
        Btn(home, "Play", pm.Go_Depth1_LevelBtn);
        Btn(home, "Achievements", gpgs.ShowAchievementUI);
        Btn(home, "Leaderboard", gpgs.ShowLeaderboardUI);
        Btn(home, "SignOut", gpgs.SignOut);
        Btn(home, "Share", shot.shareScreenshot);
        // PlayLabel starts empty. Its string ID 201 is recorded on a LocalString added to home.
        Localize(home, (201, Label(home, "PlayLabel")));

        // The stage and shop windows must exist before the level loop, because each Level keeps
        // references to both.
        GameObject levelWnd = Window("Level");
        GameObject stageWnd = Window("Stage");
        GameObject shopWnd = Window("Shop_pop");
        Localize(levelWnd, (202, Label(levelWnd, "Title")));
        // Ten levels: Level3 gets _levelID 2, _titleStringID 103 and _shopID 2.
        for (int i = 0; i < 10; i++)
        {
            GameObject go = Obj("Level" + (i + 1), levelWnd.transform);
            Level level = go.AddComponent<Level>();
            level._levelID = i;
            level._titleStringID = 101 + i;
            level._shopID = i;
            level._levelBtn = go.AddComponent<Button>();
            level._bgImg = go.AddComponent<Image>();
            level._title = Label(go, "Title");
            level._stage = Label(go, "Stages");
            level._lockImg = Obj("Lock", go.transform);
            level._shopWnd = shopWnd;
            level._stageWnd = stageWnd;
        }

        P3_Shop shop = shopWnd.AddComponent<P3_Shop>();
        shop._Icon = Obj("Icon", shopWnd.transform).AddComponent<Image>();
        shop._Title = Label(shopWnd, "Title");
        shop._Desc = Label(shopWnd, "Desc");
        // The price, title and icon are children of the Buy button, giving paths such as
        // Shop_pop/Buy/Price.
        shop._btn = Btn(shopWnd, "Buy").gameObject;
        shop._btnIcon = Obj("Icon", shop._btn.transform).AddComponent<Image>();
        shop._btnTitle = Label(shop._btn, "Title");
        shop._btnText = Label(shop._btn, "Price");
        // This child has no component and starts hidden.
        Obj("RandomBoxResultpop", shopWnd.transform).SetActive(false);
        Btn(shopWnd, "Close", popup.HideSub);

        Stage_Manager stages = stageWnd.AddComponent<Stage_Manager>();
        stages._title = Label(stageWnd, "Title");
        stages._content = Obj("Content", stageWnd.transform);
        // Fifty stages, Stage1 to Stage50, sit under Stage/Content. Each Reward child starts
        // hidden.
        for (int i = 1; i <= 50; i++)
        {
            GameObject go = Obj("Stage" + i, stages._content.transform);
            Stage stage = go.AddComponent<Stage>();
            stage._stageBtn = go.AddComponent<Button>();
            stage._bgImg = go.AddComponent<Image>();
            stage._stageNum = Label(go, "Num");
            stage._starImg = Obj("Star", go.transform).AddComponent<Image>();
            stage._lockBtn = Obj("Lock", go.transform);
            stage._hintImg = Obj("Reward", go.transform);
            stage._hintImg.SetActive(false);
        }

        GameObject quit = Window("Quit");
        // The Yes and No labels sit one level below their buttons, for example Quit/Yes/Label,
        // with IDs 204 and 205.
        Localize(quit, (203, Label(quit, "Message")), (204, Label(Btn(quit, "Yes", Application.Quit).gameObject, "Label")),
            (205, Label(Btn(quit, "No", popup.HideSub).gameObject, "Label")));

        GameObject reward = Window("DailyReward");
        Localize(reward, (210, Label(reward, "Title")), (211, Label(Btn(reward, "Claim", time.ResetDailyRewardTime).gameObject, "Label")));

        // The window fields are set only after every window has been built.
        pm._wndHome = home;
        pm._wndLevel = levelWnd;
        pm._wndStage = stageWnd;
        pm._wndQuit = quit;
        time._rewardPop = reward;

        // The game: the board, its texts, buttons, effects and popups.
        GameObject board = Obj("Board", game.transform);
        // Each material is one instance shared by all 81 cells. cellMat serves both as the
        // renderer's material and as _cell_mat.
        Material cellMat = new Material("Cell"), near = new Material("Near"), selected = new Material("Selected"),
            same = new Material("Same"), error = new Material("Error");
        List<Sudoku_Cell_sprite> cells = new List<Sudoku_Cell_sprite>();
        // With y outer and x inner, _cells is row-major: index (y-1)*9 + (x-1), so Cell_4_2 is at
        // 12.
        for (int y = 1; y <= 9; y++)
        {
            for (int x = 1; x <= 9; x++)
            {
                GameObject go = Obj("Cell_" + x + "_" + y, board.transform);
                Sudoku_Cell_sprite cell = go.AddComponent<Sudoku_Cell_sprite>();
                cell._x = x;
                cell._y = y;
                // Blocks are numbered 0 to 8, left to right then top to bottom: x=5, y=7 gives 2*3
                // + 1 = 7.
                cell._blockID = (y - 1) / 3 * 3 + (x - 1) / 3;
                go.AddComponent<SpriteRenderer>().material = cellMat;
                go.AddComponent<Animator>();
                cell._text = Obj("Num", go.transform).AddComponent<TextMesh>();
                // Indexing _note[n - 1] relies on the cell's array already holding nine slots.
                for (int n = 1; n <= 9; n++)
                {
                    GameObject note = Obj("Note" + n, go.transform);
                    note.AddComponent<TextMesh>().text = n.ToString();
                    note.SetActive(false);
                    cell._note[n - 1] = note;
                }
                cell._cell_mat = cellMat;
                cell._Cell_Near = near;
                cell._Cell_Selected = selected;
                cell._Cell_Same = same;
                cell._Cell_Error = error;
                cells.Add(cell);
            }
        }
        gm._cells = cells.ToArray();

        gm._curLevel = Label(game, "Level");
        gm._curStage = Label(game, "Stage");
        gm._hintNumText = Label(game, "Hints");
        gm._playtimeText = Label(game, "PlayTime");
        gm._lifeText = Label(game, "Life");
        for (int n = 1; n <= 9; n++)
        {
            // The copy gives each lambda its own digit. Capturing n itself would share one
            // variable, and every button would send 10.
            int num = n;
            Btn(game, "Num" + n, () => gm.InputNum(num));
        }
        // Erase sends 0, which InputNum treats as clearing the cell.
        Btn(game, "Erase", () => gm.InputNum(0));
        Btn(game, "Note", gm.SwitchNote);
        Btn(game, "Hint", gm.UseHint);
        Btn(game, "Pause", () => gm.Pause(true));
        Btn(game, "Resume", () => gm.Pause(false));
        P3_MainText mainText = Obj("MainText", game.transform).AddComponent<P3_MainText>();
        mainText._levelNum = Label(mainText.gameObject, "LevelNum");
        mainText._seageNum = Label(mainText.gameObject, "StageNum");

        // ClickFx stays active, while the star and confetti effects start hidden.
        gm._clickEft = Obj("ClickFx", game.transform).AddComponent<ParticleSystem>();
        gm._starEft = Obj("StarFx", game.transform);
        gm._starEft.AddComponent<starFxController>();
        gm._starEft.SetActive(false);
        gm._confettiEft = Obj("Confetti", game.transform);
        gm._confettiEft.SetActive(false);

        gm._resultPop = Window("Result");
        ResultPop_Manager result = gm._resultPop.AddComponent<ResultPop_Manager>();
        result._resultText = Label(gm._resultPop, "Message");
        result._starEft = Obj("Stars", gm._resultPop.transform);
        result._starEft.AddComponent<SoundDelay>();
        // The Next button gets no listener here.
        result._nextBtn = Btn(gm._resultPop, "Next");
        Localize(gm._resultPop, (209, Label(result._nextBtn.gameObject, "Label")));

        gm._stageRewardPop = Window("StageReward");
        gm._stageRewardManager = gm._stageRewardPop.AddComponent<P3_StageRewardManager>();
        // OK and AD are created without listeners.
        gm._stageRewardManager._btnOK = Btn(gm._stageRewardPop, "OK");
        gm._stageRewardManager._btnShowAD = Btn(gm._stageRewardPop, "AD");
        Localize(gm._stageRewardPop, (213, Label(gm._stageRewardPop, "Title")));

        gm._helpPop = Window("Help");
        P3_HelpManager help = gm._helpPop.AddComponent<P3_HelpManager>();
        help._help1 = Obj("Help1", gm._helpPop.transform);
        help._help2 = Obj("Help2", gm._helpPop.transform);
        help._help3 = Obj("Help3", gm._helpPop.transform);
        Btn(gm._helpPop, "Close", popup.HideSub);

        gm._commingSoonPop = Window("ComingSoon");
        Localize(gm._commingSoonPop, (206, Label(gm._commingSoonPop, "Message")));
        // This Close calls Hide on the current window rather than HideSub, unlike the other
        // popups.
        Btn(gm._commingSoonPop, "Close", popup.Hide);

        gm._freeHintPop = Window("FreeHint");
        Localize(gm._freeHintPop, (207, Label(gm._freeHintPop, "Message")));
        Btn(gm._freeHintPop, "Close", popup.HideSub);

        gm._moreGamesPop = Window("MoreGames");
        Localize(gm._moreGamesPop, (208, Label(gm._moreGamesPop, "Message")));
        Btn(gm._moreGamesPop, "Close", popup.HideSub);

        gm._unLockingPop = Window("Unlocking");
        Localize(gm._unLockingPop, (212, Label(gm._unLockingPop, "Message")));
        // OK returns to the level page instead of closing the popup.
        Btn(gm._unLockingPop, "OK", pm.Go_Depth1_LevelBtn);

        // The developer panel.
        GameObject cheatWnd = Obj("Cheat");
        P3_Cheat cheat = cheatWnd.AddComponent<P3_Cheat>();
        cheat._hintNum = Obj("Hint", cheatWnd.transform).AddComponent<InputField>();
        cheat._unlockLevel = Obj("Level", cheatWnd.transform).AddComponent<InputField>();
        cheat._unlockStage = Obj("Stage", cheatWnd.transform).AddComponent<InputField>();
        cheat._btnHint = Btn(cheatWnd, "AddHint");
        cheat._btnUnlockStage = Btn(cheatWnd, "Unlock");
        // Only Reset has a listener; AddHint and Unlock are bare buttons.
        cheat._btnReset = Btn(cheatWnd, "Reset", cheat.ResetData);
        cheat._remainingTimeText = Label(cheatWnd, "Time");
        time._debugtext = Label(cheatWnd, "Debug");
    }

    /// <summary>
    /// With no parent, the object stays at the top level.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Windows start inactive and become visible only when something activates them.
    /// </summary>
    static GameObject Window(string name)
    {
        GameObject go = Obj(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Labels start empty unless a text is given.
    /// </summary>
    static Text Label(GameObject parent, string name, string text = "")
    {
        Text label = Obj(name, parent.transform).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A button without onClick is left for its component to wire.
    /// </summary>
    static Button Btn(GameObject parent, string name, UnityAction onClick = null)
    {
        Button button = Obj(name, parent.transform).AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Each call adds a new LocalString and records the pairs in the order given.
    /// </summary>
    static void Localize(GameObject host, params (int id, Text text)[] labels)
    {
        LocalString local = host.AddComponent<LocalString>();
        foreach ((int id, Text text) in labels)
            local.locasDatas.Add(new LocalData { _stringID = id, _text = text });
    }
}
