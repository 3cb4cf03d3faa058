using UnityEngine;
public class Panel : MonoBehaviour
{

    public CanvasGroup _canvasGroup;

    /// <summary>
    /// 시작화면 보여짐 여부
    /// </summary>
    public bool startShow;
    /// <summary>
    /// 실제 보여짐 여부
    /// </summary>
    private bool _isShow;
    /// <summary>
    /// awake() 이후에 숨김 여부
    /// </summary>
    public bool hideAfterAwake;



    public bool autoZero = true;
    /// <summary>
    /// 실제 보여짐에 대한 접근자
    /// </summary>
    public bool isShow { get { return _isShow; } set { if (value) { if (_isShow != value) { show(); } } else { hide(); }_isShow = value;} }


    public void Awake()
    {
        //패널 사이즈 0으로 고정시킴
        if (autoZero)
        {
            RectTransform rt = GetComponent<RectTransform>();
            // Zero offsets make the rect match its anchors, e.g. filling the parent when
            // stretched.
            rt.offsetMin = rt.offsetMax = Vector2.zero;
        }

        // With hideAfterAwake, startShow is applied in Start instead, so the panel stays active
        // through every Awake.
        if (!hideAfterAwake)
        {
            isShow = startShow;
        }
    }

    public void Start()
    {

        if (hideAfterAwake)
        {
            isShow = startShow;
        }
    }

    public void show()
    {
        _isShow = true;
    }
    public void hide()
    {
        // Deactivates the object; show only updates the flag.
        gameObject.SetActive(false);
        _isShow = false;
    }
}
