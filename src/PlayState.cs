/*
 * Keeps one persistent viewer controller alive across scene loads and drives four UI toggles that
 * change how the scene's "Target" object is shown. Start finds the toggles, hides them and
 * subscribes OnSceneLoaded. On each load, OnSceneLoaded calls ClearOldData to undo the previous
 * target's changes. It then saves the new target's renderers with their materials, builds one cube
 * per collider and reveals the toggles. The toggle handlers swap materials between the saved
 * arrays and wireframeMaterial, and show or hide the pivot, the scene light and the collider
 * cubes. Space and F flip two of the toggles from the keyboard.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PlayState : MonoBehaviour
{
    private Transform m_target = null;
    private Transform m_pivot = null;
    private Toggle m_wireframeToggleBtn = null;
    private Toggle m_axisToggleBtn = null;
    private Toggle m_lightToggleBtn = null;
    private Toggle m_colliderToggleBtn = null;
    private List<RendererObjectInfo> rendererObjectList = null;
    
    private Transform[] m_colliderTransform = null;
    /// <summary>
    /// Holds the GameObject of the first instance to run Start; any later instance sees it set and
    /// destroys itself.
    /// </summary>
    public static GameObject self;
    /// <summary>
    /// Pairs a renderer with the materials array read at scene load, so wireframe mode can be
    /// undone by reassigning that array.
    /// </summary>
    private struct RendererObjectInfo
    {
        public Renderer meshRenderer;
        public Material[] materialArray;
        public RendererObjectInfo(Renderer meshRenderer, Material[] listMaterial)
        {
            this.meshRenderer = meshRenderer;
            this.materialArray = listMaterial;
        }
    }
    
    // Use this for initialization
    void Start()
    {
        // A second copy, for example from reloading a scene that contains this object, is removed
        // so the toggles get only one set of listeners.
        if(self)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        self = this.gameObject;
        m_wireframeToggleBtn = GameObject.Find("WireframeToggle").GetComponent<Toggle>();
        m_axisToggleBtn = GameObject.Find("AxisToggle").GetComponent<Toggle>();
        m_lightToggleBtn = GameObject.Find("LightToggle").GetComponent<Toggle>();
        m_colliderToggleBtn = GameObject.Find("ColliderToggle").GetComponent<Toggle>();

        // The toggles stay hidden until OnSceneLoaded has set m_target, m_pivot and
        // m_colliderTransform, which the handlers dereference.
        m_wireframeToggleBtn.gameObject.SetActive(false); 
        m_axisToggleBtn.gameObject.SetActive(false);
        m_lightToggleBtn.gameObject.SetActive(false);
        m_colliderToggleBtn.gameObject.SetActive(false);
        m_wireframeToggleBtn.onValueChanged.AddListener(onWireframeToggleChanged);
        m_axisToggleBtn.onValueChanged.AddListener(onAxisToggleChanged);
        m_lightToggleBtn.onValueChanged.AddListener(onLightToggleChanged);
        m_colliderToggleBtn.onValueChanged.AddListener(onColliderToggleChanged);
        SceneManager.sceneLoaded += OnSceneLoaded;

        Logger2.LogFormat("QuitButton-->" + QuitButton.onClick, new object[0]);
        // Clearing first leaves QuitApplication as the only click handler on the button.
        QuitButton.onClick.RemoveAllListeners();
        QuitButton.onClick.AddListener(QuitApplication);
    }
    private void QuitApplication()
    {

        Logger2.LogFormat("model exit", new object[0]);
        Application.Quit();
    }
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Runs before the fields are overwritten, so the previous target's materials are restored
        // and its cubes destroyed.
        ClearOldData();
        m_target = GameObject.Find("Target").transform;
        m_pivot = GameObject.Find("Pivot").transform;
        rendererObjectList = new List<RendererObjectInfo>();
        foreach (Renderer renderer in m_target.GetComponentsInChildren<Renderer>())
        {
            rendererObjectList.Add(new RendererObjectInfo(renderer, renderer.materials));
        }
        Collider[] array_collider = m_target.GetComponentsInChildren<Collider>();
        m_colliderTransform = new Transform[array_collider.Length];
        for (int i = 0; i < array_collider.Length; ++i)
        {
            // Each cube takes its collider's world bounds; a Unity cube primitive is one unit
            // wide, so bounds of size (2,1,1) give scale (2,1,1). The cube is created without a
            // parent, so localScale acts as world scale. It starts visible only if the collider
            // toggle is already on.
            GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube.GetComponent<Renderer>().material = colliderMaterial;
            cube.transform.position = array_collider[i].bounds.center;
            cube.transform.localScale = array_collider[i].bounds.size;
            cube.SetActive(m_colliderToggleBtn.isOn);
            m_colliderTransform[i] = cube.transform;
        }
        m_wireframeToggleBtn.gameObject.SetActive(true);
        m_axisToggleBtn.gameObject.SetActive(true);
        m_lightToggleBtn.gameObject.SetActive(true);
        m_colliderToggleBtn.gameObject.SetActive(true);
    }
    void ClearOldData()
    {
        // When m_target compares equal to null, as before the first scene load, there is nothing
        // to restore or destroy.
        if (m_target == null)
        { return; }

        for (int i = 0; i < rendererObjectList.Count; ++i)
        {
            RendererObjectInfo tempRendererObject = rendererObjectList[i];
            // Skips renderers whose objects have been destroyed since they were saved, using
            // Unity's null comparison.
            if (tempRendererObject.meshRenderer != null)
            {
                tempRendererObject.meshRenderer.materials = tempRendererObject.materialArray;
            }
        }
        rendererObjectList = null;

        for (int i = 0; i < m_colliderTransform.Length; ++i)
        {
            GameObject.Destroy(m_colliderTransform[i].gameObject);
        }
        m_colliderTransform = null;
    }

    private void onWireframeToggleChanged(bool isOn)
    {
        // Every material slot is replaced while the slot count is kept, so a renderer with 3
        // materials gets 3 references to wireframeMaterial. Turning the toggle off restores from
        // rendererObjectList instead.
        Renderer[] array_renderer = m_target.GetComponentsInChildren<Renderer>();
        if (isOn)
        {
            for (int i = 0; i < array_renderer.Length; ++i)
            {
                Material[] array_material = new Material[array_renderer[i].materials.Length];
                for (int q = 0; q < array_renderer[i].materials.Length; q++)
                {
                    array_material[q] = wireframeMaterial;
                }
                array_renderer[i].materials = array_material;
            }
        }
        else
        {
            for (int i = 0; i < rendererObjectList.Count; ++i)
            {
                RendererObjectInfo tempRendererObject = rendererObjectList[i];
                if (tempRendererObject.meshRenderer != null)
                {
                    tempRendererObject.meshRenderer.materials = tempRendererObject.materialArray;
                }
            }
        }
    }

    private void onAxisToggleChanged(bool isOn)
    {
        m_pivot.gameObject.SetActive(isOn);
    }

    private void onLightToggleChanged(bool isOn)
    {
        // The light is read from ChangeBackground's static field and is skipped while that field
        // is null.
        if (ChangeBackground.sceneLight != null)
        {
            ChangeBackground.sceneLight.SetActive(isOn);
        }
    }

    private void onColliderToggleChanged(bool isOn)
    {
        for (int i = 0; i < m_colliderTransform.Length; ++i)
        {

            // Reads the toggle's isOn instead of the parameter; both hold the same value when
            // onValueChanged fires.
            m_colliderTransform[i].gameObject.SetActive(m_colliderToggleBtn.isOn);
        }
    }

    private void onInteractiveButton()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Setting isOn raises onValueChanged, so the keys run the same handlers as a click.
            // Space is checked first, so if both keys go down in one frame only the wireframe
            // toggle flips.
            m_wireframeToggleBtn.isOn = !m_wireframeToggleBtn.isOn;
        }
        else if (Input.GetKeyDown(KeyCode.F))
        {
            m_colliderToggleBtn.isOn = !m_colliderToggleBtn.isOn;
        }
    }

    /// <summary>
    /// These public fields are serialized by Unity and are meant to be set in the Inspector. Both
    /// materials are used on every scene load or wireframe switch.
    /// </summary>
    public Material wireframeMaterial = null;
    public Material colliderMaterial = null;
    public Text state1;
    public Text state2;
    public Button QuitButton;
}
