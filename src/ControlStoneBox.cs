/*
 * Gives a stone box a hit counter that is shown in its child Text. On each OnBreak event, an
 * active box compares its four neighbours with ControlGame's BreakField and loses at most one
 * point, however many neighbours broke. At zero it goes back to the pool, frees its board cell and
 * starts box movement again.
 */
using UnityEngine;
using UnityEngine.UI;
using Observer;

public class ControlStoneBox : MonoBehaviour {
    public int value;

    void Start()
    {
        this.RegisterListener(EventID.OnBreak, (param) => ReduceValue());
    }

    void ReduceValue()
    {
        if(gameObject.activeInHierarchy)
        {
            Location vt = GetComponent<MoveBox>().vt;
            Location lcup = new Location(vt.x, vt.y + 1);
            Location lcdown = new Location(vt.x, vt.y - 1);
            Location lcleft = new Location(vt.x-1, vt.y);
            Location lcright = new Location(vt.x+1, vt.y);
            // The first match breaks out of the loop, so one event lowers value by exactly one.
            // The edge checks skip neighbours off the board; for example, a box at x = size-1
            // never tests x+1.
            for (int i = 0; i < ControlGame.instance.BreakField.Count; i++)
            {
                if(vt.x != ControlGame.instance.size-1)
                if (lcright == ControlGame.instance.BreakField[i])
                {
                    value--;
                    GetComponentInChildren<Text>().text = value.ToString();
                    break;
                }
                if (vt.x != 0)
                if (lcleft == ControlGame.instance.BreakField[i])
                {
                    value--;
                    GetComponentInChildren<Text>().text = value.ToString();
                    break;
                }
                if (vt.y != ControlGame.instance.size - 1)
                if (lcup == ControlGame.instance.BreakField[i])
                {
                    value--;
                    GetComponentInChildren<Text>().text = value.ToString();
                    break;
                }
                if (vt.y != 0)
                if (lcdown == ControlGame.instance.BreakField[i])
                {
                    value--;
                    GetComponentInChildren<Text>().text = value.ToString();
                    break;
                }
            }
            // The cell is cleared before MoveBox runs, so that call sees the space this box leaves
            // behind.
            if (value <= 0)
            {
                BoxPool.Pool.Despawn(transform);
                ControlGame.instance.BoxMatrix[vt.x, vt.y] = BoxColor.Space;
                ControlGame.instance.MoveBox();
                // The pooled object is reused by later spawns, so the value is reset to 1 and
                // redisplayed.
                value = 1;
                GetComponentInChildren<Text>().text = value.ToString();
            }
        }
    }
}
