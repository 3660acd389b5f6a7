/*
 * Records the active object named Directional Light in a static field when started.
 */
using UnityEngine;

public class ChangeBackground : MonoBehaviour
{
    public static GameObject sceneLight = null;

    void Start()
    {
        sceneLight = GameObject.Find("Directional Light");
    }
}
