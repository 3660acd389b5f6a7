// The engine's part: makes the scenes' objects, sends Start and Update, feeds keys and clicks.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

GameObject viewer = new GameObject("PlayState");
PlayState playState = viewer.AddComponent<PlayState>();
playState.wireframeMaterial = new Material { name = "Wireframe" };
playState.colliderMaterial = new Material { name = "Collider" };
playState.QuitButton = new GameObject("QuitButton").AddComponent<Button>();
foreach (string name in new string[] { "WireframeToggle", "AxisToggle", "LightToggle", "ColliderToggle" })
{
    // Only AxisToggle and LightToggle start on; the other two keep their default false.
    new GameObject(name).AddComponent<Toggle>().isOn = name == "AxisToggle" || name == "LightToggle";
}
// Start is sent before the first model is loaded, so no Target, Pivot or light exists yet when it
// runs.
viewer.SendMessage("Start");
GameObject[] model = LoadModel(args);
string line;
while ((line = Console.ReadLine()) != null)
{
    // A line naming no KeyCode clears the key, so GetKeyDown is false in that frame's Update.
    Input.keyDown = Enum.TryParse(line, out KeyCode key) ? key : KeyCode.None;
    // Find skips inactive objects, so a hidden toggle or button cannot be clicked.
    GameObject clicked = GameObject.Find(line);
    if (clicked?.GetComponent<Toggle>() is Toggle toggle)
    {
        toggle.isOn = !toggle.isOn;
    }
    clicked?.GetComponent<Button>()?.onClick.Invoke();
    if (line.StartsWith("load "))
    {
        foreach (GameObject gameObject in model)
        {
            GameObject.Destroy(gameObject);
        }
        // For "load Hull" the parts are { "Hull" }; the old top-level objects were destroyed just
        // before.
        model = LoadModel(line.Split(' ')[1..]);
    }
    // Update runs once per input line, after its key and click are applied.
    viewer.SendMessage("Update");
}

GameObject[] LoadModel(string[] parts)
{
    GameObject target = new GameObject("Target");
    foreach (string part in parts)
    {
        GameObject child = new GameObject(part);
        child.transform.SetParent(target.transform);
        Material material = new Material { name = part };
        child.AddComponent<Renderer>().materials = new Material[] { material, material };
        child.AddComponent<Collider>();
    }
    GameObject light = new GameObject("Directional Light");
    light.AddComponent<ChangeBackground>();
    // Sending Start here lets ChangeBackground record this light before the next Update.
    light.SendMessage("Start");
    GameObject[] scene = new GameObject[] { target, new GameObject("Pivot"), light };
    SceneManager.LoadScene("Model");
    return scene;
}
