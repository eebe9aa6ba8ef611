/*
 * Tracks which paid item the player picked and marks that item with an on-screen effect. A UI call
 * passes UseItem an int, which is cast to Item; it sets isUseItem and spawns the marker.
 * SpawnItemEffect first despawns every pooled effect, so only one marker is shown, and places the
 * new one at a fixed position for each item; any other value spawns nothing. The three coin prices
 * come from the inspector, and the casual HUD reads them.
 */
using UnityEngine;

public class ControlItem : MonoBehaviour {
    public static ControlItem instance;
    public bool isUseItem;
    public Item _item;
    public GameObject itemEffect;
    public Vector3 pos;
    public int coinItemBreak, coinItemChange1, coinItemChange9;
    
    public bool isSpawnEf;

    public void SpawnItemEffect()
    {
        EffectPool.Pool.DespawnAll();
        isSpawnEf = true;
        switch (_item)
        {
            case Item.Change1:EffectPool.Pool.Spawn(itemEffect, new Vector3(0.94f, 3.28f, 0), Quaternion.identity);break;
            case Item.Break:EffectPool.Pool.Spawn(itemEffect, new Vector3(1.77f , 3.28f, 0), Quaternion.identity);break;
            case Item.Change9:EffectPool.Pool.Spawn(itemEffect, new Vector3(2.45f, 3.28f, 0), Quaternion.identity);break;
            default:break;
        }
    }
    void Awake()
    {
        if (instance != null)
            Destroy(this.gameObject);
        else
            instance = this;
        isUseItem = false;
        isSpawnEf = false;
    }

    public void UseItem(int item)
    {
        isUseItem = true;
        _item = (Item)item;
        SpawnItemEffect();
    }
}
