using UnityEngine;

/// <summary>
/// Sits on ControlGame.leaderBoard. When isUseLeaderBoard is off, the start screen and the casual
/// HUD hide their leaderboard buttons.
/// </summary>
public class TestGameServices : MonoBehaviour {
    public bool isUseLeaderBoard;
}
