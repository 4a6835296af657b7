/*
 * Places one level marker on the world map and shows its state. Init positions and sizes the
 * marker from the level's normalized map position, picks the opened, locked or completed sprite,
 * and reports whether the level can be chosen. Choose and Unchoose swap between the plain and
 * highlighted look. OnClick passes levels that are not locked to the owning WorldScreen.
 */
using UnityEngine;
using UnityEngine.UI;
using Dordevel;

public class LevelPointAtMap : MonoBehaviour {

    private WorldScreen m_Screen;
    public Image spriteSelf;
    public Image childSprite;
    public Image arrow;
    public Sprite spriteOpened;
    public Sprite spriteLocked;
    public Sprite spriteCompleted;
    public Levels.LevelInfo levelInfo { get; private set; }

	public bool Init(WorldScreen screen, Levels.LevelInfo level) {
        m_Screen = screen;
        levelInfo = level;
	    Vector2 rect = transform.parent.GetComponent<RectTransform>().rect.size;
        gameObject.name = level.sceneName;
	    RectTransform trans = GetComponent<RectTransform>();
	    // Zero anchors make anchoredPosition measure from the parent's lower-left corner, so a map
	    // position of (0.25, 0.5) on an 800x600 parent lands at (200, 300).
	    trans.anchorMax = Vector2.zero;
        trans.anchorMin = Vector2.zero;
        trans.pivot = Vector2.one/2;
        // Base size of 50, scaled by the root canvas's x scale.
        trans.sizeDelta = new Vector2(50,50) * trans.root.GetComponent<Canvas>().transform.localScale.x;
        trans.anchoredPosition = new Vector2(rect.x*level.pointAtMapPosition.x,rect.y*level.pointAtMapPosition.y);
	    Unchoose();
	    Levels.LevelState state = level.GetState();
	    switch (state) {
	        case Levels.LevelState.Opened:
                GetComponent<Image>().sprite = spriteOpened;
	            break;
            case Levels.LevelState.Locked:
                GetComponent<Image>().sprite = spriteLocked;
	            break;
            case Levels.LevelState.Completed:
                GetComponent<Image>().sprite = spriteCompleted;
	            break;

	    }
	    // True for opened and completed levels.
	    return state != Levels.LevelState.Locked;
    }

    public void Choose() {
        childSprite.enabled = true;
        spriteSelf.enabled = false;
        arrow.enabled = true;
    }

    public void Unchoose() {
        childSprite.enabled = false;
        spriteSelf.enabled = true;
        arrow.enabled = false;
    }
    public void OnClick() {
        if(levelInfo.GetState() != Levels.LevelState.Locked) {
            Dordevel.SoundManager.Play("click");
            m_Screen.ChooseLevel(levelInfo,true);
        }
    }
}
