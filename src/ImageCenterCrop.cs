/*
 * Sizes the Image on this object to cover the whole screen while keeping the sprite's aspect
 * ratio, so any excess lies past the screen edges.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageCenterCrop : MonoBehaviour {

	public bool toTop;
	// Use this for initialization
	void Start () {
	    Image image = GetComponent<Image>();
	    if (image != null) {
	        Vector3 size = image.sprite.rect.size;
	        Vector2 resolution = new Vector2(Screen.width, Screen.height);
	        float spriteRatio = size.x/size.y;
	        float screenRatio = resolution.x/resolution.y;
	        Vector2 newSize = new Vector2(0,0);
	        // A sprite wider than the screen fills the height: a 2000x1000 sprite (ratio 2) on a
	        // 1920x1080 screen (1.78) gets 2160x1080.
	        if (spriteRatio > screenRatio) {
	            newSize.y = resolution.y;
                newSize.x = resolution.y*spriteRatio;
            } else {
	            newSize.x = resolution.x;
	            newSize.y = resolution.x/spriteRatio;
	        }
	        image.GetComponent<RectTransform>().sizeDelta = newSize;
	    }
	}   
}
