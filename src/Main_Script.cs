/*
 * Builds, plays and saves one level board. Start finds the cameras and sound, parks the pig, door
 * and levers off the board, makes the buttons and then calls loadGame. loadGame reads the level's
 * entry from gameSaveLoad into map, a grid of cell codes, and mapObj, the scene object in each
 * cell, and keeps per-kind lists of placed pieces. saveGame walks the same grid in the same
 * row-major order to write the entry back, so the order of each detail list stays matched between
 * the two. The play button drives gamePlay, which copies map into saveMap when a play starts and
 * restores it when the play stops.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public partial class Main_Script : MonoBehaviour {
    /// <summary>
    /// cam is the main camera, whose orthographicSize loadGame sets back to 384; UIcam is moved
    /// back to the origin on every load.
    /// </summary>
    Camera cam, UIcam;
    Sound_Script SC;
    exSprite addLeft, addRight, latarBata, latarLantai, latarDinding;
    UIButtonMaxi swine, door, doorLever, laserLever, blur2, playGame, clearGame, saveBut, rotate;
    UIButtonMaxi continueBut, skipLevelBut, selectLevelBut, buttonMenu;
    SpriteText bestScoreText, scoreTeks;
    AudioSource BGM_Game, Enemy_Alert;
    AnimatePosition animSwine;
    Vector3 lastSavePos;
    /// <summary>
    /// level counts from 1, as SudahMain[level-1] in loadGame shows; gameMode takes the level's
    /// tipeLatar, 1 or 2, and picks the board size.
    /// </summary>
    int level, gameMode, jenisLatar, l, p, idxItem, idxShadow;
    int koorSwineX, koorSwineY, koorPintuX, koorPintuY, doorLeverX, doorLeverY, laserLeverX, laserLeverY;
    /// <summary>
    /// Three values that cekStrLatar sets for the chosen background and then shuffles.
    /// </summary>
    int[] arrRandNum = new int[3];
    /// <summary>
    /// Both grids are indexed [row, column]. saveMap is the copy that gamePlay restores when a play
    /// stops; clean zeroes both.
    /// </summary>
    int[,] map, saveMap;
    /// <summary>
    /// Holds the object standing in each cell, or null where the code is 0; the pig's cell holds
    /// the pig itself.
    /// </summary>
    GameObject[,] mapObj;
    /// <summary>
    /// Half the board's width and height in world units, so cell (0,0) sits at the top-left corner
    /// around the origin.
    /// </summary>
    float xLatarNow, yLatarNow, saveCamX, saveCamY;
    string arahSwine, tempArahSwine, arahkePintu, arahDoorLever, arahLaserLever, namaLatarLantai, namaLatarDinding, tmpTeks;
    /// <summary>
    /// While startPlay is set, clean and saveGame do nothing.
    /// </summary>
    bool startPlay, isStopped, onClear, modeRotate, modePatroli, blhDorong, blhKlik, next, isEndBlur, isZooming, zoomWithKeyDown, holdEnemyAlert, doorClosed;
    // itemInGame holds every piece loadGame made (patrol points too), so reset can drop them all.
    List<GameObject> itemInGame = new List<GameObject>(), springInGame = new List<GameObject>(), portalInGame = new List<GameObject>(), escalatorInGame = new List<GameObject>();
    List<GameObject> wolfInGame = new List<GameObject>(), fanInGame = new List<GameObject>(), laserInGame = new List<GameObject>(), scoutInGame = new List<GameObject>();

    /// <summary>
    /// The listener is added and removed under the same condition, so each registration has a
    /// matching removal.
    /// </summary>
    void OnEnable() {
        if (SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable) {
            Singletone<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_closed", DismissInterstitialAd);
        }
    }

    void OnDisable() {
        if (SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable) {
            Singletone<AndroidAdMobController>.instance.removeEventListener("on_interstitial_ad_closed", DismissInterstitialAd);
        }
    }

    void Start() {
        // Every lookup here runs before loadGame at the end, which needs cam, UIcam, the parked
        // pieces and addLeft and addRight.
        cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        UIcam = GameObject.Find("UICamera").GetComponent<Camera>();
        SC = GameObject.Find("SoundController").GetComponent<Sound_Script>();
        addLeft = GameObject.Find("addLeft").GetComponent<exSprite>();
        addRight = GameObject.Find("addRight").GetComponent<exSprite>();
        // The pig, the door and the levers wait parked off the board, where clean() puts them.
        swine = buat("swine", new Vector3(-780, 530, 700), null);
        door = buat("door", new Vector3(-925, 530, 700), null);
        doorLever = buat("doorLever", new Vector3(-950, -425, 700), null);
        laserLever = buat("laserLever", new Vector3(-870, -425, 700), null);
        blur2 = buat("blur2", new Vector3(0, 0, 100), null);
        playGame = buat("playBut", new Vector3(450, -330, 850), null);
        // These buttons get their handlers straight away; playGame gets null here and only
        // receives gamePlay later.
        clearGame = buat("clearBut", new Vector3(350, -330, 850), gameClear);
        saveBut = buat("saveBut", new Vector3(250, -330, 850), saveGame);
        rotate = buat("rotateBut", new Vector3(150, -330, 850), rotateItem);
        buat("menuBut", new Vector3(-450, 330, 850), klikMenuAtGame);
        buat("refreshBut", new Vector3(-350, 330, 850), klikRefresh);
        buat("zoomBut", new Vector3(-250, 330, 850), klikZooming);
        // Input on the board goes through this full-screen button to checkInput, drawn at z 950
        // behind the buttons at 850.
        UIButton touchArea = Instantiate(Resources.Load("game/touchArea", typeof(UIButton)), new Vector3(0, 0, 950), Quaternion.identity) as UIButton;
        touchArea.name = "touchArea";
        touchArea.AddInputDelegate(checkInput);
        // Until this call runs, 1.5 seconds after Start, pressing play does nothing because its
        // delegate is still null.
        Invoke("delayToKlikPlay", 1.5f);
        // The game music outlives a refresh; MainScreen_Script drops it on the way back.
        if (GameObject.Find("BGM-Game(Clone)") == null) {
            BGM_Game = Instantiate(Resources.Load("game/BGM-Game", typeof(AudioSource))) as AudioSource;
            DontDestroyOnLoad(BGM_Game);
        } else {
            BGM_Game = GameObject.Find("BGM-Game(Clone)").GetComponent<AudioSource>();
        }
        // With music on, the game track plays at MusicVolume divided by 1.67, for example 1
        // becomes about 0.6; with music off it is 0.
        BGM_Game.volume = SaveValue.Instance.MUSIC ? SaveValue.Instance.MusicVolume/1.67f : 0;
        if (GameObject.Find("BGM-Main(Clone)") != null) {
            GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>().Stop();
        }
        // The level chosen on the select screen; loadGame reads it and DismissInterstitialAd
        // reuses it.
        level = GlobalInstance.Instance.LEVELSELECTED;
        loadGame();
    }

    /// <summary>
    /// Loads the prefab "game/" + nama from Resources, places it at pos and gives it the name, so
    /// later GameObject.Find lookups see the plain name rather than "(Clone)". The delegate may be
    /// null for pieces that take no clicks.
    /// </summary>
    UIButtonMaxi buat(string nama, Vector3 pos, EZValueChangedDelegate klik) {
        UIButtonMaxi obj = Instantiate(Resources.Load("game/" + nama, typeof(UIButtonMaxi)), pos, Quaternion.identity) as UIButtonMaxi;
        obj.name = nama;
        obj.SetValueChangedDelegate(klik);
        return obj;
    }

    // The centre of a cell; saveGame's conversion back to a cell undoes it.
    Vector3 sel(int x, int y) {
        // For example, on board 1 (xLatarNow 512, yLatarNow 384), cell (0,0) maps to (-448, 320)
        // and cell (7,5) to (448, -320), at z 700.
        return new Vector3(x*128 + 64 - xLatarNow, yLatarNow - y*128 - 64, 700);
    }

    /// <summary>
    /// Every piece placed this way goes into itemInGame, which is how reset later finds it to
    /// destroy it.
    /// </summary>
    GameObject taruh(string nama, int x, int y) {
        GameObject obj = buat(nama, sel(x, y), null).gameObject;
        itemInGame.Add(obj);
        return obj;
    }

    /// <summary>
    /// Builds level `level` from gameSaveLoad the way saveGame writes it: the cell codes row by row
    /// (1 is the pig), the detail lists taken in scan order, then fans, lasers and scouts, the door
    /// and the levers from their own coordinates.
    /// </summary>
    void loadGame() {
        // The old pieces are dropped and the per-kind lists emptied first, because the loop below
        // uses each list's Count as the index into the level's detail data.
        reset();
        startPlay = isEndBlur = isZooming = false;
        // 384 is half of a 768-unit board-1 height (6 rows of 128), so the small board fills the
        // view.
        cam.orthographicSize = 384;
        UIcam.transform.position = new Vector3(0, 0, 0);
        blur2.transform.position = new Vector3(0, 0, 100);
        blur2.SetColor(new Color(1, 1, 1, 1));
        // Find returns the first entry whose levelGame matches, or null if none does.
        var soal = gameSaveLoad._DataSoal.dataLevel.Find(d => d.levelGame == level);
        if (soal == null) {
            // A level not in the data opens as an empty board of its set; saveGame then adds it.
            soal = new saveSoalStructure.SusunanSoal.LevelDetail();
            soal.tipeLatar = level>60 ? 2 : 1;
            // For example, level 50 gives tipeLatar 1 and jenisLatar 3, the warehouse background
            // in cekStrLatar; level 70 gives tipeLatar 2 and jenisLatar 1.
            soal.jenisLatar = level>80 ? 2 : level>60 ? 1 : level>36 ? 3 : level>12 ? 2 : 1;
            // 48 is 8 columns by 6 rows and 108 is 12 by 9, the two board sizes set just below,
            // all cells 0.
            soal.mapping.AddRange(new int[soal.tipeLatar == 1 ? 48 : 108]);
        }
        gameMode = soal.tipeLatar;
        jenisLatar = soal.jenisLatar;
        // Board 1 fills the screen; board 2 fills the zoomed-out view (orthographicSize 575).
        p = gameMode == 1 ? 8 : 12;
        l = gameMode == 1 ? 6 : 9;
        // For example, board 2 has 12 columns and 9 rows, so xLatarNow is 768 and yLatarNow is
        // 576.
        xLatarNow = p*64;
        yLatarNow = l*64;
        // Board 2 has the side panels where continue and skip put them back.
        if (gameMode == 2) {
            addLeft.transform.position = new Vector3(-887, 0, 750);
            addRight.transform.position = new Vector3(887, 0, 750);
            addLeft.transform.localScale = addRight.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        }
        map = new int[l, p];
        mapObj = new GameObject[l, p];
        // -1 stays if no cell holds code 1.
        koorSwineX = koorSwineY = -1;
        arahSwine = tempArahSwine = soal.arahPandangSwine;
        int idxWall = 0;
        for (int y = 0; y<l; y++) {
            for (int x = 0; x<p; x++) {
                // mapping is row-major: cell (x, y) is at y*p + x. For example, on board 1, cell
                // (3,2) is entry 19.
                map[y, x] = soal.mapping[y*p + x];
                if (map[y, x] == 1) {
                    koorSwineX = x;
                    koorSwineY = y;
                    swine.transform.position = sel(x, y);
                    mapObj[y, x] = swine.gameObject;
                } else if (map[y, x] != 0) {
                    // Each other non-zero code loads the prefab "item" plus the code, for example
                    // code 12 loads "item12".
                    mapObj[y, x] = taruh("item" + map[y, x], x, y);
                }
                // The Nth spring, portal, escalator or wolf met in scan order takes entry N of its
                // detail list, counted by how many of that kind were already added. The lists must
                // hold at least as many entries as there are such cells.
                if (map[y, x] == 12) {
                    mapObj[y, x].AddComponent<extraItems_script>().arahExtraItem = soal.dataSpring[springInGame.Count].arahSpring;
                    springInGame.Add(mapObj[y, x]);
                } else if (map[y, x] == 13) {
                    extraItems_script portal = mapObj[y, x].AddComponent<extraItems_script>();
                    portal.koorPortalX = soal.dataPortal[portalInGame.Count].portalX;
                    portal.koorPortalY = soal.dataPortal[portalInGame.Count].portalY;
                    portalInGame.Add(mapObj[y, x]);
                } else if (map[y, x] == 14) {
                    mapObj[y, x].AddComponent<extraItems_script>().arahExtraItem = soal.dataEscalator[escalatorInGame.Count].arahEscalator;
                    escalatorInGame.Add(mapObj[y, x]);
                } else if (map[y, x] == 17) {
                    wolf_script wolf = mapObj[y, x].AddComponent<wolf_script>();
                    var dataWolf = soal.dataWolf[wolfInGame.Count];
                    wolf.tempArahWolf = dataWolf.arahPandangWolf;
                    // Each patrol point becomes a "patroli" piece in its own cell. It goes into
                    // itemInGame too, so reset destroys it with the rest.
                    for (int a = 0; a<dataWolf.patroliPathX.Count; a++) {
                        wolf.patroli.Add(taruh("patroli", dataWolf.patroliPathX[a], dataWolf.patroliPathY[a]));
                    }
                    wolfInGame.Add(mapObj[y, x]);
                } else if (map[y, x] == 19 && y!=0 && y!=l-1 && x!=0 && x!=p-1) {
                    mapObj[y, x].transform.eulerAngles = new Vector3(0, 0, soal.dataWall[idxWall++].rotateZ);
                }
            }
        }
        // Taken after the grid is built, so a stop before any play restores the loaded layout.
        saveMap = (int[,])map.Clone();
        // Fans, lasers and scouts are not cell codes in map. Each is placed from its own
        // coordinates, and the script keeps those coordinates so saveGame can write them back.
        foreach (var d in soal.dataFan) {
            fan_script fan = taruh("fan", d.fanX, d.fanY).AddComponent<fan_script>();
            fan.arahFan = d.ArahAngin;
            fan.koorFanX = d.fanX;
            fan.koorFanY = d.fanY;
            fanInGame.Add(fan.gameObject);
        }
        foreach (var d in soal.dataLaser) {
            laser_script laser = taruh("laser", d.laserX, d.laserY).AddComponent<laser_script>();
            laser.arahLaser = d.arahLaser;
            laser.laserX = d.laserX;
            laser.laserY = d.laserY;
            laserInGame.Add(laser.gameObject);
        }
        foreach (var d in soal.dataScout) {
            scout_script scout = taruh("scout", d.scoutX, d.scoutY).AddComponent<scout_script>();
            scout.arahScout = d.arahScout;
            scout.scoutX = d.scoutX;
            scout.scoutY = d.scoutY;
            scoutInGame.Add(scout.gameObject);
        }
        koorPintuX = soal.koorXPintu;
        koorPintuY = soal.koorYPintu;
        arahkePintu = soal.arahMenujuPintu;
        doorClosed = soal.pintuTertutup;
        doorLeverX = soal.koorXTuasPintu;
        doorLeverY = soal.koorYTuasPintu;
        arahDoorLever = soal.arahTuasPintu;
        laserLeverX = soal.koorXTuasLaser;
        laserLeverY = soal.koorYTuasLaser;
        arahLaserLever = soal.arahTuasLaser;
        // -1 leaves the piece parked.
        if (koorPintuX != -1) door.transform.position = sel(koorPintuX, koorPintuY);
        if (doorLeverX != -1) doorLever.transform.position = sel(doorLeverX, doorLeverY);
        if (laserLeverX != -1) laserLever.transform.position = sel(laserLeverX, laserLeverY);

        // Loading a level counts as playing it: it is recorded as the last level and marked as
        // played, then written to file.
        SaveValue.Instance.LastLevelPlay = level;
        SaveValue.Instance.SudahMain[level-1] = true;
        SaveValue.Instance.saveToFile();
        // This must run before the two background sprites are made, because it sets the resource
        // names they load.
        cekStrLatar();
        // The old background pair is destroyed before the new pair is made, so a reload or a level
        // change leaves only one pair.
        if (latarLantai != null) {
            Destroy(latarLantai.gameObject);
            Destroy(latarDinding.gameObject);
        }
        latarLantai = Instantiate(Resources.Load("game/" + namaLatarLantai, typeof(exSprite)), new Vector3(0, 0, 900), Quaternion.identity) as exSprite;
        latarDinding = Instantiate(Resources.Load("game/" + namaLatarDinding, typeof(exSprite)), new Vector3(0, 0, 800), Quaternion.identity) as exSprite;
        if (!BGM_Game.isPlaying) BGM_Game.Play();
        // Started last, after the board size and the camera size are set for this level.
        StartCoroutine(delayCheckCam());
    }

    // Drops the pieces loadGame made; the pig, the door and the levers stay.
    void reset() {
        // Only objects in itemInGame are destroyed. The other lists only point at some of those
        // same objects, so clearing them is enough.
        for (int a = 0; a<itemInGame.Count; a++) {
            Destroy(itemInGame[a]);
        }
        itemInGame.Clear();
        springInGame.Clear();
        portalInGame.Clear();
        escalatorInGame.Clear();
        wolfInGame.Clear();
        fanInGame.Clear();
        laserInGame.Clear();
        scoutInGame.Clear();
    }

    // Starts a play of the board, keeping it in saveMap, or stops it and puts saveMap back.
    void gamePlay(IUIObject obj) {
        // The first press starts a play and snapshots map; the next press stops it, restores map
        // from the snapshot and sets isStopped.
        if (!startPlay) {
            startPlay = true;
            saveMap = (int[,])map.Clone();
            StartCoroutine(delayReady());
        } else {
            startPlay = false;
            isStopped = true;
            blhKlik = false;
            // Frame 0 is the button's stopped look; gamePlayReady switches it to frame 1 once the
            // play is ready.
            playGame.gotoAndStop(0);
            map = (int[,])saveMap.Clone();
        }
    }

    /// <summary>
    /// Re-enables clicks and shows the button's second frame once the play is ready.
    /// </summary>
    void gamePlayReady() {
        blhKlik = true;
        playGame.gotoAndStop(1);
    }

    /// <summary>
    /// Runs when the blur animation ends and moves blur2 to x -3000, out of view; loadGame puts it
    /// back at the origin.
    /// </summary>
    void overBlur(EZAnimation anim) {
        isEndBlur = true;
        blur2.transform.position = new Vector3(-3000, 0, 100);
    }

    // The angle in degrees from the first point to the second.
    float getDegree(float x1, float y1, float x2, float y2) {
        // For example, from (0,0) to (0,10) this gives 90, and from (0,0) to (10,0) it gives 0.
        return Mathf.Atan2(y2 - y1, x2 - x1) * Mathf.Rad2Deg;
    }

    // Goes on as the skip does: the next level, or the level select past the last one it may play.
    void DismissInterstitialAd() {
        // In the demo the limit is MaxFreeLevel, otherwise 100. Only a level past that limit goes
        // to the level select, with the current scene recorded as the one before.
        if (level > (SaveValue.Instance.IN_DEMO ? GlobalInstance.Instance.MaxFreeLevel : 100)) {
            GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
            GlobalInstance.Instance.ChangeScene("InLevelSelect");
        } else {
            loadGame();
        }
    }

    void delayToKlikPlay() {
        // Plays only begin once this runs; see Start.
        playGame.SetValueChangedDelegate(gamePlay);
    }

    void gameClear(IUIObject obj) {
        // onClear is set before clean runs; if clean's guard stops it, onClear stays true.
        onClear = true;
        clean();
    }

    void clean() {
        // Nothing is cleared while a play runs or while rotate mode or patrol mode is on.
        if (!startPlay && !modeRotate && !modePatroli) {
            doorLever.gotoAndStop(0);
            blhDorong = false;
            clearGame.playAnimCode(0);

            // The same parking spots that Start uses. Coordinates of -1 and empty direction
            // strings mark each piece as off the board, as loadGame and saveGame expect.
            swine.transform.position = new Vector3(-780f, 530f, 700f);
            swine.transform.eulerAngles = new Vector3(0f, 0f, 0f);
            koorSwineX = koorSwineY = -1;
            arahSwine = "";
            tempArahSwine = "";

            door.transform.position = new Vector3(-925, 530, door.transform.position.z);
            // getDegree straight up returns 90, so the door ends at 0 degrees; each lever's
            // getDegree to the right returns 0.
            door.transform.eulerAngles = new Vector3(0f, 0f, getDegree(door.transform.position.x, door.transform.position.y, door.transform.position.x, door.transform.position.y+10)-90);
            arahkePintu = "";
            koorPintuX = -1;
            koorPintuY = -1;

            doorLever.transform.position = new Vector3(-950, -425, doorLever.transform.position.z);
            doorLever.transform.eulerAngles = new Vector3(0f, 0f, getDegree(doorLever.transform.position.x, doorLever.transform.position.y, doorLever.transform.position.x+10, doorLever.transform.position.y));
            arahDoorLever = "";
            doorLeverX = -1;
            doorLeverY = -1;

            laserLever.transform.position = new Vector3(-870, -425, laserLever.transform.position.z);
            laserLever.transform.eulerAngles = new Vector3(0f, 0f, getDegree(laserLever.transform.position.x, laserLever.transform.position.y, laserLever.transform.position.x+10, laserLever.transform.position.y));
            arahLaserLever = "";
            laserLeverX = -1;
            laserLeverY = -1;
            // Both grids are zeroed, so a later stop or a save sees an empty board.
            for (int y = 0; y<l; y++) {
                for (int x = 0; x<p; x++) {
                    map[y, x] = saveMap[y, x] = 0;
                    mapObj[y, x] = null;
                }
            }
            // reset runs after the grid loop, and the grids are empty by then, so no cell points
            // at a destroyed piece.
            reset();
            idxItem = 0;
            idxShadow = 0;
            onClear = false;
        }
    }

    /// <summary>
    /// Writes the board back into gameSaveLoad as this level's entry, in the order loadGame reads
    /// it, then saves. It does nothing while a play runs.
    /// </summary>
    void saveGame(IUIObject obj) {
        // -1 means this level has no entry yet, so it will be appended.
        int cekLevel = -1;
        if (!startPlay) {
            saveBut.playAnimCode(0);
            var fileSoal = new saveSoalStructure.SusunanSoal.LevelDetail();
            fileSoal.mapping = new List<int>();
            List<saveSoalStructure.SusunanSoal.LevelDetail.WolfDetail> fileWolf = new List<saveSoalStructure.SusunanSoal.LevelDetail.WolfDetail>();
            saveSoalStructure.SusunanSoal.LevelDetail.WolfDetail fWf = new saveSoalStructure.SusunanSoal.LevelDetail.WolfDetail();
            fWf.patroliPathX = new List<int>();
            fWf.patroliPathY = new List<int>();
            List<saveSoalStructure.SusunanSoal.LevelDetail.FanDetail> fileFan = new List<saveSoalStructure.SusunanSoal.LevelDetail.FanDetail>();
            saveSoalStructure.SusunanSoal.LevelDetail.FanDetail fFn = new saveSoalStructure.SusunanSoal.LevelDetail.FanDetail();
            List<saveSoalStructure.SusunanSoal.LevelDetail.SpringDetail> fileSpring = new List<saveSoalStructure.SusunanSoal.LevelDetail.SpringDetail>();
            saveSoalStructure.SusunanSoal.LevelDetail.SpringDetail fSg = new saveSoalStructure.SusunanSoal.LevelDetail.SpringDetail();
            List<saveSoalStructure.SusunanSoal.LevelDetail.PortalDetail> filePortal = new List<saveSoalStructure.SusunanSoal.LevelDetail.PortalDetail>();
            saveSoalStructure.SusunanSoal.LevelDetail.PortalDetail fPr = new saveSoalStructure.SusunanSoal.LevelDetail.PortalDetail();
            List<saveSoalStructure.SusunanSoal.LevelDetail.EscalatorDetail> fileEsc = new List<saveSoalStructure.SusunanSoal.LevelDetail.EscalatorDetail>();
            saveSoalStructure.SusunanSoal.LevelDetail.EscalatorDetail fEg = new saveSoalStructure.SusunanSoal.LevelDetail.EscalatorDetail();
            List<saveSoalStructure.SusunanSoal.LevelDetail.LaserDetail> fileLaser = new List<saveSoalStructure.SusunanSoal.LevelDetail.LaserDetail>();
            saveSoalStructure.SusunanSoal.LevelDetail.LaserDetail fLr = new saveSoalStructure.SusunanSoal.LevelDetail.LaserDetail();
            List<saveSoalStructure.SusunanSoal.LevelDetail.ScoutDetail> fileScout = new List<saveSoalStructure.SusunanSoal.LevelDetail.ScoutDetail>();
            saveSoalStructure.SusunanSoal.LevelDetail.ScoutDetail fSt = new saveSoalStructure.SusunanSoal.LevelDetail.ScoutDetail();
            List<saveSoalStructure.SusunanSoal.LevelDetail.WallDetail> fileWall = new List<saveSoalStructure.SusunanSoal.LevelDetail.WallDetail>();
            saveSoalStructure.SusunanSoal.LevelDetail.WallDetail fWl = new saveSoalStructure.SusunanSoal.LevelDetail.WallDetail();
            fileSoal.tipeLatar = gameMode;
            fileSoal.jenisLatar = jenisLatar;
            fileSoal.levelGame = level;
            // Same row-major scan as loadGame, so the Nth spring, portal, escalator, wolf or
            // interior wall found here lands at index N of its list.
            for (int y = 0; y<l; y++) {
                for (int x = 0; x<p; x++) {
                    fileSoal.mapping.Add(map[y, x]);
                    if (map[y, x] == 12) {
                        // A new detail object is made for each cell only when more than one of
                        // that kind exists. With exactly one, the object made above is filled and
                        // added once.
                        if (springInGame.Count>1) {
                            fSg = new saveSoalStructure.SusunanSoal.LevelDetail.SpringDetail();
                        }
                        for (int a = 0; a<springInGame.Count; a++) {
                            // The cell's object is matched against the list by identity to find
                            // the script that holds its direction.
                            if (mapObj[y, x] == springInGame[a].gameObject) {
                                fSg.arahSpring = springInGame[a].gameObject.GetComponent<extraItems_script>().arahExtraItem;
                                break;
                            }
                        }
                        fileSpring.Add(fSg);
                    } else if (map[y, x] == 13) {
                        if (portalInGame.Count>1) {
                            fPr = new saveSoalStructure.SusunanSoal.LevelDetail.PortalDetail();
                        }
                        for (int a = 0; a<portalInGame.Count; a++) {
                            if (mapObj[y, x] == portalInGame[a].gameObject) {
                                fPr.portalX = portalInGame[a].gameObject.GetComponent<extraItems_script>().koorPortalX;
                                fPr.portalY = portalInGame[a].gameObject.GetComponent<extraItems_script>().koorPortalY;
                                break;
                            }
                        }
                        filePortal.Add(fPr);
                    } else if (map[y, x] == 14) {
                        if (escalatorInGame.Count>1) {
                            fEg = new saveSoalStructure.SusunanSoal.LevelDetail.EscalatorDetail();
                        }
                        for (int a = 0; a<escalatorInGame.Count; a++) {
                            if (mapObj[y, x] == escalatorInGame[a].gameObject) {
                                fEg.arahEscalator = escalatorInGame[a].gameObject.GetComponent<extraItems_script>().arahExtraItem;
                                break;
                            }
                        }
                        fileEsc.Add(fEg);
                    } else if (map[y, x] == 17) {
                        if (wolfInGame.Count>1) {
                            fWf = new saveSoalStructure.SusunanSoal.LevelDetail.WolfDetail();
                            fWf.patroliPathX = new List<int>();
                            fWf.patroliPathY = new List<int>();
                        }
                        // A wolf's saved facing is tempArahWolf, the same field loadGame fills, so
                        // a save then load keeps it.
                        fWf.arahPandangWolf = mapObj[y, x].GetComponent<wolf_script>().tempArahWolf;
                        if (mapObj[y, x].GetComponent<wolf_script>().patroli.Count>0) {
                            for (int a = 0; a<mapObj[y, x].GetComponent<wolf_script>().patroli.Count; a++) {
                                var tmpPat = mapObj[y, x].GetComponent<wolf_script>().patroli[a];
                                // Undoes sel. For example, on board 1 a point at cell (2,1) sits
                                // at (-192, 192): -192 + 512 = 320, and 320 / 128 = 2.5, which
                                // truncates to 2; 192 - 384 = -192, whose absolute value 192 / 128
                                // = 1.5 truncates to 1.
                                var toX = (int)(Mathf.Abs(tmpPat.transform.position.x+xLatarNow)/128f);
                                var toY = (int)(Mathf.Abs(tmpPat.transform.position.y-yLatarNow)/128f);
                                fWf.patroliPathX.Add(toX);
                                fWf.patroliPathY.Add(toY);
                            }
                        }

                        fileWolf.Add(fWf);
                    } else if (map[y, x] == 19 && y!=0 && y!=l-1 && x!=0 && x!=p-1) {
                        fWl = new saveSoalStructure.SusunanSoal.LevelDetail.WallDetail();
                        // The angle is read back from the transform, in the range 0 to 360, and
                        // truncated to an int.
                        fWl.rotateZ = (int)mapObj[y, x].transform.eulerAngles.z;
                        fileWall.Add(fWl);
                    }
                }
            }

            // Fans, lasers and scouts are saved in list order, which is the order loadGame placed
            // them or later code added them.
            if (fanInGame.Count>0) {
                for (int a = 0; a<fanInGame.Count; a++) {
                    if (fanInGame.Count>1) {
                        fFn = new saveSoalStructure.SusunanSoal.LevelDetail.FanDetail();
                    }
                    fFn.ArahAngin = fanInGame[a].gameObject.GetComponent<fan_script>().arahFan;
                    fFn.fanX = fanInGame[a].gameObject.GetComponent<fan_script>().koorFanX;
                    fFn.fanY = fanInGame[a].gameObject.GetComponent<fan_script>().koorFanY;
                    fileFan.Add(fFn);
                }
            }

            if (laserInGame.Count>0) {
                for (int a = 0; a<laserInGame.Count; a++) {
                    if (laserInGame.Count>1) {
                        fLr = new saveSoalStructure.SusunanSoal.LevelDetail.LaserDetail();
                    }
                    fLr.arahLaser = laserInGame[a].gameObject.GetComponent<laser_script>().arahLaser;
                    fLr.laserX = laserInGame[a].gameObject.GetComponent<laser_script>().laserX;
                    fLr.laserY = laserInGame[a].gameObject.GetComponent<laser_script>().laserY;
                    fileLaser.Add(fLr);
                }
            }

            if (scoutInGame.Count>0) {
                for (int a = 0; a<scoutInGame.Count; a++) {
                    if (scoutInGame.Count>1) {
                        fSt = new saveSoalStructure.SusunanSoal.LevelDetail.ScoutDetail();
                    }
                    fSt.arahScout = scoutInGame[a].gameObject.GetComponent<scout_script>().arahScout;
                    fSt.scoutX = scoutInGame[a].gameObject.GetComponent<scout_script>().scoutX;
                    fSt.scoutY = scoutInGame[a].gameObject.GetComponent<scout_script>().scoutY;
                    fileScout.Add(fSt);
                }
            }
            // tempArahSwine is saved rather than arahSwine, matching loadGame, which fills both
            // from the same value.
            fileSoal.arahPandangSwine = tempArahSwine;
            fileSoal.koorXPintu = koorPintuX;
            fileSoal.koorYPintu = koorPintuY;
            fileSoal.arahMenujuPintu = arahkePintu;
            fileSoal.pintuTertutup = doorClosed;
            fileSoal.koorXTuasPintu = doorLeverX;
            fileSoal.koorYTuasPintu = doorLeverY;
            fileSoal.arahTuasPintu = arahDoorLever;
            fileSoal.koorXTuasLaser = laserLeverX;
            fileSoal.koorYTuasLaser = laserLeverY;
            fileSoal.arahTuasLaser = arahLaserLever;

            // Emptied so that the loops below, not any default contents, decide what each list
            // holds.
            fileSoal.dataWolf.Clear();
            fileSoal.dataFan.Clear();
            fileSoal.dataSpring.Clear();
            fileSoal.dataPortal.Clear();
            fileSoal.dataEscalator.Clear();
            fileSoal.dataLaser.Clear();
            fileSoal.dataScout.Clear();
            fileSoal.dataWall.Clear();
            // A linear search for this level's index in the data list.
            for (int a = 0; a<gameSaveLoad._DataSoal.dataLevel.Count; a++) {
                if (gameSaveLoad._DataSoal.dataLevel[a].levelGame == level) {
                    cekLevel = a;
                    break;
                }
            }
            // A new entry goes at the end, and each detail list is filled on that last element,
            // which is fileSoal itself.
            if (cekLevel == -1) {
                gameSaveLoad._DataSoal.dataLevel.Add(fileSoal);
                for (int a = 0; a<fileWolf.Count; a++) {
                    gameSaveLoad._DataSoal.dataLevel[gameSaveLoad._DataSoal.dataLevel.Count-1].dataWolf.Add(fileWolf[a]);
                }
                for (int a = 0; a<fileFan.Count; a++) {
                    gameSaveLoad._DataSoal.dataLevel[gameSaveLoad._DataSoal.dataLevel.Count-1].dataFan.Add(fileFan[a]);
                }
                for (int a = 0; a<fileSpring.Count; a++) {
                    gameSaveLoad._DataSoal.dataLevel[gameSaveLoad._DataSoal.dataLevel.Count-1].dataSpring.Add(fileSpring[a]);
                }
                for (int a = 0; a<filePortal.Count; a++) {
                    gameSaveLoad._DataSoal.dataLevel[gameSaveLoad._DataSoal.dataLevel.Count-1].dataPortal.Add(filePortal[a]);
                }
                for (int a = 0; a<fileEsc.Count; a++) {
                    gameSaveLoad._DataSoal.dataLevel[gameSaveLoad._DataSoal.dataLevel.Count-1].dataEscalator.Add(fileEsc[a]);
                }
                for (int a = 0; a<fileLaser.Count; a++) {
                    gameSaveLoad._DataSoal.dataLevel[gameSaveLoad._DataSoal.dataLevel.Count-1].dataLaser.Add(fileLaser[a]);
                }
                for (int a = 0; a<fileScout.Count; a++) {
                    gameSaveLoad._DataSoal.dataLevel[gameSaveLoad._DataSoal.dataLevel.Count-1].dataScout.Add(fileScout[a]);
                }
                for (int a = 0; a<fileWall.Count; a++) {
                    gameSaveLoad._DataSoal.dataLevel[gameSaveLoad._DataSoal.dataLevel.Count-1].dataWall.Add(fileWall[a]);
                }
            } else {
                // The old entry is replaced by fileSoal, whose lists were just cleared. Each Count
                // therefore equals a on every pass, so every item is appended and the replace
                // branch is not taken here.
                gameSaveLoad._DataSoal.dataLevel[cekLevel] = fileSoal;
                for (int a = 0; a<fileWolf.Count; a++) {
                    if (gameSaveLoad._DataSoal.dataLevel[cekLevel].dataWolf.Count == a) {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataWolf.Add(fileWolf[a]);
                    } else {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataWolf[a] = fileWolf[a];
                    }
                }
                for (int a = 0; a<fileFan.Count; a++) {
                    if (gameSaveLoad._DataSoal.dataLevel[cekLevel].dataFan.Count == a) {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataFan.Add(fileFan[a]);
                    } else {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataFan[a] = fileFan[a];
                    }
                }
                for (int a = 0; a<fileSpring.Count; a++) {
                    if (gameSaveLoad._DataSoal.dataLevel[cekLevel].dataSpring.Count == a) {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataSpring.Add(fileSpring[a]);
                    } else {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataSpring[a] = fileSpring[a];
                    }
                }
                for (int a = 0; a<filePortal.Count; a++) {
                    if (gameSaveLoad._DataSoal.dataLevel[cekLevel].dataPortal.Count == a) {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataPortal.Add(filePortal[a]);
                    } else {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataPortal[a] = filePortal[a];
                    }
                }
                for (int a = 0; a<fileEsc.Count; a++) {
                    if (gameSaveLoad._DataSoal.dataLevel[cekLevel].dataEscalator.Count == a) {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataEscalator.Add(fileEsc[a]);
                    } else {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataEscalator[a] = fileEsc[a];
                    }
                }
                for (int a = 0; a<fileLaser.Count; a++) {
                    if (gameSaveLoad._DataSoal.dataLevel[cekLevel].dataLaser.Count == a) {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataLaser.Add(fileLaser[a]);
                    } else {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataLaser[a] = fileLaser[a];
                    }
                }
                for (int a = 0; a<fileScout.Count; a++) {
                    if (gameSaveLoad._DataSoal.dataLevel[cekLevel].dataScout.Count == a) {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataScout.Add(fileScout[a]);
                    } else {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataScout[a] = fileScout[a];
                    }
                }
                for (int a = 0; a<fileWall.Count; a++) {
                    if (gameSaveLoad._DataSoal.dataLevel[cekLevel].dataWall.Count == a) {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataWall.Add(fileWall[a]);
                    } else {
                        gameSaveLoad._DataSoal.dataLevel[cekLevel].dataWall[a] = fileWall[a];
                    }
                }

            }
            // Written only after the entry is fully built, so the saved data matches the current
            // board.
            gameSaveLoad.Save();
        }
    }

    /// <summary>
    /// Makes loop random swaps of two positions, each chosen anywhere in the array; a swap may pick
    /// the same position twice and leave the array as it was.
    /// </summary>
    private void RandomArrayInt(int[] arrInt, int loop) {
        int tmpRandom1, tmpRandom2, tmpSave;
        for (int a = 0; a<loop; a++) {
            tmpRandom1 = Random.Range(0, arrInt.Length);
            tmpRandom2 = Random.Range(0, arrInt.Length);
            tmpSave = arrInt[tmpRandom1];
            arrInt[tmpRandom1] = arrInt[tmpRandom2];
            arrInt[tmpRandom2] = tmpSave;
        }
    }

    /// <summary>
    /// Picks the floor and wall sprite names for the board size and background kind, and sets and
    /// shuffles the three values in arrRandNum with 20 swaps.
    /// </summary>
    private void cekStrLatar() {
        if (gameMode == 1) {
            if (jenisLatar == 1) {
                arrRandNum[0] = 10;
                arrRandNum[1] = 11;
                arrRandNum[2] = 12;
                RandomArrayInt(arrRandNum, 20);
                namaLatarLantai = "latar_kecil-kayu-lantai";
                namaLatarDinding = "latar_kecil-kayu-dinding";
            } else if (jenisLatar == 2) {
                arrRandNum[0] = 10;
                arrRandNum[1] = 11;
                arrRandNum[2] = 12;
                RandomArrayInt(arrRandNum, 20);
                namaLatarLantai = "latar_kecil-lantai";
                namaLatarDinding = "latar_kecil-dinding";
            } else if (jenisLatar == 3) {
                arrRandNum[0] = 7;
                arrRandNum[1] = 8;
                arrRandNum[2] = 9;
                RandomArrayInt(arrRandNum, 20);
                namaLatarLantai = "latar_kecil-warehouse-lantai";
                namaLatarDinding = "latar_kecil-warehouse-dinding";
            }
        } else if (gameMode == 2) {
            if (jenisLatar == 1) {
                arrRandNum[0] = 4;
                arrRandNum[1] = 5;
                arrRandNum[2] = 6;
                RandomArrayInt(arrRandNum, 20);
                namaLatarLantai = "latar_besar-lantai";
                namaLatarDinding = "latar_besar-dinding";
            } else if (jenisLatar == 2) {
                arrRandNum[0] = 1;
                arrRandNum[1] = 2;
                arrRandNum[2] = 3;
                RandomArrayInt(arrRandNum, 20);
                namaLatarLantai = "latar_besar-dungeon-lantai";
                namaLatarDinding = "latar_besar-dungeon-dinding";
            }
        }
    }
}
