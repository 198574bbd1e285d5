/*
 * Builds the game's two scenes in code. Scene 0 holds only the ConfigGame object. Scene 1 holds
 * the camera, the event system, one Managers object carrying every manager component, the
 * gamefield with its pillar, spawn and preview points and death line, the figure templates, and
 * the canvas windows with their texts. Node places an object under a parent, New adds a component
 * to such an object, Label adds a Text and Window adds a window with its Animator.
 */
using System.Collections.Generic;
using CyneVik.HighScore;
using CyneVik.StonePillar;
using CyneVik.StonePillar.gamefield;
using CyneVik.UI;
using CyneVik.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built in code as the editor would hold them. Art is blank: a lock, a star or a
/// page button is a placeholder text.
/// </summary>
public static class Scenes
{
    // The cells of each figure, as x,y pairs: O, I, T, L and S.
    static readonly int[][] FIGURE_CELLS =
    {
        new[] { 0, 0, 1, 0, 0, 1, 1, 1 },
        new[] { -1, 0, 0, 0, 1, 0, 2, 0 },
        new[] { -1, 0, 0, 0, 1, 0, 0, 1 },
        new[] { -1, 0, 0, 0, 1, 0, 1, 1 },
        new[] { -1, 0, 0, 0, 0, 1, 1, 1 },
    };

    public static void BuildStart()
    {
        New<ConfigGame>("ConfigGame", null);
    }

    /// <summary>
    /// Runs while Player.building is set, so nothing gets Awake until the whole scene exists;
    /// LoadPending then wakes the active root objects and their active children.
    /// </summary>
    public static void BuildGame()
    {
        var camera = New<Camera>("Main Camera", null);
        camera.orthographic = true;
        // Size 10 makes the view 20 units high and, on the 720 by 1280 screen, 11.25 wide, so
        // screen x 0 maps to world x -5.625 and x 360 to 0.
        camera.orthographicSize = 10f;
        New<EventSystem>("EventSystem", null).gameObject.AddComponent<DragThresholdUtil>();

        var gameplay = New<GameplayManager>("Managers", null);
        var managers = gameplay.gameObject;
        var hud = managers.AddComponent<HUDManager>();
        var sound = managers.AddComponent<SoundManager>();
        sound.audioSource = managers.AddComponent<AudioSource>();
        sound.menuClickSound = new AudioClip { name = "menu click" };
        managers.AddComponent<AchievementManager>();
        managers.AddComponent<RateUsManager>();
        var levelManager = managers.AddComponent<LevelManager>();
        levelManager.levelDatas = new List<LevelData>();
        // Twenty-five levels, indices 0 to 24: index 0 gets block 3 and no height, 1 no blocks and
        // height 2, 2 both 3 and 2, and 24 block 7 (3 + 24 / 5) and no height.
        for (int i = 0; i < 25; i++)
        {
            // The levels take turns: a block target, a height target, then both.
            levelManager.levelDatas.Add(new LevelData { blockTarget = i % 3 == 1 ? 0 : 3 + i / 5, heightTarget = i % 3 == 0 ? 0 : 2 + i / 6 });
        }

        var gamefield = gameplay.gamefield = New<Gamefield>("Gamefield", null);
        gamefield.pillar = New<BoxCollider2D>("Pillar", gamefield, 0f, -7.5f);
        // A 3 by 5 box centred at y -7.5 puts the pillar's top at -5, the zero of
        // Gamefield.GetHeight: a block centred at y -4.5 gives height 1.
        gamefield.pillar.size = new Vector2(3f, 5f);
        gamefield.pillar.gameObject.layer = LayerMask.NameToLayer("Block");
        // The held figure appears at (0, 7) and the next figure's preview at (4, 8.5), local to
        // the gamefield at the origin.
        gamefield.ruletContainer = Node("Rulet", gamefield, 0f, 7f).transform;
        gamefield.blockPreviewContainer = Node("Preview", gamefield, 4f, 8.5f).transform;
        var deathLine = New<BoxCollider2D>("DeathLine", gamefield);
        // Because the death line is a trigger, Physics2D.Step never rests a body on it; it sends
        // OnTriggerEnter2D to the scripts of a body whose box first overlaps it.
        deathLine.isTrigger = true;
        deathLine.size = new Vector2(100f, 1f);
        deathLine.gameObject.tag = "DeathCollider";
        deathLine.gameObject.AddComponent<DeathCollider>();

        // Prefab templates sit under an inactive holder, so they never run.
        var prefabs = Node("Prefabs", null);
        // Deactivated before anything is added under it: after the build only active objects are
        // woken, so no template gets Awake, Start or Update.
        prefabs.SetActive(false);
        gamefield.figurePrefabs = new FigurePrefab[FIGURE_CELLS.Length];
        for (int i = 0; i < FIGURE_CELLS.Length; i++)
        {
            gamefield.figurePrefabs[i] = Figure(prefabs.transform, FIGURE_CELLS[i]);
        }

        var canvas = Node("Canvas", null).transform;
        hud.mainMenuWindow = Window<MainMenuWindow>(canvas);
        hud.selectModeWindow = Window<SelectModeWindow>(canvas);

        var selectLevels = hud.selectLevelsWindow = Window<SelectLevelsWindow>(canvas);
        selectLevels.prevPageButton = Label(selectLevels, "<").gameObject;
        // Made with a RectTransform because pagesContainer is typed as one; the cast would throw
        // on a plain Transform.
        selectLevels.pagesContainer = (RectTransform)new GameObject("Pages", typeof(RectTransform)).transform;
        selectLevels.pagesContainer.SetParent(selectLevels.transform, false);
        selectLevels.nextPageButton = Label(selectLevels, ">").gameObject;
        selectLevels.pagePrefab = New<PageItemPrefab>("Page", prefabs.transform);
        selectLevels.pagePrefab.levelContainer = Node("Levels", selectLevels.pagePrefab).transform;
        // A page shows once it is chosen.
        selectLevels.pagePrefab.gameObject.SetActive(false);
        var levelItem = selectLevels.levelItemPrefab = New<LevelItemPrefab>("Level", prefabs.transform);
        levelItem.levelNumberText = Label(levelItem);
        levelItem.lockObj = Label(levelItem, "locked").gameObject;
        // Three star labels: UpdateLevelInfo shows those with an index below the status, so status
        // 2 shows two stars and LOCKED (-1) shows none and the lock label.
        levelItem.stars = new[] { Label(levelItem, "*").gameObject, Label(levelItem, "*").gameObject, Label(levelItem, "*").gameObject };

        var target = hud.targetWindow = Window<TargetWindow>(canvas);
        target.countBlockTargetObj = Node("BlockTarget", target);
        target.countBlockTargetText = Label(target.countBlockTargetObj.transform);
        target.heightTargetObj = Node("HeightTarget", target);
        target.heightTargetText = Label(target.heightTargetObj.transform);

        var inGame = hud.inGameWindow = Window<InGameWindow>(canvas);
        inGame.levelNumberContainer = Node("LevelNumber", inGame);
        inGame.levelNumberText = Label(inGame.levelNumberContainer.transform);
        inGame.progressBlock = New<ItemCounterProgress>("BlockProgress", inGame);
        inGame.progressBlock.progressText = Label(inGame.progressBlock);
        inGame.progressHeight = New<ItemCounterProgress>("HeightProgress", inGame);
        inGame.progressHeight.progressText = Label(inGame.progressHeight);
        New<NonDrawingGraphic>("TouchArea", inGame);

        var pause = hud.pauseWindow = Window<PauseWindow>(canvas);
        New<ParticleSystem>("Particles", pause).gameObject.AddComponent<UnscaledTimeParticle>();

        // The three result windows each get three labels in the same order: block count, height,
        // total score.
        var lose = hud.loseWindow = Window<LoseWindow>(canvas);
        lose.countBlockText = Label(lose);
        lose.heightText = Label(lose);
        lose.totalScoreText = Label(lose);
        var completeLevel = hud.completeLevelWindow = Window<CompleteLevelWindow>(canvas);
        completeLevel.countBlockText = Label(completeLevel);
        completeLevel.heightText = Label(completeLevel);
        completeLevel.totalScoreText = Label(completeLevel);
        var completeEndless = hud.completeEndlessWindow = Window<CompleteEndlessWindow>(canvas);
        completeEndless.countBlockText = Label(completeEndless);
        completeEndless.heightText = Label(completeEndless);
        completeEndless.totalScoreText = Label(completeEndless);
    }

