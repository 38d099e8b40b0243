/*
 * Developer scene controller that swaps test props in and out from Resources at runtime. Start
 * hides the game's main camera and loads a test stadium with its playground. OnGUI draws a column
 * of toggle buttons only while CGameSettings.m_bShowTempSettingController is true. These load or
 * destroy terrain, crowd, light, a reference batsman with its camera and two groups of eleven
 * batsmen; a Quit button restores the main camera and switches scenes. Update turns the main
 * camera while the crowd is loaded, and drives the batsman camera from two sliders while that view
 * is shown.
 */
using UnityEngine;

public class CTempSettings : MonoBehaviour {

    private Vector3 scale;
    public GameObject m_parentRef;

    private GameObject m_StaduimRef;
    private GameObject m_crowdRef;
    private GameObject m_terrainRef;
    private GameObject m_playGroundRef;
    private GameObject m_terrain;
    private GameObject m_playGround;
    public GameObject m_mainCamera;
    public GameObject m_batsmanPrefabRef;
    private GameObject m_batsmanCameraGameObject;
    private Camera m_batsmanCamera;

    private GameObject m_batsman11PrefabRef;
    private GameObject m_batsman11PrefabRefLow;
    private GameObject m_batsman11GameObjectRef;
    private GameObject m_batsman11GameObjectRefLow;

    private GameObject m_lightRef;
    
    public GameObject m_crowd;
    private bool m_showTerrain = false;
    private bool m_rotateCamera = false;
    private bool m_onLight = false;
    private bool m_showBatsmanCameraView = false;
    /// <summary>
    /// Batsman camera yaw in degrees, set by a 0–360 slider while the batsman view is shown.
    /// </summary>
    public float hSliderValue = 0.0f;
    /// <summary>
    /// Batsman camera field of view, from a 10–100 slider; it is reset to 10 each time the view
    /// opens.
    /// </summary>
    public float vSliderValue = 0.0f;
    private float y_rotation = 0.0f;
    /// <summary>
    /// Design size of the GUI layout; OnGUI scales it to the real screen.
    /// </summary>
    private float originalWidth = 400f;
    private float originalHeight = 360f;

    /// <summary>
    /// These three flags are true while their objects are not loaded, so the next press loads them.
    /// The other show flags start false and mean the opposite.
    /// </summary>
    private bool m_showCrowd = true;
    private bool m_show11Batsman = true;
    private bool m_show11BatsmanLow = true;

    private string terrainButtonName = "Show Terrain";
    private string crowdButtonName = "Load Crowd";
    private string batsmanCamViewButtonName = "Show BatsmanView";
    private string lightButtonName = "Light On";
    private string batsman11ButtonName = "Show 11 Batsman [High]";
    private string batsman11ButtonNameLow = "Show 11 Batsman [Low]";

	// Use this for initialization
	void Start () {
        if (CGameFSM.Instance != null)
        {
            NGUITools.SetActive(CGameFSM.Instance.MainCamera.gameObject, false);
        }
        // The playground is parented under the stadium, so the stadium has to load first.
        string path = "Test_Dev/test_stadium";
        LoadObject(ref m_StaduimRef, path, m_parentRef);

        path = "Test_Dev/PlayGround";
        LoadObject(ref m_playGround, path, m_StaduimRef);
	}

    /// <summary>
    /// Restores the fixed viewpoint used once the crowd is unloaded and rotation stops.
    /// </summary>
    private void ResetCamera()
    {
        m_mainCamera.transform.position = new Vector3(0f, 5f, -18f);
        m_mainCamera.transform.rotation = Quaternion.Euler(new Vector3(19f, 0f, 0f));
    }
	// Update is called once per frame
	void Update () {
        if (m_rotateCamera)
        {
            // At 4 degrees per second, wrapped to 0 past 360, a full turn takes about 90 seconds.
            y_rotation += Time.deltaTime * 4f;
            if (y_rotation > 360f)
            {
                y_rotation = 0.0f;
            }
            m_mainCamera.transform.rotation = Quaternion.Euler(new Vector3(359.1f, y_rotation, m_mainCamera.transform.rotation.z));
        }
        // Relies on m_batsmanCameraGameObject, which is found by tag only when the batsman view
        // button loads the reference batsman.
        if (m_showBatsmanCameraView)
        {
            Vector3 rot = new Vector3(m_batsmanCameraGameObject.transform.rotation.x, hSliderValue, m_batsmanCameraGameObject.transform.rotation.z);
            m_batsmanCameraGameObject.transform.localRotation = Quaternion.Euler(rot);
            if (m_batsmanCamera != null)
            {
                m_batsmanCamera.fieldOfView = vSliderValue;
            }
        }
	}

