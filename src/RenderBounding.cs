/*
 * After each camera render, runs BoxSelectionHelper on MainLoop's EditorLoop.
 */
using UnityEngine;


public class RenderBounding : MonoBehaviour
{
    void OnPostRender()
    {
        GameObject.Find("MainLoop").GetComponent<EditorLoop>().BoxSelectionHelper();
    }
}
