/*
 * Skin selection screen. It builds one list entry and one rotating 3D preview for each skin in
 * skin_manager.ar_skin, with entry i and preview i sharing an index, and keeps the 3D row scrolled
 * in step with the UI scroll view. Enabling refreshes the entries and shows the row; disabling
 * hides the row and refreshes bt_cars.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ui_cars : MonoBehaviour {

    public static ui_cars instance;

    public GameObject pre_skinList;
    public Transform box_3d;
    public string layerName_3d;
    public Transform ui_scroll_contents;
    public GridLayoutGroup ui_grid;
    float ui_list_space;
    float d3_list_space = 2;

    List<skinList> ar_skinList = new List<skinList>();

    bool bl_drag;
    Vector3 box3d_spos;
    Vector3 drag_spos;
    Vector3 drag_dpos;


    private void Awake()
    {
        instance = GetComponent<ui_cars>();
        // Distance between neighbouring cells in the UI grid; the 3D row scrolls in units of this
        // distance.
        ui_list_space = ui_grid.cellSize.x + ui_grid.spacing.x;
        setup();
    }
    private void OnEnable()
    {
        bl_drag = false;

        foreach(skinList i in ar_skinList)
        {
            i.check();
        }
        box_3d.gameObject.SetActive(true);
    }
    private void OnDisable()
    {
        box_3d.gameObject.SetActive(false);
        bt_cars.instance.check();
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Maps one UI cell to d3_list_space in 3D: with a 220 step, a scroll x of -440 puts box_3d
        // at x -4, which brings the preview at local x 4 (index 2) to the box origin.
        box_3d.localPosition = new Vector3(ui_scroll_contents.localPosition.x / ui_list_space * d3_list_space, box_3d.localPosition.y, box_3d.localPosition.z);
    }

    void setup()
    {
        ar_skinList = new List<skinList>();

        //스킨리스트 표시용
        Transform trans = ui_grid.transform;
        for (int i = 0; i < trans.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so the old children still exist during
            // this loop and the new entries are added after them.
            Destroy(trans.GetChild(i).gameObject);
        }
        for (int i=0; i< skin_manager.ar_skin.Count; i++)
        {
            //ui
            GameObject gbj_g = Instantiate(pre_skinList, trans);
            skinList g_skinList = gbj_g.GetComponent<skinList>();

            g_skinList.setup(i);
            ar_skinList.Add(g_skinList);


            //3드
            GameObject gbj_3d = Resources.Load("skin/"+ skin_manager.ar_skin[i]["code"],typeof(GameObject)) as GameObject;

            GameObject gbj_3 = Instantiate(gbj_3d, box_3d);
            // Spaced d3_list_space apart along x so the row lines up with the scroll mapping in
            // Update.
            gbj_3.transform.localPosition = new Vector3(d3_list_space * i, 0f, 0f);
            gbj_3.transform.localEulerAngles = new Vector3(-43f, 30f, -17f);
            gbj_3.AddComponent<rotate>().rot = new Vector3(0, 1, 0);
            if (gbj_3.GetComponent<skin>().ef_tail != null)
            {
                gbj_3.GetComponent<skin>().ef_tail.SetActive(false);
            }
            util.setLayerAllChild(gbj_3.transform, layerName_3d);


            g_skinList.gbj_3d = gbj_3;
        }
    }
    public void checkAllSkinList()
    {
        foreach (skinList i in ar_skinList)
        {
            i.check();

        }
    }
}
