/*
 * Reserves space at the top of the layout for a banner: at start it picks a height and writes it
 * both to the layout's top padding and to the placeholder image's height.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdSpaceController : MonoBehaviour {

    public float bannerHeightSmall = 50;
    public float bannerHeightBig = 90;
    public float screenHeightSmall = 480;
    public float screenHeightBig = 720;
    public float referenceResolution = 1080;
    public float dpiForDP = 160;

    public VerticalLayoutGroup layout;
    public bool bannerActive;

    public Image demoSpace;
    public CanvasScaler scaler;


    // Use this for initialization
    void Start () {
        rearange();
	}

    void rearange()
    {
        
        Vector2 aux = demoSpace.rectTransform.sizeDelta;
        
        float height;
        if (Amanda.ShowBannerInScene(Application.loadedLevelName))
        {
            
            // Screens up to screenHeightBig pixels tall get the small height; with the defaults a
            // 720-pixel screen gives 50 and a 1080-pixel screen gives 90.
            if (Screen.height <= screenHeightBig)
            {
                height = bannerHeightSmall;
            }
            else
            {
                height = bannerHeightBig;
            }
            
        }
        else
        {
            height = 0;
        }


        layout.padding.top = (int)height;

        aux.y = (int)height;
        demoSpace.rectTransform.sizeDelta = aux;
    }

}
