/*
 * Pans an orthographic main camera by touch and keeps its view inside a world rectangle marked by
 * two child objects. Awake reads the borders once and runs calcMaxSize, which finds the largest
 * size that still fits them and how much world space one screen pixel covers at the smallest and
 * largest sizes. Each LateUpdate, unless the input controller reports UI behaviour, turns touch
 * deltas into camera moves using those pixel spans. CheckTrans then clamps the size and pushes the
 * camera back inside the borders.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviourSingleton<CameraManager> {
    public float BasicSize = 5.5f;
    public float MinSize = 5f;
    public float MidleSize = 7f;
    [HideInInspector]
    private float MaxSize = 10f;

    public ShopTown ShopTownMenu;

    private Camera cam;
    private Vector3 BorderLeftDown;
    private Vector3 BorderRightUp;
    /// <summary>
    /// World span of one screen pixel at MinSize and at MaxSize; these stay zero until calcMaxSize
    /// sets them.
    /// </summary>
    private Vector3 lenMin = Vector3.zero;
    private Vector3 lenMax = Vector3.zero;

    private Vector3 lastMousePos = Vector3.zero;
    private bool keyLeft, keyRight, keyUp, keyDown = false;

    private TextMesh fpsTxt;

    void Awake() {
        Application.targetFrameRate = 60;

        cam = Camera.main;
        cam.orthographicSize = BasicSize;

        // The borders are read only here, so later moves of these children do not change the
        // limits.
        BorderLeftDown = gameObject.transform.FindChild("LeftDown").position;
        BorderRightUp = gameObject.transform.FindChild("RightUp").position;

        calcMaxSize();

        InputController.Instance.Init();
    }

    void LateUpdate() {
        // While the UI handles input, both touch panning and clamping are skipped for this frame.
        if (InputController.Instance.IsUIBeh()) {
            return;
        }
        float fSpeed = 3.3f;

        foreach (Touch ltouch in Input.touches) {
            if (ltouch.phase == TouchPhase.Moved || ltouch.phase == TouchPhase.Stationary) {
                // The factor (size−MinSize)/(MaxSize−MinSize) picks a pixel span between lenMin.x
                // and lenMax.x, and that x span scales both axes; with MaxSize 7.1 and size 6.05
                // it is 0.5, and the negative speed moves the camera against the finger.
                cam.transform.position += new Vector3(ltouch.deltaPosition.x, ltouch.deltaPosition.y, 0) * Mathf.Lerp(lenMin.x, lenMax.x, (cam.orthographicSize - MinSize) / (MaxSize - MinSize)) * -fSpeed;
            }
        }
        
        CheckTrans();

    }

    /// <summary>
    /// Returns true if any edge needed a shift. Each shift recomputes both corners so the next
    /// check sees the moved view; on an axis where the view is wider than the border span, the
    /// right or top check runs last and decides.
    /// </summary>
    public bool CheckTrans() {
        if (cam.orthographicSize < MinSize) {
            cam.orthographicSize = MinSize;
        } else if (cam.orthographicSize > MaxSize) {
            cam.orthographicSize = MaxSize;
        }
        Vector3 LeftDown = cam.ScreenToWorldPoint(Vector3.zero);
        Vector3 RightUp = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

        bool bRet = false;

        if (BorderLeftDown.x > LeftDown.x) {
            // Translate works in the camera's local space by default, which matches world axes
            // only while the camera is unrotated.
            cam.transform.Translate(new Vector3(BorderLeftDown.x - LeftDown.x, 0, 0));
            LeftDown = cam.ScreenToWorldPoint(Vector3.zero);
            RightUp = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            bRet = true;
        }
        if (BorderRightUp.x < RightUp.x) {
            cam.transform.Translate(new Vector3(-(RightUp.x - BorderRightUp.x), 0, 0));
            LeftDown = cam.ScreenToWorldPoint(Vector3.zero);
            RightUp = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            bRet = true;
        }
        if (BorderLeftDown.y > LeftDown.y) {
            cam.transform.Translate(new Vector3(0, (BorderLeftDown.y - LeftDown.y), 0));
            LeftDown = cam.ScreenToWorldPoint(Vector3.zero);
            RightUp = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            bRet = true;
        }
        if (BorderRightUp.y < RightUp.y) {
            cam.transform.Translate(new Vector3(0, (BorderRightUp.y - RightUp.y), 0));
            LeftDown = cam.ScreenToWorldPoint(Vector3.zero);
            RightUp = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            bRet = true;
        }
        return bRet;
    }

    void calcMaxSize() {
        // The search centres the camera between the borders, so the position is saved here and
        // restored at the end.
        Vector3 savePos = cam.transform.position;
        cam.transform.position = (BorderLeftDown + BorderRightUp) * 0.5f;

        float step = 0.1f;
        cam.orthographicSize = MinSize;
        for (int i = 0; i < 100; i++)
        {
            cam.orthographicSize = cam.orthographicSize + step;
            Vector3 LeftDown = cam.ScreenToWorldPoint(Vector3.zero);
            Vector3 RightUp = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            // Each pass checks one size and skips the next; MaxSize is the last checked size before the
            // view overflows both sides of either axis.
            if ((BorderLeftDown.x > LeftDown.x && BorderRightUp.x < RightUp.x) || 
                (BorderLeftDown.y > LeftDown.y && BorderRightUp.y < RightUp.y))
            {
                // If 7.3 is the first checked size that overflows, MaxSize becomes 7.1, the
                // previous checked size.
                MaxSize = cam.orthographicSize - 2 * step;
                break;
            }
            else
            {
                cam.orthographicSize = cam.orthographicSize + step;
            }
        }
        float lenTemp = 1f;
        cam.orthographicSize = MinSize;
        Vector3 LeftDownLocalMin = cam.ScreenToWorldPoint((new Vector3(0, 0, 0)));
        // Screen points (0,0) and (1,1) are one pixel apart, so the difference is the world size
        // of one pixel at the current zoom.
        Vector3 RightUpLocalMin = cam.ScreenToWorldPoint((new Vector3(lenTemp, lenTemp, 0)));
        lenMin = RightUpLocalMin - LeftDownLocalMin;
        cam.orthographicSize = MaxSize;
        LeftDownLocalMin = cam.ScreenToWorldPoint((new Vector3(0, 0, 0)));
        RightUpLocalMin = cam.ScreenToWorldPoint((new Vector3(lenTemp, lenTemp, 0)));
        lenMax = RightUpLocalMin - LeftDownLocalMin;

        // The camera ends at MidleSize, not the BasicSize set in Awake before this method ran.
        cam.orthographicSize = MidleSize;
        cam.transform.position = savePos;

    }

    public void findCarStart() {
    }
}
