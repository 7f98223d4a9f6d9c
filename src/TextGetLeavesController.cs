/*
 * Makes a Text blink and turns its parent button into a trigger for a rewarded video ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextGetLeavesController : MonoBehaviour
{
    public float blinkSpeed;
    public float alpha = 1f;
    protected bool fading = true;

    GoogleAdsManager googleAdsManager;

    void Start()
	{
        googleAdsManager = FindObjectOfType<GoogleAdsManager>();
        // The parent object must carry a Button, which gets the ad handler here.
        Button btn = transform.parent.GetComponent<Button>();
        btn.onClick.AddListener(ShowRewardedAd);
	}

	void Update()
	{
		var text = gameObject.GetComponent<Text>();
		// Alpha moves by blinkSpeed each frame and turns at 0 or 1, so it can pass either bound by
		// up to one step.
		if (text.color.a <= 0)
        {
            fading = false;
        }
        else if (text.color.a >= 1)
        {
            fading = true;
        }

        var temp = text.color;

        if (fading)
            temp.a -= blinkSpeed;
        else 
            temp.a += blinkSpeed;

        text.color = temp;
	}

    public void ShowRewardedAd()
    {
        Debug.Log("reward clicked");
        googleAdsManager.ShowRewardBasedVideo();
    }
}
