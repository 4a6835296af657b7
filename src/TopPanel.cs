/*
 * Top bar showing crystals, coins and energy. Every Show rereads the values, so calling Show on a
 * visible panel refreshes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopPanel : Panel {
    public Text crystals;
    public Text coins;
    public Text energy;
    public override void Show() {
        base.Show();
        crystals.text = Utils.FormatPrice((long)PlayerInfo.Get(PlayerInfo.Param.Crystals,false));
        coins.text = Utils.FormatPrice((long)PlayerInfo.Get(PlayerInfo.Param.Coins, false));
        energy.text = Utils.FormatPrice((long)PlayerInfo.Get(PlayerInfo.Param.Energy, false));
    }
}
