/*
 * Runs the world map screen. Show gives each region its level points: it initialises points
 * already placed under the region, or it creates them from the template for levels whose region
 * index matches. It then selects, without the popup, the last point whose Init returned true.
 * ChooseLevel highlights one point and can open the confirmation dialog. The remaining actions
 * open the shop or a coming-soon popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldScreen : IScreenController {
	public GameObject startMatchButton;

	public Transform[] mapInside;
	public GameObject pointTemplate;

	/// <summary>
	/// Static, so the chosen level is shared by every instance and outlives this screen.
	/// </summary>
	private static Levels.LevelInfo choosedLevel = null;

	public override void Show() {
		base.Show();

		Levels.LevelInfo lastOpened = null;

		for (int i = 0; i < mapInside.Length; i++)
        {
			LevelPointAtMap[] points = mapInside[i].GetComponentsInChildren<LevelPointAtMap>();

            // Generated points become children, so on a later Show this region takes the first
            // branch and reuses them.
            if (points.Length > 0)
            {
                foreach (LevelPointAtMap point in points)
                {
                    // Points are visited in order, so the last one whose Init returns true wins.
                    if (point.Init(this, point.levelInfo))
                    {
                        lastOpened = point.levelInfo;
                    }
                }
            }
            else {
                foreach (Levels.LevelInfo level in Levels.GetList()) {
                    // A level's region value is matched against its map index in mapInside.
                    if (level.region != i)
                        continue;

                    GameObject go = Instantiate(pointTemplate);
                    go.transform.SetParent(mapInside[i]);

                    if (go.GetComponent<LevelPointAtMap>().Init(this, level))
                    {
                        lastOpened = level;
                    }
                }
            }           
        }

		// Passes false so opening the map selects a level without showing the dialog.
		if (lastOpened != null)
			ChooseLevel(lastOpened, false);
	}

	public void ShowShop() {
        Dordevel.SoundManager.Play("click");

        ShopDialog.Show();
	}

	public void ChooseLevel(Levels.LevelInfo level, bool showPopup = true) {
		choosedLevel = level;

		for (int i = 0; i < mapInside.Length; i++) {
			LevelPointAtMap[] points = mapInside[i].GetComponentsInChildren<LevelPointAtMap>();
			foreach (LevelPointAtMap point in points) {
                // Compared by reference, so exactly the points holding this LevelInfo object are
                // marked as chosen.
                if (point.levelInfo == level)
                    point.Choose();
                else
                    point.Unchoose();
			}
		}

		if (showPopup) {
			LevelConfirmDialog.Show(choosedLevel);    
		}
	}

	public override void OnAppears()
	{
        PanelManager.GetInstance(typeof(TopPanel)).Show();
	}

	public override void OnDissappears()
	{
    }

    public void ShowMultiplayer() {
    	// Logs the player's level, computed from total experience, before the popup opens.
    	Analytics.LogEvent("button_multiplayer", new Dictionary<string, object>(){ {"PlayerLevel", PlayerLevels.GetLevel((long)PlayerInfo.Get(PlayerInfo.Param.Experience)).level} });
       
        Dordevel.SoundManager.Play("click");
        
        // Both the OK and close handlers are empty, and clicking the background is allowed to
        // close the popup.
        Dordevel.Popup.Show(Dordevel.PopupBuilder.Create()
            .SetTitle(Localizator.s("COMING_SOON"))
            .SetText(Localizator.s("multiplayer_soon"))
            .SetFirstButton(Localizator.s("OK"), () => { })
            .SetCloseButton(true, () => { })
            .SetCanBackgroundClose(true)
            );
    }
}
