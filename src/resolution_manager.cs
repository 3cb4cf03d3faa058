/*
 * Widens camera field of view once, in Awake, on screens narrower than the reference aspect ratio.
 * It stores each camera's starting FOV. When width divided by height falls below the reference
 * ratio, it scales those FOVs by a softened ratio and fits the safe-area cameras to the vertical
 * safe area; otherwise it restores the stored values.
 */
using UnityEngine;
public class resolution_manager : MonoBehaviour {
    public static resolution_manager instance;

    public Camera[] cam_safeArea;
    public Camera[] cam_fov;
    public float[] cam_fov_ratio;

    private float[] cam_zoomOutSValue;


    public bool restrictWith = true;

    public Vector2 ref_resolution = new Vector2(720, 1280);
    float minWidthRatio = 0.5625f;//16:9
    float minHeightRatio = 1.7777f;

    [HideInInspector]
    public float fovRatio = 1;

    private void Awake()
    {
        instance = GetComponent<resolution_manager>();

        // Overwrites the field initializers; the default 720x1280 gives 0.5625 and about 1.778.
        minWidthRatio = ref_resolution.x / ref_resolution.y;
        minHeightRatio = ref_resolution.y / ref_resolution.x;//9:16

        cam_zoomOutSValue = new float[cam_fov.Length];
        for(int i = 0; i < cam_fov.Length; i++)
        {
            cam_zoomOutSValue[i] = cam_fov[i].fieldOfView;
        }

        check();
    }

    private void Update()
    {
    }

    void check()
    {
        float _width = Screen.width;
        float _height = Screen.height;
        float widthRatio = _width / _height;

        if (restrictWith && widthRatio < minWidthRatio)
        {
            // Example: 1080x2340 gives widthRatio 0.4615, so fovRatio is 1.219, softened by 0.8 to
            // 1.175; a camera with cam_fov_ratio 1 then gets 1.175 times its stored FOV.
            fovRatio = (minWidthRatio / widthRatio);
            fovRatio = getFloatMultiplyToOne(fovRatio,0.8f);

            for (int i=0; i < cam_fov.Length; i++)
            {
                // cam_fov_ratio must be at least as long as cam_fov.
                cam_fov[i].fieldOfView = cam_zoomOutSValue[i] * getFloatMultiplyToOne(fovRatio, cam_fov_ratio[i]);
            }
            for(int i = 0; i < cam_safeArea.Length; i++)
            {
                float safeAreaRate = Screen.safeArea.height / Screen.height;

                // Centers the viewport vertically: a safe height of 90% gives y 0.05 and height
                // 0.9.
                cam_safeArea[i].rect = new Rect(0, (1 - safeAreaRate)/2, 1, safeAreaRate);
            }
        }
        else
        {
            fovRatio = 1;

            for(int i = 0; i < cam_fov.Length; i++)
            {
                cam_fov[i].fieldOfView = cam_zoomOutSValue[i];
            }
        }
    }

    public float getFloatMultiplyToOne(float f, float r)
    {
        // Scales the distance from 1 by r, so an f of 1 stays 1 and an r of 0 always gives 1.
        return (f - 1) * r + 1;
    }
}
