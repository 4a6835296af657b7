/*
 * Holds the fixed table of weapons, each with its reload time, default ammo count, sprite and shot
 * delegate, and looks entries up by type. The chainsaw hits nearby targets directly, while the
 * guns hand projectiles to the bullet, rocket and impulse pools. The owner arrives as an int and
 * is turned into a player with PlayerBase.GetPlayerByHash. The table is built when the class is
 * first used, which is also when every sprite is loaded.
 */
using UnityEngine;

public class Weapons
{
    public enum Type
    {
        Chainsaw,
        MachineGun,
        Shotgun,
        RocketGun,
        ImpulseGun
    }

    public static WeaponInfo[] list = new WeaponInfo[]
       {
           WeaponInfo.Create(Type.Chainsaw, 0.2f, 0, (position, forward, owner, offset) =>
           {
               Dordevel.SoundManager.Play("chainsaw", loop: false, restart: false);
               foreach (PlayerBase playerBase in GameController.instance.GetPlayers())
               {
                   if (playerBase != null)
                   {
                       // Offline, every player can be hit. Online, only players whose photonView
                       // is not owned by this client can be hit.
                       if (PhotonNetwork.offlineMode || ! playerBase.photonView.isMine)
                       {
                           // A target counts when it lies within sqrt(4.25), about 2.06 units, and
                           // within 45 degrees either side of forward, measured on the horizontal
                           // plane.
                           if ((playerBase.transform.position - position).sqrMagnitude <= 4.25f &&
                               Vector3.Angle(forward, WithoutY(playerBase.transform.position - position)) < 45f)
                           {
                               playerBase.HitMessage(Constants.CHAINSAW_DAMAGE, playerBase.photonView.ownerId);
                           }
                       }
                   }
               }
               // Bots are checked with the same reach and angle, but regardless of network mode.
               foreach (BotController botController in GameController.instance.GetBots())
               {
                   if (botController != null)
                   {
                       if ((botController.transform.position - position).sqrMagnitude <= 4.25f &&
                           Vector3.Angle(forward, WithoutY(botController.transform.position - position)) < 45f)
                       {
                           botController.Hit(Constants.CHAINSAW_DAMAGE);
                       }
                   }
               }
           }),             
           WeaponInfo.Create(Type.MachineGun, 0.2f, 20, (position, forward, owner, offset) =>
           {
               Dordevel.SoundManager.Play("machinegun_shot", false);
               BulletManager.GetInstance().Shot(position, forward, PlayerBase.GetPlayerByHash(owner), Constants.BULLET_DAMAGE, offset);
           }), 
           WeaponInfo.Create(Type.Shotgun, 0.5f, 20, (position, forward, owner, offset) =>
           {
               Dordevel.SoundManager.Play("shotgun", false);
               BulletManager.GetInstance().Shot(position, forward, PlayerBase.GetPlayerByHash(owner), Constants.SHOTGUN_DAMAGE, offset);
               // The side pellets start 0.2 units to the left and right of the muzzle and are
               // turned 3 degrees outward, so the three pellets spread as a fan.
               BulletManager.GetInstance().Shot(position + Quaternion.Euler(0, -90, 0)*forward.normalized/5, Quaternion.Euler(0, -3, 0)*forward, PlayerBase.GetPlayerByHash(owner), Constants.SHOTGUN_DAMAGE, offset);
               BulletManager.GetInstance().Shot(position + Quaternion.Euler(0, 90, 0)*forward.normalized/5, Quaternion.Euler(0, 3, 0)*forward, PlayerBase.GetPlayerByHash(owner), Constants.SHOTGUN_DAMAGE, offset);
           }),
           WeaponInfo.Create(Type.RocketGun, 1f, 20, (position, forward, owner, offset) =>
           {
               Dordevel.SoundManager.Play("rocket_launch", false);
               RocketManager.GetInstance().Shot(position, forward, PlayerBase.GetPlayerByHash(owner), Constants.ROCKET_DAMAGE*10, offset);
           }),
           WeaponInfo.Create(Type.ImpulseGun, 0f, 20, (position, forward, owner, offset) =>
           {
               Dordevel.SoundManager.Play("electro_gun", false);
               // This is the only entry created with shotAtRelease set, and its reload time is 0.
               ImpulseManager.GetInstance().Shot(position, forward, PlayerBase.GetPlayerByHash(owner), Constants.IMPULSE_DAMAGE*20, offset);
           }, shotAtRelease: true)
       };

    /// <summary>
    /// Flattens an offset so that the chainsaw's angle test ignores differences in height.
    /// </summary>
    private static Vector3 WithoutY(Vector3 v)
    {
        return new Vector3(v.x, 0, v.z);
    }

    /// <summary>
    /// A linear search that returns null for a type not in the table.
    /// </summary>
    public static WeaponInfo Get(Type weapon)
    {
        foreach (WeaponInfo weaponInfo in list)
        {
            if (weaponInfo.type == weapon)
            {
                return weaponInfo;
            }
        }
        return null;
    }

    public class WeaponInfo
    {
        public Type type;
        public bool shotAtRelease;
        public float reloadTime;
        public int defaultInPack;
        public Sprite sprite;

        private System.Action<Vector3, Vector3, int, float> m_Shot;

        /// <summary>
        /// Loads the sprite from Resources under Weapons/ plus the enum name, such as
        /// Weapons/Shotgun. A missing file leaves the sprite null.
        /// </summary>
        public static WeaponInfo Create(Type type, float reloadTime, int defaultInPack, System.Action<Vector3, Vector3, int, float> onShot, bool shotAtRelease = false)
        {
            return new WeaponInfo()
            {
                type = type,
                reloadTime = reloadTime,
                defaultInPack = defaultInPack,
                shotAtRelease = shotAtRelease,
                m_Shot = onShot,
                sprite = Resources.Load<Sprite>("Weapons/" + type.ToString())
            };
        }

        /// <summary>
        /// Does nothing when the entry was created without a delegate.
        /// </summary>
        public void Shot(Vector3 position, Vector3 forward, int owner, float offset)
        {
            if (m_Shot != null)
            {
                m_Shot(position, forward, owner, offset);
            } 
        }
    }
}