    /// <summary>
    /// Instantiates the Resources prefab at the path and parents it under a_parent. The new object
    /// is returned through the ref parameter, replacing any previous reference.
    /// </summary>
    private void LoadObject(ref GameObject a_instance, string a_prefabPath, GameObject a_parent)
    {
        a_instance = (GameObject)GameObject.Instantiate(Resources.Load(a_prefabPath));
        a_instance.transform.parent = a_parent.transform;

    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, not immediately.
    /// </summary>
    private void UnloadObject(ref GameObject a_instance) 
    {
        if (a_instance != null)
        {
            Destroy(a_instance);
        }
    }

    void OnGUI()
    {
        if (CGameSettings.m_bShowTempSettingController == false)
            return;
        // Scales from the 400 by 360 design size to the screen. A 1200 by 720 screen gives 3 by 2,
        // so the 160-wide area below draws 480 pixels wide.
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        Matrix4x4 svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

        GUILayout.BeginArea(new Rect(5, 5, 160, 400));
        GUILayout.BeginVertical();

        if (GUILayout.Button(terrainButtonName))
        {
            // Terrain and playground replace each other under the stadium: showing one destroys
            // the other.
            if (m_showTerrain)
            {
                terrainButtonName = "Show Terrain";
                string path = "Test_Dev/PlayGround";
                UnloadObject(ref m_terrain);
                LoadObject(ref m_playGround, path, m_StaduimRef);
            }
            else 
            {
                terrainButtonName = "Hide Terrain";
                string path = "Test_Dev/test_terrain";
                UnloadObject(ref m_playGround);
                LoadObject(ref m_terrain, path, m_StaduimRef);
            }
            m_showTerrain = !m_showTerrain;


        }

        if (GUILayout.Button(crowdButtonName))
        {
            // Loading the crowd also starts camera rotation; unloading it stops rotation and puts
            // the camera back.
            if (m_showCrowd)
            {
                m_rotateCamera = true;
                crowdButtonName = "UnLoad Crowd";
                string path = "Test_Dev/Crowd/8_bit_crowd";
                LoadObject(ref m_crowd, path, m_StaduimRef);
            }
            else 
            {
                m_rotateCamera = false;
                ResetCamera();
                crowdButtonName = "Load Crowd";
                UnloadObject(ref m_crowd);
            }
            m_showCrowd = !m_showCrowd;
        }

        if (GUILayout.Button(lightButtonName))
        {
            if (m_onLight)
            {
                lightButtonName = "Light ON";
                UnloadObject(ref m_lightRef);

            }
            else
            {
                lightButtonName = "Light OFF";
                string path = "Test_Dev/light";
                LoadObject(ref m_lightRef, path, m_parentRef);
            }
            m_onLight = !m_onLight;
        }

        if (GUILayout.Button(batsmanCamViewButtonName))
        {
            if (m_showBatsmanCameraView)
            {
                batsmanCamViewButtonName = "Show BatsmanView";
                UnloadObject(ref m_batsmanPrefabRef);
            }
            else 
            {
                batsmanCamViewButtonName = "Hide BatsmanView";
                string path = "Test_Dev/Ref_Batsman";
                LoadObject(ref m_batsmanPrefabRef, path, m_parentRef);
                // The camera object is found by tag across the whole scene, while the Camera
                // component comes from the newly loaded batsman.
                m_batsmanCameraGameObject = GameObject.FindGameObjectWithTag("BatCam");
                m_batsmanCamera = m_batsmanPrefabRef.GetComponentInChildren<Camera>();
                vSliderValue = 10f;
            }
            m_showBatsmanCameraView = !m_showBatsmanCameraView;
        }

        if (GUILayout.Button(batsman11ButtonName))
        {
            if (m_show11Batsman)
            {
                batsman11ButtonName = "Hide 11 Batsmans [High]";
                string path = "Test_Dev/Batsman_11_high";
                LoadObject(ref m_batsman11GameObjectRef, path, m_parentRef);
            }
            else {
                batsman11ButtonName = "Show 11 Batsman [High]";
                UnloadObject(ref m_batsman11GameObjectRef);
            }
            m_show11Batsman = !m_show11Batsman;
        }

        if (GUILayout.Button(batsman11ButtonNameLow))
        {
            if (m_show11BatsmanLow)
            {
                batsman11ButtonNameLow = "Hide 11 Batsmans [Low]";
                string path = "Test_Dev/Batsman_11_low";
                LoadObject(ref m_batsman11GameObjectRefLow, path, m_parentRef);
            }
            else
            {
                batsman11ButtonNameLow = "Show 11 Batsman [Low]";
                UnloadObject(ref m_batsman11GameObjectRefLow);
            }
            m_show11BatsmanLow = !m_show11BatsmanLow;
        }

        // Re-enables the main camera that Start hid, then switches scenes.
        if (GUILayout.Button("Quit"))
        {
            NGUITools.SetActive(CGameFSM.Instance.MainCamera.gameObject, true);
            MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.EmptyScene);
        }
        // The sliders are drawn only while the batsman view is shown, so their values stop
        // changing once it is hidden.
        if (m_showBatsmanCameraView)
        {
            hSliderValue = GUILayout.HorizontalSlider(hSliderValue, 0.0f, 360.0f);
            vSliderValue = GUILayout.VerticalSlider(vSliderValue, 10, 100);
        }
        GUILayout.EndVertical();

        GUILayout.EndArea();

        GUI.matrix = svMat; // restore matrix
    }
}
