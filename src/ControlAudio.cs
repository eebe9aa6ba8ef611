/*
 * Switches an audio object on or off from a UI button and swaps this object's Image sprite to
 * match the state; music sources are also explicitly played or stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ControlAudio : MonoBehaviour
{

    public Sprite On, Off;

    private bool isON;

    public bool isMusic;

    public GameObject Audio;

    // Start is called before the first frame update
    void Start()
    {
        isON = true;
        Audio.SetActive(true);
        GetComponent<Image>().sprite = On;
    }

    public void TurnOnOff()
    {

        isON = !isON;

        if (isON == true)
        {
            Audio.SetActive(true);
            if (isMusic == true)
            {
                // Play comes after SetActive so the source is already active; non-music audio is
                // only reactivated.
                Audio.GetComponent<AudioSource>().Play();
            }
            GetComponent<Image>().sprite = On;
        }
        else
        {
            if (isMusic == true)
            {
                Audio.GetComponent<AudioSource>().Stop();
            }
            Audio.SetActive(false);
            GetComponent<Image>().sprite = Off;
        }
    }

}
