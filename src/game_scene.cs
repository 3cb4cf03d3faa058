/*
 * Builds the "game" scene when the host loads it: register hands build to EngineHost, and build
 * creates prefabs, the manager object, sound, light, hero, camera rig, map and the whole UI tree,
 * setting each script's fields and button listeners. Map pieces and skins are also registered as
 * prefabs under "map/g.p" and "skin/code" paths. Small helpers make named children, UI objects,
 * texts, localised labels and buttons, and setField writes private fields by reflection. Panels
 * are filled while active and switched off with SetActive(false) only afterwards.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The "game" scene in code, since engine scene files are not written: registers the placeholder
/// prefabs under their Resources paths and builds every object with the fields the scripts read.
/// Art is blank: named empty clips, sprites, materials and boxes.
/// </summary>
public static class game_scene
{
  /// <summary>
  /// Floors and pads go on this layer and the hero's ground mask is built from it, so both sides
  /// change together.
  /// </summary>
  const int groundLayer = 8;

  public static void register()
  {
    // Only hands over build; nothing is created until the scene is loaded.
    EngineHost.RegisterScene("game", build);
  }

  static void build()
  {
    // These three effect prefabs are shared by the block prefab, every piece and the hero.
    Transform ef_wave = effect("ef_wave"), ef_destroy = effect("ef_destroy"), ef_hitBottom = effect("ef_hitBottom");
    GameObject blockPrefab = EngineHost.NewPrefab("block");
    makeBlock(blockPrefab, "block", ef_wave, ef_destroy);
    // Four groups of six kinds make 24 pieces, "map/0.0" to "map/3.5"; p alone picks the layout,
    // so every group holds the same six kinds and g only changes the name.
    for (int g = 0; g < 4; g++)
    {
      for (int p = 0; p < 6; p++)
      {
        EngineHost.RegisterPrefab("map/" + g + "." + p, piece(g + "." + p, p, blockPrefab, ef_wave, ef_destroy));
      }
    }
    // One prefab per table row, keyed by its code column; row["code"] throws KeyNotFoundException
    // if the table has no such column.
    foreach (var row in CSVReader.Read("skin"))
    {
      EngineHost.RegisterPrefab("skin/" + row["code"], skinPrefab(row["code"].ToString()));
    }

    // Managers, built first so the tables are read before the UI wakes.
    GameObject gbj_game = new GameObject("game");
    game g_game = gbj_game.AddComponent<game>();
    gbj_game.AddComponent<value_manager>();
    gbj_game.AddComponent<localStr>();
    gbj_game.AddComponent<skin_manager>();
    gbj_game.AddComponent<stage_manager>();
    gbj_game.AddComponent<skin_manager_back>();
    service_manager services = gbj_game.AddComponent<service_manager>();
    gbj_game.AddComponent<ads_manager>();
    gbj_game.AddComponent<purchase_manager>();
    gbj_game.AddComponent<renveria_igaworks>();
    resolution_manager resolution = gbj_game.AddComponent<resolution_manager>();
    // Three palettes of five colours whose lit channels are 0.6, 0.9 and 0.3; see colors.
    g_game.ar_stageColor = colors(0.6f);
    g_game.ar_stageColor2 = colors(0.9f);
    g_game.ar_stageColor3 = colors(0.3f);
    g_game.ar_bottomMat = new Material[5];
    for (int i = 0; i < 5; i++)
    {
      g_game.ar_bottomMat[i] = new Material(Shader.Find("Standard")) { name = "bottom" + i };
    }

    GameObject gbj_sound = new GameObject("sound");
    sound_manager sound = gbj_sound.AddComponent<sound_manager>();
    sound.bgm = clip("bgm");
    // Each clip's position in names becomes its index in ar_sound, so reordering names moves the
    // clips.
    string[] names = { "clear", "over2", "destroy2", "hit3", "hit2", "hit1", "homerun", "boost", "jump", "select", "new", "setup", "pause" };
    sound.ar_sound = new AudioClip[names.Length];
    for (int i = 0; i < names.Length; i++)
    {
      sound.ar_sound[i] = clip(names[i]);
    }

    GameObject gbj_light = new GameObject("light");
    // The only light, set at 449 to follow the hero.
    g_game.ar_light = new Light[] { gbj_light.AddComponent<Light>() };

    // Hero, resting on the start piece.
    GameObject gbj_hero = new GameObject("hero");
    // The floor top is at y 0 and a default SphereCollider has radius 0.5, so y 0.5 puts the ball
    // on the start floor, which runs from z 0 to 24.
    gbj_hero.transform.position = new Vector3(0f, 0.5f, 4f);
    gbj_hero.AddComponent<Rigidbody>();
    gbj_hero.AddComponent<SphereCollider>();
    hero h = gbj_hero.AddComponent<hero>();
    h.boostTime = 2f;
    h.sound_turn = gbj_hero.AddComponent<AudioSource>();
    h.ef_hitBottom = ef_hitBottom;
    h.box_skin = child("box_skin", gbj_hero.transform).transform;
    h.ef_boost = child("ef_boost", gbj_hero.transform);
    h.ef_boost_aura = child("ef_boost_aura", gbj_hero.transform).transform;
    h.ef_clear = child("ef_clear", gbj_hero.transform);
    h.ef_boostTail = child("ef_boostTail", gbj_hero.transform).AddComponent<ParticleSystem>();
    // All three probes sit 0.45 below the centre, just above the floor under a 0.5 radius: two at
    // x ±0.2, z 0.3 and one straight below.
    Transform[] probes = {
      child("groundCheck0", gbj_hero.transform, new Vector3(-0.2f, -0.45f, 0.3f)).transform,
      child("groundCheck1", gbj_hero.transform, new Vector3(0.2f, -0.45f, 0.3f)).transform,
      child("groundCheck2", gbj_hero.transform, new Vector3(0f, -0.45f, 0f)).transform };
    // GetField finds only private instance fields, so these names must match hero exactly or
    // SetValue is called on null and throws.
    setField(h, "ar_groundCheck", probes);
    // 1 << 8 = 256, a mask holding only the ground layer.
    setField(h, "m_WhatIsGround", (LayerMask)(1 << groundLayer));
    gbj_light.AddComponent<follow>().target = gbj_hero.transform;

    // Camera rig following the hero.
    GameObject gbj_cam = new GameObject("cam_game");
    gbj_cam.transform.position = gbj_hero.transform.position;
    cam_game rig = gbj_cam.AddComponent<cam_game>();
    rig.target = gbj_hero.transform;
    rig.tr_dir = child("dir", gbj_cam.transform).transform;
    // The 30° pitch puts dist, 12 back along local z, at about 12 sin 30° = 6 up and 12 cos 30° ≈
    // 10.4 behind the rig.
    rig.tr_dir.localEulerAngles = new Vector3(30f, 0f, 0f);
    rig.tr_dist = child("dist", rig.tr_dir, new Vector3(0f, 0f, -12f)).transform;
    GameObject gbj_camera = child("camera", rig.tr_dist);
    Camera camera = gbj_camera.AddComponent<Camera>();
    gbj_camera.AddComponent<cam>().camera = camera;
    // The one camera serves both the fov and the safe area lists, with a ratio of 1.
    resolution.cam_fov = new Camera[] { camera };
    resolution.cam_safeArea = new Camera[] { camera };
    resolution.cam_fov_ratio = new float[] { 1f };

    // Map.
    GameObject gbj_map = new GameObject("map");
    map m = gbj_map.AddComponent<map>();
    GameObject box_column = child("box_column", gbj_map.transform), box_target = child("box_target", gbj_map.transform), box_deco = child("box_deco", gbj_map.transform);
    m.box_column = box_column.transform;
    m.box_target = box_target.transform;
    m.box_deco = box_deco.transform;
    // The three container boxes are the objects listed in ar_noReset.
    m.ar_noReset = new System.Collections.Generic.List<GameObject> { box_column, box_target, box_deco };
    m.startMap = EngineHost.NewPrefab("start");
    // floor centres the box at length / 2, so the start floor runs z 0 to 24 and the goal floor z
    // 0 to 48.
    floor(m.startMap, 24f);
    m.goalMap = EngineHost.NewPrefab("goal");
    floor(m.goalMap, 48f);
    // A trigger 10 wide, 4 high and 2 deep, 10 along the goal piece, tagged clearZone.
    GameObject zone = child("clearZone", m.goalMap.transform, new Vector3(0f, 1f, 10f), new Vector3(10f, 4f, 2f));
    zone.tag = "clearZone";
    zone.AddComponent<BoxCollider>().isTrigger = true;
    m.clearMap = EngineHost.NewPrefab("clear").transform;
    // Scaled to the footprint of a 48-long piece floor, 10 wide.
    m.clearMap.localScale = new Vector3(10f, 1f, 48f);
    m.pre_deco = new Transform[5];
    m.pre_column = new Transform[5];
    for (int i = 0; i < 5; i++)
    {
      m.pre_deco[i] = EngineHost.NewPrefab("deco" + i).transform;
      m.pre_column[i] = EngineHost.NewPrefab("column" + i).transform;
    }

    GameObject box_3d = new GameObject("box_3d");
    // The holder for the cars panel's 3D objects starts inactive.
    box_3d.SetActive(false);

    // UI.
    GameObject gbj_ui = ui("ui", null);
    gbj_ui.AddComponent<ui_manager>();
    Transform root = gbj_ui.transform;

    GameObject stageBar = ui("stageBar", root);
    ui_stageBar bar = stageBar.AddComponent<ui_stageBar>();
    bar.tx_currentStage = text("tx_currentStage", stageBar.transform, "");
    bar.tx_nextStage = text("tx_nextStage", stageBar.transform, "");
    bar.bar = (RectTransform)ui("bar", stageBar.transform).transform;
    bar.bar.sizeDelta = new Vector2(400f, 20f);
    // A label's text starts empty and its code is kept on local_ui_tx.
    bar.gbj_comingSoon = label("comingSoon", stageBar.transform, "coming_soon").gameObject;

    GameObject main = ui("main", root);
    ui_main u_main = main.AddComponent<ui_main>();
    GameObject quit = ui("quit", root);
    main.AddComponent<androidEscapeQuitOpen>().gbj_quit = quit;
    label("tx_tap", main.transform, "tap");
    u_main.ipf_stage = ui("ipf_stage", main.transform).AddComponent<InputField>();
    button("bt_go", main.transform, u_main.goStage);
    GameObject cars = ui("cars", main.transform);
    GameObject mode = ui("mode", main.transform);
    // The lambdas capture cars and mode, so these buttons switch those panels on, and each panel's
    // bt_close switches it off.
    GameObject bt_cars = button("bt_cars", main.transform, () => cars.SetActive(true)).gameObject;
    bt_cars.AddComponent<bt_cars>().gbj_notice = ui("notice", bt_cars.transform);
    button("bt_mode", main.transform, () => mode.SetActive(true));
    Button bt_sound = button("bt_sound", main.transform, sound.soundOnOff);
    bt_sound sound_icon = bt_sound.gameObject.AddComponent<bt_sound>();
    sound_icon.img = bt_sound.gameObject.AddComponent<Image>();
    sound_icon.ar_sprite = new Sprite[] { sprite("sound_on"), sprite("sound_off") };
    Button bt_rank = button("bt_rank", main.transform, null);
    // No call is passed to button because the handler belongs to a bt_rank component added to the
    // button afterwards.
    bt_rank.onClick.AddListener(bt_rank.gameObject.AddComponent<bt_rank>().openTotalRank);
    Button bt_rankTime = button("bt_rankTime", main.transform, null);
    bt_rankTime.onClick.AddListener(bt_rankTime.gameObject.AddComponent<bt_rank>().openTimeRaceRank);
    u_main.ar_timeRaceObj = new GameObject[] { bt_rankTime.gameObject };
    button("bt_restore", main.transform, services.restorePurchases);
    button("bt_noAds", main.transform, null).gameObject.AddComponent<bt_noAds>();
    button("bt_reviveTest", main.transform, g_game.setReviveTest);
    button("bt_reset", main.transform, g_game.resetAll);
    tx_version version = ui("tx_version", main.transform).AddComponent<tx_version>();
    version.tx = version.gameObject.AddComponent<Text>();

    ui_cars u_cars = cars.AddComponent<ui_cars>();
    cars.AddComponent<androidEscapeGbj>();
    u_cars.pre_skinList = skinListPrefab();
    u_cars.box_3d = box_3d.transform;
    u_cars.layerName_3d = "UI";
    u_cars.ui_scroll_contents = ui("scroll", cars.transform).transform;
    u_cars.ui_grid = ui("grid", u_cars.ui_scroll_contents).AddComponent<GridLayoutGroup>();
    u_cars.ui_grid.cellSize = new Vector2(200f, 200f);
    u_cars.ui_grid.spacing = new Vector2(20f, 0f);
    button("bt_close", cars.transform, () => cars.SetActive(false));
    // Switched off only after its children are built, so the panel starts hidden.
    cars.SetActive(false);

    ui_mode u_mode = mode.AddComponent<ui_mode>();
    mode.AddComponent<androidEscapeGbj>();
    u_mode.pre_bt_stage = stageButtonPrefab();
    u_mode.box_bt_stage = ui("stages", mode.transform).transform;
    Button bt_stage = button("bt_stage", mode.transform, null);
    bt_mode_stage best = bt_stage.gameObject.AddComponent<bt_mode_stage>();
    best.bt = bt_stage;
    best.tx = text("tx", bt_stage.transform, "");
    // The stage button's handler is the bt_mode_stage component on the same object.
    bt_stage.onClick.AddListener(best.OnClick);
    button("bt_close", mode.transform, () => mode.SetActive(false));
    mode.SetActive(false);

    GameObject gbj_gameUi = ui("game", root);
    ui_game u_game = gbj_gameUi.AddComponent<ui_game>();
    androidEscapeFunc escape = gbj_gameUi.AddComponent<androidEscapeFunc>();
    escape.func = new UnityEvent();
    // Escape runs the same pause as bt_pause.
    escape.func.AddListener(u_game.pause);
    u_game.gbj_pause = button("bt_pause", gbj_gameUi.transform, u_game.pause).gameObject;
    u_game.gbj_unPause = button("bt_unPause", gbj_gameUi.transform, u_game.unPause).gameObject;
    // Only the pause button shows at first.
    u_game.gbj_unPause.SetActive(false);
    button("bt_restart", gbj_gameUi.transform, u_game.reset);
    GameObject boostBar = ui("boostBar", gbj_gameUi.transform);
    ui_boostBar u_boost = boostBar.AddComponent<ui_boostBar>();
    u_boost.rt = (RectTransform)ui("fill", boostBar.transform).transform;
    u_boost.rt.sizeDelta = new Vector2(300f, 20f);
    u_boost.img = u_boost.rt.gameObject.AddComponent<Image>();
    u_boost.img.color = new Color(1f, 1f, 1f);
    // The fill starts white, and plusColor is kept separately on ui_boostBar.
    u_boost.plusColor = new Color(1f, 0.8f, 0.2f);
    GameObject tx_time = text("tx_time", gbj_gameUi.transform, "").gameObject;
    tx_time.AddComponent<tx_currentTimeScore>();
    GameObject tx_best = text("tx_best", gbj_gameUi.transform, "").gameObject;
    tx_best.AddComponent<tx_bestTimeScore>();
    u_game.ar_timeRaceObj = new GameObject[] { tx_time, tx_best };
    GameObject gameOver = ui("gameOver", gbj_gameUi.transform);
    ui_gameOver u_over = gameOver.AddComponent<ui_gameOver>();
    Button revive = button("revive", gameOver.transform, null);
    revive.onClick.AddListener(revive.gameObject.AddComponent<bt_revive>().onClick);
    rewardIsReadyChecker checker = revive.gameObject.AddComponent<rewardIsReadyChecker>();
    checker.bt = revive;
    checker.normal = ui("normal", revive.transform);
    checker.loading = ui("loading", revive.transform);
    checker.wifi = ui("wifi", revive.transform);
    // Of the three revive states only wifi is left active here.
    checker.normal.SetActive(false);
    checker.loading.SetActive(false);
    u_over.s_revive = revive.gameObject;
    u_over.s_restart = button("restart", gameOver.transform, g_game.setStateMain).gameObject;
    gameOver.SetActive(false);
    // The whole in-game UI starts hidden.
    gbj_gameUi.SetActive(false);

    GameObject clear = ui("clear", root);
    ui_clear u_clear = clear.AddComponent<ui_clear>();
    Button bt_next = button("bt_next", clear.transform, u_clear.next);
    // Escape on the clear panel presses bt_next.
    clear.AddComponent<androidEscapeBt>().bt_target = bt_next;
    u_clear.obj_newScore = label("newScore", clear.transform, "new_record").gameObject;
    GameObject clearTime = text("tx_time", clear.transform, "").gameObject;
    clearTime.AddComponent<tx_currentTimeScore>();
    u_clear.ar_timeRaceObj = new GameObject[] { clearTime };
    clear.SetActive(false);

    GameObject pop_rate = ui("pop_rate", root);
    label("tx", pop_rate.transform, "rate");
    Button bt_rate = button("bt_rate", pop_rate.transform, null);
    urlLink_platform link = bt_rate.gameObject.AddComponent<urlLink_platform>();
    link.url_android = "market://details?id=com.example.ballrace";
    link.url_ios = "itms-apps://itunes.apple.com/app/id0";
    bt_rate.onClick.AddListener(link.link);
    // Both listeners run in the order added: link, then setWasRate.
    bt_rate.onClick.AddListener(g_game.setWasRate);
    button("bt_close", pop_rate.transform, () => pop_rate.SetActive(false));
    pop_rate.SetActive(false);

    GameObject gbj_message = ui("pop_message", root);
    pop_message message = gbj_message.AddComponent<pop_message>();
    message.pop = ui("pop", gbj_message.transform);
    message.tx = text("tx", message.pop.transform, "");
    message.ar_bt = new GameObject[2];
    message.ar_tx_bt = new Text[2];
    for (int i = 0; i < 2; i++)
    {
      // Copying i gives each lambda its own index; capturing the loop variable would pass 2 to
      // both buttons.
      int n = i;
      Button bt = button("bt" + i, message.pop.transform, () => message.OnClick(n));
      message.ar_bt[i] = bt.gameObject;
      message.ar_tx_bt[i] = text("tx", bt.transform, "");
    }

    // startShow is false on the quit panel's Panel component.
    quit.AddComponent<Panel>().startShow = false;
    ui_quit u_quit = quit.AddComponent<ui_quit>();
    quit.AddComponent<androidEscapeGbj>();
    label("tx", quit.transform, "quit");
    button("bt_yes", quit.transform, u_quit.quit);
    button("bt_no", quit.transform, () => quit.SetActive(false));

    ui("onlyIOS", root).AddComponent<onlyIOS>();
    ui("onlyAndroid", root).AddComponent<onlyAndroid>();
  }

  static GameObject child(string name, Transform parent, Vector3 position = default(Vector3), Vector3? scale = null)
  {
    GameObject gbj = new GameObject(name);
    // worldPositionStays is false, so position and scale below are taken in the parent's space;
    // scale defaults to one when none is given.
    gbj.transform.SetParent(parent, false);
    gbj.transform.localPosition = position;
    gbj.transform.localScale = scale ?? Vector3.one;
    return gbj;
  }

  static GameObject ui(string name, Transform parent)
  {
    // Built with a RectTransform, which UI objects need.
    GameObject gbj = new GameObject(name, typeof(RectTransform));
    gbj.transform.SetParent(parent, false);
    return gbj;
  }

  static Text text(string name, Transform parent, string value)
  {
    Text tx = ui(name, parent).AddComponent<Text>();
    tx.text = value;
    return tx;
  }

  static Text label(string name, Transform parent, string code)
  {
    Text tx = text(name, parent, "");
    tx.gameObject.AddComponent<local_ui_tx>().code = code;
    return tx;
  }

  static Button button(string name, Transform parent, UnityAction call)
  {
    Button bt = ui(name, parent).AddComponent<Button>();
    // A null call leaves the button without a listener so the caller can add one from a component
    // created later.
    if (call != null)
    {
      bt.onClick.AddListener(call);
    }
    return bt;
  }

  static void setField(object target, string field, object value)
  {
    // Only non-public instance fields are searched, so a public field of that name is not found.
    target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
  }

  static Color[] colors(float light)
  {
    // The lit value goes to one channel for the first three colours and to two channels for the
    // last two, e.g. colors(0.6f)[3] = (0.6, 0.6, 0.4).
    return new Color[] {
      new Color(light, 0.4f, 0.4f), new Color(0.4f, light, 0.4f), new Color(0.4f, 0.4f, light),
      new Color(light, light, 0.4f), new Color(light, 0.4f, light) };
  }

  static AudioClip clip(string name)
  {
    // One sample, one channel, 44100 Hz, not streamed.
    return AudioClip.Create(name, 1, 1, 44100, false);
  }

  static Sprite sprite(string name)
  {
    // A 1 by 1 texture with its pivot at the bottom-left corner.
    Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);
    s.name = name;
    return s;
  }

  static Transform effect(string name)
  {
    GameObject gbj = EngineHost.NewPrefab(name);
    gbj.AddComponent<ef>();
    return gbj.transform;
  }

  /// <summary>
  /// A piece's first child is its floor, tagged "bottom", on the ground layer; its material comes
  /// from map_cell on the piece, or else from BottomMaterialSwitch.
  /// </summary>
  static void floor(GameObject piece, float length, bool cell = false)
  {
    // For length 48, centre (0, -0.5, 24) and scale (10, 1, 48) give a box spanning x -5 to 5, y
    // -1 to 0 and z 0 to 48.
    GameObject gbj = child("floor", piece.transform, new Vector3(0f, -0.5f, length / 2), new Vector3(10f, 1f, length));
    gbj.tag = "bottom";
    gbj.layer = groundLayer;
    gbj.AddComponent<BoxCollider>();
    MeshRenderer renderer = gbj.AddComponent<MeshRenderer>();
    if (cell)
    {
      // map_cell goes on the piece, not on the floor, and no BottomMaterialSwitch is added.
      piece.AddComponent<map_cell>();
    }
    else
    {
      gbj.AddComponent<BottomMaterialSwitch>().TargetRenderer = renderer;
    }
  }

  static block makeBlock(GameObject gbj, string tag, Transform ef_wave, Transform ef_destroy)
  {
    // The tag distinguishes the kinds, as "block", "blockRed" and "wall".
    gbj.tag = tag;
    gbj.AddComponent<BoxCollider>();
    block b = gbj.AddComponent<block>();
    b.ef_wave = ef_wave;
    b.ef_destroy = ef_destroy;
    return b;
  }

  /// <summary>One of the six kinds of piece, each 48 long; obstacles stand off the middle lane.</summary>
  static GameObject piece(string name, int kind, GameObject blockPrefab, Transform ef_wave, Transform ef_destroy)
  {
    GameObject gbj = EngineHost.NewPrefab(name);
    // Kind 0 is the only kind with a map_cell floor and a column loader, 6 below the middle of the
    // piece.
    floor(gbj, 48f, kind == 0);
    if (kind == 0)
    {
      child("column", gbj.transform, new Vector3(0f, -6f, 24f)).AddComponent<column_loader>();
    }
    // Kind 1 has two blocks and a spawn point, 2 a boost pad and two blocks, 3 only a jump pad, 4
    // a rotating wall and 5 a moving block and a flag.
    switch (kind)
    {
      case 1:
        makeBlock(child("block", gbj.transform, new Vector3(-3f, 0.5f, 12f)), "block", ef_wave, ef_destroy);
        makeBlock(child("blockRed", gbj.transform, new Vector3(3f, 0.5f, 24f)), "blockRed", ef_wave, ef_destroy);
        child("spawn", gbj.transform, new Vector3(-3f, 0.5f, 36f)).AddComponent<pre_spawn>().pre = blockPrefab.transform;
        break;
      case 2:
      case 3:
        // Centre -0.049 and height 0.1 make the pad span y -0.099 to 0.001, just over the floor
        // top; its tag equals its name.
        GameObject pad = child(kind == 2 ? "boost" : "jump", gbj.transform, new Vector3(0f, -0.049f, 8f), new Vector3(10f, 0.1f, 4f));
        pad.tag = pad.name;
        pad.layer = groundLayer;
        pad.AddComponent<BoxCollider>();
        if (kind == 2)
        {
          makeBlock(child("block", gbj.transform, new Vector3(-3f, 0.5f, 24f)), "block", ef_wave, ef_destroy);
          makeBlock(child("block", gbj.transform, new Vector3(3f, 0.5f, 36f)), "block", ef_wave, ef_destroy);
        }
        break;
      case 4:
        GameObject wall = child("wall", gbj.transform, new Vector3(3f, 1f, 24f), new Vector3(3f, 2f, 0.5f));
        Rigidbody rigid = wall.AddComponent<Rigidbody>();
        // Kinematic, so physics forces do not move the wall and wall_rot drives it through rigid.
        rigid.isKinematic = true;
        wall.AddComponent<wall_rot>().rigid = rigid;
        makeBlock(wall, "wall", ef_wave, ef_destroy).bl_randomY = false;
        break;
      case 5:
        GameObject moving = child("block", gbj.transform, new Vector3(-3f, 0.5f, 24f));
        makeBlock(moving, "block", ef_wave, ef_destroy);
        iTweenAnimation ita = moving.AddComponent<iTweenAnimation>();
        // moveBy of 2 on x, from x = -3.
        ita.moveBy = new Vector3(2f, 0f, 0f);
        itweenDelay delay = moving.AddComponent<itweenDelay>();
        delay.target = moving.transform;
        delay.ita = ita;
        delay.delayTime = 0.5f;
        // Runs for each of the four groups, so each kind-5 piece gets its own "flag" prefab.
        child("flag", gbj.transform, new Vector3(4.5f, 0f, 40f)).AddComponent<pre_instantiate>().pre = EngineHost.NewPrefab("flag");
        break;
    }
    return gbj;
  }

  static GameObject skinPrefab(string code)
  {
    GameObject gbj = EngineHost.NewPrefab("skin" + code);
    skin s = gbj.AddComponent<skin>();
    s.ef_tail = child("ef_tail", gbj.transform, new Vector3(0f, 0f, -0.5f));
    s.ar_wheel = new Transform[4];
    for (int i = 0; i < 4; i++)
    {
      // Wheels 0 and 2 sit at x -0.4, 1 and 3 at x 0.4; wheels 0 and 1 at z 0.3, 2 and 3 at z
      // -0.3, all at y -0.3.
      s.ar_wheel[i] = child("wheel" + i, gbj.transform, new Vector3(i % 2 == 0 ? -0.4f : 0.4f, -0.3f, i < 2 ? 0.3f : -0.3f)).transform;
    }
    return gbj;
  }

  static GameObject skinListPrefab()
  {
    GameObject gbj = EngineHost.NewPrefab("skinList");
    skinList s = gbj.AddComponent<skinList>();
    // The whole item is the button, and its click goes to the skinList on the same object.
    gbj.AddComponent<Button>().onClick.AddListener(s.OnClick);
    s.gbj_own = ui("own", gbj.transform);
    s.gbj_unlock = ui("unlock", gbj.transform);
    s.gbj_unlockTime = ui("unlockTime", gbj.transform);
    s.gbj_stage = ui("stage", gbj.transform);
    s.tx_stage = text("tx", s.gbj_stage.transform, "");
    s.gbj_time = ui("time", gbj.transform);
    s.tx_time = text("tx", s.gbj_time.transform, "");
    s.gbj_veil = ui("veil", gbj.transform);
    return gbj;
  }

  static GameObject stageButtonPrefab()
  {
    GameObject gbj = EngineHost.NewPrefab("bt_stage");
    bt_mode_rankGame b = gbj.AddComponent<bt_mode_rankGame>();
    b.bt = gbj.AddComponent<Button>();
    // The button's click goes to the bt_mode_rankGame on the same object.
    b.bt.onClick.AddListener(b.OnClick);
    b.tx = text("tx", gbj.transform, "");
    return gbj;
  }
}
