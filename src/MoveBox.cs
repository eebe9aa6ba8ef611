using UnityEngine;

/// <summary>
/// On every box and stone: vt is its cell, and a tap on it goes to ControlGame.
/// </summary>
public class MoveBox : MonoBehaviour {
    public Location vt;

    void OnMouseDown()
    {
        ControlGame.instance.Tap(vt);
    }
}
