/*
 * Keeps the camera a quarter screen ahead of the player on x and drives the scrolling scenery from
 * the camera's movement. SetCameraPos moves the camera and passes the change in x to the three
 * background layers and the ground. The sky and middle layers shift by a fraction of that change
 * for parallax, and each layer and the ground recycle tiles when a camera edge nears their ends.
 * Init resets all four, and in test mode four labels mark the screen edges with their coordinates.
 */
using UnityEngine;

// 카메라 움직임 관리.
public class CameraMove : MonoBehaviour
{
    [HideInInspector]
    public GameObject m_player;

    public BackGround m_skyBG;
    public BackGround m_middleBG;
    public BackGround m_groundBG;

    public GroundScript m_ground;

    public UILabel m_testLabelRight;
    public UILabel m_testLabelLeft;
    public UILabel m_testLabelTop;
    public UILabel m_testLabelBottom;

    [HideInInspector]
    public static CameraMove m_instance;
    /// <summary>
    /// Found lazily on the object named "Main Camera" and cached after the first access.
    /// </summary>
    public static CameraMove Instance
    {
        get
        {
            if(m_instance == null)
            {
                GameObject cameraObj = GameObject.Find("Main Camera");
                m_instance = cameraObj.GetComponent<CameraMove>();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Divisors for the layer shift: a camera move of 30 shifts the sky by 20 and the middle layer
    /// by 10, and a value of 0 or less skips the shift.
    /// </summary>
    [HideInInspector]
    public float m_fBackGoundSpeed = 1.5f; // 0이면 같은속도로 이동.
    [HideInInspector]
    public float m_fMiddleSpeed = 3f; // 0이면 같은속도로 이동.

    public void Init()
    {
        if(m_skyBG != null)
            m_skyBG.Init();

        if(m_middleBG != null)
            m_middleBG.Init();

        if(m_groundBG != null)
            m_groundBG.Init();

        if(m_ground != null)
            m_ground.InitPosition();
    }

    /// <summary>
    /// Positions the camera from m_player's position, not from the parameter. With a screen width
    /// of 1280 and the player at x 100, the camera goes to 420; coming from 400, the layers receive
    /// a change of 20.
    /// </summary>
    public void SetCameraPos(Vector3 PlayerPos)
    {
        // 현재 카메라 위치 계산
        float prePosX = gameObject.transform.localPosition.x;

        gameObject.transform.localPosition = new Vector3(m_player.transform.localPosition.x + ObjectManager.Instance.ScreenWidth / 4f,
            gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);

        float diffLocalPosX = gameObject.transform.localPosition.x - prePosX;
        SetBackGroundPos(diffLocalPosX);
        SetGroundPos(diffLocalPosX);

        SetTestPosLabel();
    }

    /// <summary>
    /// Camera edges are its x plus or minus half the screen width, in the same local space the
    /// layers compare against.
    /// </summary>
    float GetRightLocalPosX()
    {
        float xpos = ObjectManager.Instance.ScreenWidth / 2 + gameObject.transform.localPosition.x;
        return xpos;
    }

    float GetLeftLocalPosX()
    {
        float xpos = gameObject.transform.localPosition.x - ObjectManager.Instance.ScreenWidth / 2;
        return xpos;
    }

    /// <summary>
    /// A zero change returns early, so no tiles are recycled. The sign picks the edge to test:
    /// moving right tests the right edge and moving left tests the left edge. The ground layer is
    /// not shifted here, so it only recycles tiles, while sky and middle also slide with the
    /// camera.
    /// </summary>
    void SetBackGroundPos(float diffLocalPosX)
    {
        if (diffLocalPosX == 0)
            return;

        float rightPos = GetRightLocalPosX();
        float leftPos = GetLeftLocalPosX();

        if (m_skyBG != null)
        {
            if (m_fBackGoundSpeed > 0)
                m_skyBG.MoveBackGround(diffLocalPosX / m_fBackGoundSpeed);

            if (diffLocalPosX > 0)
            {
                m_skyBG.SetCameraMoveRight(rightPos);
            }
            else
            {
                m_skyBG.SetCameraMoveLeft(leftPos);
            }
        }
        if (m_middleBG != null)
        {
            if (m_fMiddleSpeed > 0)
                m_middleBG.MoveBackGround(diffLocalPosX / m_fMiddleSpeed);

            if (diffLocalPosX > 0)
            {
                m_middleBG.SetCameraMoveRight(rightPos);
            }
            else
            {
                m_middleBG.SetCameraMoveLeft(leftPos);
            }
        }
        if (m_groundBG != null)
        {
            if (diffLocalPosX > 0)
            {
                m_groundBG.SetCameraMoveRight(rightPos);
            }
            else
            {
                m_groundBG.SetCameraMoveLeft(leftPos);
            }
        }
    }

    /// <summary>
    /// Applies the same edge test to the ground object, without any parallax shift.
    /// </summary>
    void SetGroundPos(float diffLocalPosX)
    {
        if (diffLocalPosX == 0)
            return;

        float rightPos = GetRightLocalPosX();
        float leftPos = GetLeftLocalPosX();

        if (m_ground != null)
        {
            if (diffLocalPosX > 0)
            {
                m_ground.SetCameraMoveRight(rightPos);
            }
            else
            {
                m_ground.SetCameraMoveLeft(leftPos);
            }
        }
    }

    /// <summary>
    /// Runs only in ObjectManager's test position mode. Each label is placed at a screen edge
    /// relative to the camera and shows its local and world coordinates.
    /// </summary>
    void SetTestPosLabel()
    {
        if (!ObjectManager.Instance.m_bTestPositionMode)
            return;

        float xPos = ObjectManager.Instance.ScreenWidth / 2;
        float yPos = ObjectManager.Instance.ScreenHeight / 2;

        if(m_testLabelRight != null)
        {
            m_testLabelRight.gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + xPos, 0, 0);
            m_testLabelRight.text = string.Format( "{0}\n{1}", m_testLabelRight.gameObject.transform.localPosition.x, m_testLabelRight.gameObject.transform.position.x);
        }

        if (m_testLabelLeft != null)
        {
            m_testLabelLeft.gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - xPos, 0, 0);
            m_testLabelLeft.text = string.Format("{0}\n{1}", m_testLabelLeft.gameObject.transform.localPosition.x, m_testLabelLeft.gameObject.transform.position.x);
        }

        if (m_testLabelTop != null)
        {
            m_testLabelTop.gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, yPos, 0);
            m_testLabelTop.text = string.Format("{0} {1} {2}", m_testLabelTop.gameObject.transform.localPosition.x, m_testLabelTop.gameObject.transform.localPosition.y, m_testLabelTop.gameObject.transform.position.y);
        }

        if (m_testLabelBottom != null)
        {
            m_testLabelBottom.gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -yPos, 0);
            m_testLabelBottom.text = string.Format("{0} {1} {2}", m_testLabelBottom.gameObject.transform.localPosition.x, m_testLabelBottom.gameObject.transform.localPosition.y, m_testLabelBottom.gameObject.transform.position.y);
        }
    }
}
