/// <summary>
/// Upgrade prices per gun. A price of zero or more is in coins, a negative one in crystals.
/// </summary>
public class WeaponLevel {
    // Indexed by Weapons.Type; the chainsaw has no upgrades.
    private static int[][] m_Prices = new int[][] {
        null,
        new int[] { 100, 300, -10 },
        new int[] { 200, 500, -20 },
        new int[] { 400, 1000, -30 },
        new int[] { 600, -20, -50 }
    };

    /// <summary>
    /// Null for a weapon with no price table. The level is clamped to the table.
    /// </summary>
    public static WeaponLevelInfo Get(Weapons.Type type, int level) {
        int index = (int)type;
        if (index < 0 || index >= m_Prices.Length || m_Prices[index] == null) {
            return null;
        }
        int[] prices = m_Prices[index];
        if (level < 0) {
            level = 0;
        } else if (level > prices.Length) {
            level = prices.Length;
        }
        return new WeaponLevelInfo(prices, level);
    }

    public class WeaponLevelInfo {
        public int level;
        private int[] m_Prices;

        public WeaponLevelInfo(int[] prices, int level) {
            m_Prices = prices;
            this.level = level;
        }

        /// <summary>
        /// Levels run from 0 to the number of prices; the price at index level buys the next one.
        /// </summary>
        public bool CanUpgrade() {
            return level < m_Prices.Length;
        }

        /// <summary>
        /// 0 at the top level, where nothing is left to buy.
        /// </summary>
        public int GetNextPrice() {
            return CanUpgrade() ? m_Prices[level] : 0;
        }
    }
}
