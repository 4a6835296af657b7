using UnityEngine;

/// <summary>
/// A player in a match. The local one (its PhotonView is mine) moves by the HUD's move stick and
/// aims and fires by its look stick; every player takes hits and shows its bars.
/// </summary>
public class PlayerBase : Photon.MonoBehaviour {
    // Shots start this far ahead, so the chainsaw's cone, which tests every player, leaves its
    // owner behind it.
    private const float k_Muzzle = 0.5f;

    public int kills;
    public float health = Constants.PLAYER_HEALTH;
    public float shield = Constants.PLAYER_SHIELD;
    public Weapons.Type weapon = Weapons.Type.Chainsaw;
    public int weaponAmmo;
    public PlayerModel playerModel;

    private float m_LastShot = float.NegativeInfinity;
    private bool m_Charging;
    private bool m_Dead;

    public Weapons.WeaponInfo weaponInfo {
        get { return Weapons.Get(weapon); }
    }

    public static PlayerBase GetPlayerByHash(int hash) {
        foreach (PlayerBase player in FindObjectsOfType<PlayerBase>()) {
            if (player.GetHashCode() == hash) return player;
        }
        return null;
    }

    private void Awake() {
        if (playerModel == null) playerModel = GetComponentInChildren<PlayerModel>(true);
    }

    private void Update() {
        if (!photonView.isMine || m_Dead || Time.timeScale == 0) return;
        UIController ui = UIController.GetInstance();

        Vector3 move = new Vector3(ui.joystickMove.Horizontal(), 0, ui.joystickMove.Vertical());
        if (move.sqrMagnitude > 1) move = move.normalized;
        float speed = PlayerLevels.GetLevel((long)PlayerInfo.Get(PlayerInfo.Param.Experience, false)).speed;
        transform.position += move * speed * Time.deltaTime;

        // A hidden look stick (the tutorial's first steps) cannot be used.
        Vector3 look = new Vector3(ui.joystickLook.Horizontal(), 0, ui.joystickLook.Vertical());
        bool aiming = ui.joystickLook.gameObject.activeInHierarchy && look.sqrMagnitude > 0.01f;
        if (aiming) {
            transform.rotation = Quaternion.LookRotation(look);
        } else if (move.sqrMagnitude > 0.01f) {
            transform.rotation = Quaternion.LookRotation(move);
        }

        if (weaponInfo.shotAtRelease) {
            if (aiming && !m_Charging) {
                m_Charging = true;
                playerModel.SetWeaponActive(true);
            } else if (!aiming && m_Charging) {
                m_Charging = false;
                Shoot();
                playerModel.SetWeaponActive(false);
            }
        } else if (aiming && Time.time - m_LastShot >= weaponInfo.reloadTime) {
            Shoot();
        }
    }

    private void Shoot() {
        m_LastShot = Time.time;
        Weapons.WeaponInfo info = weaponInfo;
        info.Shot(transform.position + transform.forward * k_Muzzle, transform.forward, GetHashCode(), 0);
        if (info.defaultInPack > 0 && --weaponAmmo <= 0) {
            SetWeapon(Weapons.Type.Chainsaw);
        }
        UIController.GetInstance().UpdateAmmo();
    }

    public void SetWeapon(Weapons.Type type) {
        weapon = type;
        weaponAmmo = weaponInfo.defaultInPack;
        if (m_Charging) {
            m_Charging = false;
            playerModel.SetWeaponActive(false);
        }
        if (photonView.isMine) UIController.GetInstance().UpdateAmmo();
    }

    /// <summary>
    /// Negative damage, or any with shieldOnly, changes the shield alone; other damage takes the
    /// shield first, then health.
    /// </summary>
    public void Hit(float damage, bool shieldOnly, bool showDamage, bool updateUi) {
        if (m_Dead) return;
        if (damage < 0 || shieldOnly) {
            shield = Mathf.Clamp(shield - damage, 0, Constants.PLAYER_SHIELD);
        } else {
            float absorbed = Mathf.Min(shield, damage);
            shield -= absorbed;
            health = Mathf.Clamp(health - (damage - absorbed), 0, Constants.PLAYER_HEALTH);
        }

        bool local = photonView.isMine;
        if (local && showDamage && damage > 0) UIController.GetInstance().Hurt();
        if (local && updateUi) UIController.GetInstance().UpdateHealthAndShield();
        PlayerUI bars = GetComponentInChildren<PlayerUI>();
        if (bars != null) {
            bars.SetHealth(health / Constants.PLAYER_HEALTH);
            bars.SetShield(shield / Constants.PLAYER_SHIELD);
        }

        if (health <= 0) {
            m_Dead = true;
            OfflineGameController offline = GameController.instance as OfflineGameController;
            if (local && offline != null) offline.Defeat();
        }
    }

    /// <summary>
    /// Sends a hit to every copy of this player; the client that owns it applies it.
    /// </summary>
    public void HitMessage(float damage, int ownerId) {
        if (PhotonNetwork.offlineMode) {
            Hit(damage, false, true, true);
        } else {
            photonView.RPC("ApplyHit", PhotonTargets.All, damage, ownerId);
        }
    }

    [PunRPC]
    private void ApplyHit(float damage, int ownerId) {
        if (photonView.isMine && photonView.ownerId == ownerId) Hit(damage, false, true, true);
    }
}
