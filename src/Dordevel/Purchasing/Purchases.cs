using System;
using UnityEngine;
using UnityEngine.UI;
using Dordevel;
using Dordevel.Purchasing;

namespace Dordevel.Purchasing
{
	/// <summary>
	/// Static catalogue of purchasable packs. Each entry pairs a store product id with a group
	/// number, a count and a callback. The callback adds that amount to PlayerInfo and shows
	/// TopPanel. Purchaser builds the store configuration from this list and calls back into its
	/// entries by matching titles.
	/// </summary>
	public class Purchases
	{
		/// <summary>
		/// Entries get ids 0 to 11 in declaration order from the shared counter, so reordering them
		/// changes every id. Coin packs use group 2, energy packs 1 and crystal packs 0.
		/// </summary>
		public static Purchase[] list =
		{
			//Coins
			new Purchase("money_pack_100", 2, true, 100, () =>
			{
				PlayerInfo.Add(PlayerInfo.Param.Coins, 100);
				// TopPanel is shown after each grant, in every entry.
				PanelManager.GetInstance(typeof(TopPanel)).Show();
			}),
			new Purchase("money_pack_500", 2, true, 500, () =>
			{
				PlayerInfo.Add(PlayerInfo.Param.Coins, 500);
				PanelManager.GetInstance(typeof(TopPanel)).Show();
			}),
			new Purchase("money_pack_2500", 2, true, 2500, () =>
			{
				PlayerInfo.Add(PlayerInfo.Param.Coins, 2500);
				PanelManager.GetInstance(typeof(TopPanel)).Show();
			}),
			new Purchase("money_pack_10000", 2, true, 10000, () =>
			{
				PlayerInfo.Add(PlayerInfo.Param.Coins, 10000);
				PanelManager.GetInstance(typeof(TopPanel)).Show();
			}),

			//Crystals
			new Purchase("crystal_pack_150", 0, true, 150, () =>
			{
				PlayerInfo.Add(PlayerInfo.Param.Crystals, 150);
				PanelManager.GetInstance(typeof(TopPanel)).Show();
			}),
			new Purchase("crystal_pack_500", 0, true, 500, () =>
			{
				PlayerInfo.Add(PlayerInfo.Param.Crystals, 500);
				PanelManager.GetInstance(typeof(TopPanel)).Show();
			}),
			new Purchase("crystal_pack_2500", 0, true, 2500, () =>
			{
				PlayerInfo.Add(PlayerInfo.Param.Crystals, 2500);
				PanelManager.GetInstance(typeof(TopPanel)).Show();
			}),
			new Purchase("crystal_pack_10000", 0, true, 10000, () =>
			{
				PlayerInfo.Add(PlayerInfo.Param.Crystals, 10000);
				PanelManager.GetInstance(typeof(TopPanel)).Show();
			}),

			//Energy
			new Purchase("energy_pack_50", 1, true, 50, () =>
			{
				PlayerInfo.Add(PlayerInfo.Param.Energy, 50);
				PanelManager.GetInstance(typeof(TopPanel)).Show();
			}),
			new Purchase("energy_pack_250", 1, true, 250, () =>
			{
				PlayerInfo.Add(PlayerInfo.Param.Energy, 250);
				PanelManager.GetInstance(typeof(TopPanel)).Show();
			}),
			new Purchase("energy_pack_750", 1, true, 750, () =>
			{
				PlayerInfo.Add(PlayerInfo.Param.Energy, 750);
				PanelManager.GetInstance(typeof(TopPanel)).Show();
			}),
			new Purchase("energy_pack_2500", 1, true, 2500, () =>
			{
				PlayerInfo.Add(PlayerInfo.Param.Energy, 2500);
				PanelManager.GetInstance(typeof(TopPanel)).Show();
			}),
		};

		public class Purchase
		{
			public int group;
			public int id;
			public int count;
			public string title;
			/// <summary>
			/// Stays empty until Purchaser's OnInitialized sets the localised price.
			/// </summary>
			public string priceStr = string.Empty;
			public Action callback;
			public Action failCallback;
			public Action failInitCallback;
			public bool consumable;
			private Sprite m_Sprite;

			/// <summary>
			/// Shared by all instances and never reset, so any Purchase built outside the list
			/// continues after 11.
			/// </summary>
			private static int currentId = 0;

			/// <summary>
			/// failCallback and failInitCallback default to null, and no entry in the list sets
			/// them, so Fail and FailInit do nothing for these packs.
			/// </summary>
			public Purchase(string title, int group, bool consumable, int count, Action callback, Action failCallback = null, Action failInitCallback = null)
			{
				this.title = title;
				this.group = group;
				this.consumable = consumable;
				this.callback = callback;
				this.failCallback = failCallback;
				this.failInitCallback = failInitCallback;
				this.count = count;
				this.id = currentId++;
			}

			public Sprite GetSprite()
			{
				// The sprite is loaded lazily from Resources at Shop/<title> and cached. A missing
				// asset returns null and is looked up again on the next call.
				if (m_Sprite == null)
				{
					m_Sprite = Resources.Load<Sprite>("Shop/" + title);
				}

				return m_Sprite;
			}

			public void SetPrice(string price)
			{
				this.priceStr = price;
			}

			public void Success()
			{
				if (this.callback != null)
				{
					this.callback();
				}
			}

			public void Fail()
			{
				if (this.failCallback != null)
				{
					this.failCallback();
				}
			}

			public void FailInit()
			{
				if (this.failInitCallback != null)
				{
					this.failInitCallback();
				}
			}
		}
	}
}
