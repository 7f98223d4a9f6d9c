/*
 * Counts down three, two, one on three text labels each time the object is enabled. Once less than
 * one second is left, it starts the game through BaseLevelController and disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountController : MonoBehaviour {
    public Text countText;
    public Text countText2;
    public Text countText3;

    private float endTime;

    // Use this for initialization
    void Start () {
        
    }

    private void OnEnable()
    {
        // Uses a 2.8 s window. A timer above 2.34 shows 3, above 1.66 shows 2 and above 1 shows 1.
        // The later ifs overwrite the earlier ones, so at 2.0 the label is set to "1" and then to
        // "2".
        endTime = Time.time + 2.8f;
        countText = GetComponentInChildren<Text>();
    }

    // Update is called once per frame
    void Update () {
        float timer = endTime - Time.time;

        if(timer > 1)
        {
            countText.text = "1";
        }

        if(timer > 1.66)
        {
            countText.text = "2";
        }
       
        if(timer > 2.34)
        {
            countText.text = "3";
        }

        if (timer < 1)
        {
            FindObjectOfType<BaseLevelController>().StartGame();
            gameObject.SetActive(false);
        }

        // The other two labels always copy the first one.
        countText2.text = countText.text;
        countText3.text = countText.text;
    }    
}