    /// <summary>
    /// A figure with its four rotations, each a BlockFigure with a box and a point per cell.
    /// </summary>
    static FigurePrefab Figure(Transform holder, int[] cells)
    {
        var figure = New<FigurePrefab>("Figure", holder);
        figure.objRotates = new BlockFigure[4];
        for (int r = 0; r < 4; r++)
        {
            var block = figure.objRotates[r] = New<BlockFigure>("Rotation " + r, figure);
            // Each rotation has its own body and boxes; Physics2D.Step finds only active ones, so
            // just the shown rotation falls.
            block.cachedRigidbody2D = block.gameObject.AddComponent<Rigidbody2D>();
            block.pointBlocks = new Transform[cells.Length / 2];
            for (int i = 0; i < cells.Length; i += 2)
            {
                // Each rotation turns the cells of the one before by a quarter.
                int x = r % 2 == 0 ? cells[i] : -cells[i + 1], y = r % 2 == 0 ? cells[i + 1] : cells[i];
                // With the extra negation for rotations 2 and 3, a cell (x, y) becomes (x, y),
                // (-y, x), (-x, -y) and (y, -x) for rotations 0 to 3; the cell (1, 1) becomes (1,
                // 1), (-1, 1), (-1, -1) and (1, -1).
                if (r >= 2)
                {
                    x = -x;
                    y = -y;
                }
                // One unit box per cell, offset from the rotation's origin; the Block point at the
                // same spot is what Gamefield.GetHeight reads.
                block.gameObject.AddComponent<BoxCollider2D>().offset = new Vector2(x, y);
                block.pointBlocks[i / 2] = New<SpriteRenderer>("Block", block, x, y).transform;
            }
            block.gameObject.SetActive(r == 0);
        }
        return figure;
    }

    static GameObject Node(string name, Component parent, float x = 0f, float y = 0f)
    {
        var node = new GameObject(name);
        // A null parent leaves the node at the root, where its local position is also its world
        // position.
        node.transform.SetParent(parent?.transform, false);
        node.transform.localPosition = new Vector3(x, y);
        return node;
    }

    static T New<T>(string name, Component parent, float x = 0f, float y = 0f) where T : Component, new()
    {
        return Node(name, parent, x, y).AddComponent<T>();
    }

    static Text Label(Component parent, string text = "")
    {
        var label = New<Text>("Text", parent);
        label.text = text;
        return label;
    }

    static T Window<T>(Transform canvas) where T : WindowPopup, new()
    {
        var window = New<T>(typeof(T).Name, canvas);
        window.animator = window.gameObject.AddComponent<Animator>();
        return window;
    }
}
