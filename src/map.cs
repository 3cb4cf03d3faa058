/*
 * Builds the track for the current stage from prefabs that Awake loads from Resources paths
 * "map/{chapter}.{piece}" into ar_map. reset clears the pieces, pooled columns, targets and
 * decorations, then generate lays a start piece, the stage's pieces chosen by getMapPool, a goal
 * piece, 15 pooled clearMap tiles and 30 decorations along +z. tz and ty hold where the next piece
 * goes. While game.instance is in the clear state, Update keeps extending tiles and decorations
 * ahead of the hero. load must run before generate, and generate sets chapter before makeDeco
 * reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using Ez.Pooly;

public class map : MonoBehaviour
{
  public static map instance;

  public List<GameObject> ar_noReset;
  public List<List<GameObject>> ar_map = new List<List<GameObject>>();
  private float decoGap = 50f;
  private float mapGap = 48f;

  public Transform box_column;
  public Transform box_target;
  public Transform box_deco;
  public GameObject startMap;
  public GameObject goalMap;
  public Transform clearMap;
  public Transform[] pre_deco;
  public Transform[] pre_column;

  public List<GameObject> ar_generated = new List<GameObject>();
  public float startZ;
  public float goalZ;

  private int lastDecoN = 0;
  private int stage;
  private int chapter;

  public float tz;
  public float ty;

  void Awake()
  {
    instance = GetComponent<map>();
    load();
  }


  // Use this for initialization
  void Start()
  {
    reset();
  }

  // Update is called once per frame
  void Update()
  {
    if (game.instance.st_game == game.en_game.clear)
    {
      // Keeps decorations about 20 slots (1000 units at decoGap 50) ahead of the hero: with the
      // hero at z 3000, decorations spawn until lastDecoN reaches 81.
      while (hero.instance.transform.position.z >= (lastDecoN - 20) * decoGap)
      {
        makeDeco();
      }

      // Keeps clearMap tiles laid at least 300 units past the hero's z.
      while (hero.instance.transform.position.z >= tz - 300f)
      {
        Pooly.Spawn(clearMap, new Vector3(0f, ty, tz), Quaternion.identity, box_deco);
        tz += mapGap;
      }
    }
  }

  public void reset()
  {
    lastDecoN = 0;

    for (int n = 0; n < ar_generated.Count; n++)
    {
      Destroy(ar_generated[n]);
    }
    for (int a = box_column.childCount - 1; a >= 0; a--)
    {
      Pooly.Despawn(box_column.GetChild(a));
    }
    for (int a = box_target.childCount - 1; a >= 0; a--)
    {
      Destroy(box_target.GetChild(a).gameObject);
    }
    for (int a = box_deco.childCount - 1; a >= 0; a--)
    {
      Pooly.Despawn(box_deco.GetChild(a));
    }
    // Destroy takes effect at the end of the frame, so childCount and the child indices stay
    // stable while this loop runs forward.
    for (int a = 0; a < transform.childCount; a++)
    {
      if (!ar_noReset.Contains(transform.GetChild(a).gameObject))
      {
        Destroy(transform.GetChild(a).gameObject);
      }
    }
    generate(game.instance.currentStage);
  }

  private void load()
  {
    bool bl = false;
    // Loads chapter by chapter and stops at the first chapter with no piece 0. Within a chapter,
    // pieces load up to the first missing index: map/2.0 and map/2.1 with no map/2.2 give
    // ar_map[2] two pieces.
    for (int n = 0; ; n++)
    {
      List<GameObject> ar = new List<GameObject>();
      for (int a = 0; ; a++)
      {

        string str = "map/" + n.ToString() + "." + a.ToString();
        GameObject gbj = Resources.Load(str, typeof(GameObject)) as GameObject;
        if (gbj != null)
        {
          ar.Add(gbj);
        }
        else
        {
          if (a == 0)
            bl = true;
          else
            ar_map.Add(ar);
          break;
        }
      }
      if (bl)
        break;
    }
  }

  public void generate(int stage)
  {
    // The stage number used below comes from game.instance.currentStage, and chapter from
    // currentChapter.
    stage = game.instance.currentStage;
    chapter = game.instance.currentChapter;

    //set time race
    if (stage % 10 == 0)
    {
      // Stages divisible by 10 are time races.
      game.instance.bl_timeRace = true;
    }
    else
    {
      game.instance.bl_timeRace = false;
    }

    ar_generated = new List<GameObject>();
    List<GameObject> ar = getMapPool(stage);

    GameObject gbj = Instantiate<GameObject>(startMap, transform);
    gbj.transform.position = Vector3.zero;
    ar_generated.Add(gbj);

    // The start piece sits at z 0, the first stage piece begins at z 24, and each piece advances
    // tz by mapGap 48.
    tz = 24f;
    ty = 0f;

    for (int n = 0; n < ar.Count; n++)
    {
      // idx is the piece's overall position: every fifth piece steps down 5 and forward 5, the
      // others drop 0.01, and odd ones are mirrored in x. For stage 23 with four pieces, they land
      // at z 24, 72, 125 (y -5.02, idx 25) and 173, and the goal lands at z 221, y -5.04.
      int idx = stage + n;
      if (idx % 5 == 0)
      {
        ty -= 5f;
        tz += 5f;
      }
      else
      {
        ty -= 0.01f;
      }
      gbj = Instantiate<GameObject>(ar[n], transform);
      gbj.transform.position = new Vector3(0f, ty, tz);
      gbj.transform.localScale = new Vector3(idx % 2 == 0 ? 1f : -1f, 1f, 1f);
      tz += mapGap;
      ar_generated.Add(gbj);
    }
    gbj = Instantiate<GameObject>(goalMap, transform);
    ty -= 0.01f;
    gbj.transform.position = new Vector3(0f, ty, tz);
    ar_generated.Add(gbj);
    tz += mapGap;
    ty -= 0.01f;

    // goalZ lies 30 units past the first tile after the goal, which gives 299 for the stage 23
    // trace above.
    goalZ = tz + 30f;
    for (int n = 0; n < 15; n++)
    {
      Pooly.Spawn(clearMap, new Vector3(0f, ty, tz), Quaternion.identity, box_deco);
      tz += mapGap;
    }
    for (int n = 0; n < 30; n++)
    {
      makeDeco();
    }
  }

  private void makeDeco()
  {
    // Each decoration comes from the current chapter's pool and lands 55 to 85 units to the left
    // or right, below the track, at z lastDecoN*50 with a random rotation.
    Transform tr = Pooly.Spawn(pre_deco[chapter], new Vector3((Random.Range(0, 2) == 0 ? 1 : -1) * Random.Range(55f, 85f), Random.Range(-60f, -90f), (lastDecoN) * decoGap), Quaternion.identity, box_deco);
    tr.eulerAngles = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
    lastDecoN++;
  }

  private List<GameObject> getMapPool(int stage)
  {
    List<GameObject> ar = new List<GameObject>();
    int n2;
    int n;
    // A negative stage repeats one piece five times: -13 gives five copies of ar_map[1][3].
    if (stage < 0)
    {
      n2 = -stage;
      n = n2 / 10;
      n2 = n2 % 10;
      List<GameObject> ar2 = ar_map[n];
      for (int n3 = 0; n3 < 5; n3++)
      {
        ar.Add(ar2[n2]);
      }
      return ar;
    }

    // For positive stages, the tens digit picks the chapter and the ones digit picks a piece
    // pattern: stage 23 uses ar_map[2] pieces 0, 1, 2, 1.
    n = stage / 10;
    n2 = stage % 10;

    int[] coding = new int[0];
    switch (n2)
    {
      case 1: coding = new int[]{ 0, 0, 1 }; break;
      case 2: coding = new int[]{ 1, 0, 1 }; break;
      case 3: coding = new int[]{ 0, 1, 2, 1 }; break;
      case 4: coding = new int[]{ 1, 2, 0, 2 }; break;
      case 5: coding = new int[]{ 0, 2, 1, 2, 3 }; break;
      case 6: coding = new int[]{ 1, 2, 1 }; break;
      case 7: coding = new int[]{ 1, 2, 3, 2 }; break;
      case 8: coding = new int[]{ 1, 3, 2, 3 }; break;
      case 9: coding = new int[]{ 1, 3, 2, 3, 4 }; break;
      // Stages ending in 0 use pieces 0 to 5 of the previous chapter's list, so stage 20 draws
      // from ar_map[1].
      case 0: coding = new int[] { 0, 1, 2, 3, 4, 5 }; n = n - 1; break;
    }

    List<GameObject> ar3 = ar_map[n];
    for (int n3 = 0; n3 < coding.Length; n3++)
    {
      ar.Add(ar3[coding[n3]]);
    }

    return ar;
  }
}
