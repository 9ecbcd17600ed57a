/*
 * Tracks the upgrade levels, stat values and BP costs for the player and five shot kinds, sells
 * upgrades for BP, saves and loads them with PlayerPrefs, and keeps the UI Text labels in step.
 * Start sets every default and finds the BP and audio managers by object name, and Update copies
 * the BP balance into nowBP each frame. Each public LvUp method checks its cost against that copy,
 * charges BP, raises one sub-level and its stat, raises the next cost, refreshes the labels, and
 * on a kind's first level unlocks that shot on player_control. The set_* methods hand the current
 * stats to callers through ref parameters, with damage scaled by the player power multiplier.
 * load_bullet_status_Manager falls back to the current field values for missing keys, so it must
 * run after Start, and it then rewrites all labels and unlocks.
 */
using UnityEngine;
using UnityEngine.UI;

public class bullet_status_Manager : MonoBehaviour {
    /// <summary>
    /// Starts at 10 in Start; each normal power purchase multiplies it by 1.1 and rounds up, giving
    /// 10, 11, 13, 15, 17.
    /// </summary>
    private float needBP_normal; // 次に必要なBP
    /// <summary>
    /// Slots 0, 1 and 2 price the power, durability and repair upgrades, as read by
    /// player_LvUp_power, player_LvUp_durability and player_LvUp_repair.
    /// </summary>
    private float[] needBP_player = new float[3]; // 次に必要なBP
    /// <summary>
    /// Slot 0 prices power and grows tenfold per purchase, slot 1 prices bullet count and doubles,
    /// slot 2 prices times and grows tenfold but stops being bought at times_lv 3.
    /// </summary>
    private float[] needBP_explosion = new float[3]; // 次に必要なBP
    /// <summary>
    /// Slots 0, 1 and 2 price power, bullet count and lifespan; each grows by a tenth per purchase
    /// and is rounded up.
    /// </summary>
    private float[] needBP_line = new float[3]; // 次に必要なBP
    /// <summary>
    /// Slots 0, 1 and 2 price power, bullet count and lifespan, each growing by a tenth and rounded
    /// up per purchase.
    /// </summary>
    private float[] needBP_remain = new float[3]; // 次に必要なBP
    /// <summary>
    /// Slots 0, 1 and 2 price bullet count, lifespan and interval; interval purchases stop at
    /// interval_lv 45.
    /// </summary>
    private float[] needBP_avatar = new float[3]; // 次に必要なBP
    /// <summary>
    /// Found in Start under the scene object name "BPManager"; Update reads the balance from it and
    /// every purchase charges through its subBP.
    /// </summary>
    private bp_Manager bp_Manager_getBP; // BPを取得する
    /// <summary>
    /// An int copy refreshed once per frame in Update, so purchases compare float costs against the
    /// balance as of the last frame, not a fresh read.
    /// </summary>
    private int nowBP; // 使用可能な所持金額
    /// <summary>
    /// Found in Start under "audioManager"; only used to play the sound on a successful purchase.
    /// </summary>
    private audioControl seAudioControl;

    /// <summary>
    /// Has one sub-stat, so normal_LvUp_power sets Lv equal to power_lv after each purchase.
    /// </summary>
    private struct bullet_normal_t {
		public int Lv;
		public int power_lv;
		public double power;
	};
	/// <summary>
	/// In each state struct the *_lv fields count purchases per sub-stat, Lv is recomputed as their
	/// sum on each purchase, and the double fields hold the stat values those purchases produce.
	/// </summary>
	private struct player_t {
		public int Lv;
		public int power_lv;
		public int Durability_lv;
		public int repair_lv;
		public double power;
		public double Durability;
		public double repair;
	};
	// 3次元バースト
	private struct bullet_explosion_t {
		/// <summary>
		/// power is the base damage before times scaling, bullet is the count added per purchase,
		/// and times is kept at times_lv + 1.
		/// </summary>
		public int Lv;
		public int power_lv;
		public int bullet_lv;
		public int times_lv;
		public double power;
		public double bullet;
		public double times;
	};
	// 直線弾道
	private struct bullet_line_t {
		/// <summary>
		/// Purchases set bullet to bullet_lv + 1 and lifespan to lifespan_lv + 10, while power
		/// gains shrink with each level.
		/// </summary>
		public int Lv;
		public int power_lv;
		public int bullet_lv;
		public int lifespan_lv;
		public double power;
		public double bullet;
		public double lifespan;
	};
	/// <summary>
	/// Same fields as the line struct, but remain_LvUp_bullet adds 1 per purchase and
	/// remain_LvUp_lifespan uses the shrinking-gain rule that the line struct uses for power.
	/// </summary>
	private struct bullet_remain_t {
		public int Lv;
		public int power_lv;
		public int bullet_lv;
		public int lifespan_lv;
		public double power;
		public double bullet;
		public double lifespan;
	};
	/// <summary>
	/// Has no power field; interval starts at 60 and drops by one per purchase, reaching 15 at the
	/// interval_lv cap of 45.
	/// </summary>
	private struct bullet_avatar_t {
		public int Lv;
		public int bullet_lv;
		public int lifespan_lv;
		public int interval_lv;
		public double bullet;
		public double lifespan;
		public double interval;
	};

	/// <summary>
	/// These are value-type structs held in fields, so the methods update them in place through the
	/// field; copying one to a local and changing the copy would leave the state unchanged.
	/// </summary>
	private player_t player_state = new player_t();
	private bullet_normal_t bullet_normal = new bullet_normal_t();
	private bullet_explosion_t bullet_explosion = new bullet_explosion_t();
	private bullet_line_t bullet_line = new bullet_line_t();
	private bullet_remain_t bullet_remain = new bullet_remain_t();
	private bullet_avatar_t bullet_avatar = new bullet_avatar_t();

	// Use this for initialization
	void Start () {
        // All defaults are set here because load_bullet_status_Manager passes the current values
        // as GetInt fallbacks; if it ran before Start, missing keys would read back zeros.
        needBP_normal = 10.0f;
        // Fills all three slots of each cost array; the explosion times slot is then lowered to
        // 100 below.
        for (int i = 0; i < 3; i++) {
            this.needBP_player[i] = 10.0f;
            this.needBP_explosion[i] = 200.0f;
            this.needBP_line[i] = 30.0f;
            this.needBP_remain[i] = 40.0f;
            this.needBP_avatar[i] = 50.0f;
        }
        this.needBP_explosion[2] = 100.0f;
        // GameObject.Find returns null when no active object has this name, and calling
        // GetComponent on that null throws, so the scene must contain it.
        bp_Manager_getBP = GameObject.Find("BPManager").GetComponent<bp_Manager>();
        // With costs above zero, no purchase can succeed until the first Update copies the real
        // balance.
        nowBP = 0;
		player_state.Lv = 0;
		player_state.power_lv = 0;
		player_state.Durability_lv = 0;
		player_state.repair_lv = 0;
		// Multiplier applied by set_bullet_normal and the set_*_power methods; 1.0 leaves their
		// damage at the base value.
		player_state.power = 1.0; // +lvUp
		// player_LvUp_durability recomputes this as 1000 + 200 per level, so changing this start
		// value alone does not change later levels.
		player_state.Durability = 1000.0; // +lvUp
		player_state.repair = 100.0; // +lvUp

		this.bullet_normal.Lv = 0;
		this.bullet_normal.power_lv = 0;
		// Grows by a factor of 1.1 per purchase, rounded up: 100, 110, 121, 134.
		this.bullet_normal.power = 100.0; // *lvUp

		this.bullet_explosion.Lv = 0;
		this.bullet_explosion.power_lv = 0;
		this.bullet_explosion.bullet_lv = 0;
        this.bullet_explosion.times_lv = 0;
		// The first three power purchases add 5000, 2500 and 1250, later ones 1000 each.
		this.bullet_explosion.power = 10000.0; // +lvUp
        this.bullet_explosion.bullet = 0.0; // +lvUp
        // Number of explosions; explosion_LvUp_times keeps it at times_lv + 1, so 1 to 4.
        this.bullet_explosion.times = 1.0; // +lvUp
        this.bullet_line.Lv = 0;
		this.bullet_line.power_lv = 0;
		this.bullet_line.bullet_lv = 0;
		this.bullet_line.lifespan_lv = 0;
		this.bullet_line.power = 10.0; // +lvUp
        this.bullet_line.bullet = 0.0; // +lvUp
        // line_LvUp_lifespan sets this to lifespan_lv + 10, which equals this start value at level
        // 0.
        this.bullet_line.lifespan = 10.0; // +lvUp
        this.bullet_remain.Lv = 0;
		this.bullet_remain.power_lv = 0;
		this.bullet_remain.bullet_lv = 0;
		this.bullet_remain.lifespan_lv = 0;
		this.bullet_remain.power = 10.0; // +lvUp
		this.bullet_remain.bullet = 0.0; // +lvUp
		this.bullet_remain.lifespan = 10.0; // +lvUp
		this.bullet_avatar.Lv = 0;
		this.bullet_avatar.bullet_lv = 0;
		this.bullet_avatar.lifespan_lv = 0;
        this.bullet_avatar.interval_lv = 0;
        this.bullet_avatar.bullet = 0.0; // +lvUp
        this.bullet_avatar.lifespan = 10.0; // +lvUp
        // Decreases by one per interval purchase, bounded at 15 by the cap of 45 purchases.
        this.bullet_avatar.interval = 60.0; // -lvUp
        seAudioControl = GameObject.Find("audioManager").GetComponent<audioControl>();
	}

    void Update() {
        // Polled every frame so the LvUp methods, which may be called from UI events, can compare
        // against a current balance without querying the manager.
        nowBP = bp_Manager_getBP.getBP();
    }

    /// <summary>
    /// Writes every cost, level and stat with SetInt under a key spelled like the field, with the
    /// index inside brackets for array slots; the int casts truncate, and the costs are whole
    /// numbers since each change rounds them up.
    /// </summary>
    public void save_bullet_status_Manager() {
        PlayerPrefs.SetInt("needBP_normal", (int)needBP_normal);
        for (int i = 0; i < 3; i++) {
            PlayerPrefs.SetInt("needBP_player[" + i + "]", (int)needBP_player[i]);
            PlayerPrefs.SetInt("needBP_explosion[" + i + "]", (int)needBP_explosion[i]);
            PlayerPrefs.SetInt("needBP_line[" + i + "]", (int)needBP_line[i]);
            PlayerPrefs.SetInt("needBP_remain[" + i + "]", (int)needBP_remain[i]);
            PlayerPrefs.SetInt("needBP_avatar[" + i + "]", (int)needBP_avatar[i]);
        }
        PlayerPrefs.SetInt("needBP_explosion[2]", (int)needBP_explosion[2]);
        // Level counters are ints already; the double stats below are cast, so their fractional
        // parts are not stored.
        PlayerPrefs.SetInt("player_state.Lv", player_state.Lv);
        PlayerPrefs.SetInt("player_state.power_lv", player_state.power_lv);
        PlayerPrefs.SetInt("player_state.Durability_lv", player_state.Durability_lv);
        PlayerPrefs.SetInt("player_state.repair_lv", player_state.repair_lv);
        PlayerPrefs.SetInt("player_state.power", (int)player_state.power);
        PlayerPrefs.SetInt("player_state.Durability", (int)player_state.Durability);
        PlayerPrefs.SetInt("player_state.repair", (int)player_state.repair);
        PlayerPrefs.SetInt("bullet_normal.Lv", bullet_normal.Lv);
        PlayerPrefs.SetInt("bullet_normal.power_lv", bullet_normal.power_lv);
        PlayerPrefs.SetInt("bullet_normal.power", (int)bullet_normal.power);
        PlayerPrefs.SetInt("bullet_explosion.Lv", bullet_explosion.Lv);
        PlayerPrefs.SetInt("bullet_explosion.power_lv", bullet_explosion.power_lv);
        PlayerPrefs.SetInt("bullet_explosion.bullet_lv", bullet_explosion.bullet_lv);
        PlayerPrefs.SetInt("bullet_explosion.times_lv", bullet_explosion.times_lv);
        PlayerPrefs.SetInt("bullet_explosion.power", (int)bullet_explosion.power);
        PlayerPrefs.SetInt("bullet_explosion.bullet", (int)bullet_explosion.bullet);
        PlayerPrefs.SetInt("bullet_explosion.times", (int)bullet_explosion.times);
        PlayerPrefs.SetInt("bullet_line.Lv", bullet_line.Lv);
        PlayerPrefs.SetInt("bullet_line.power_lv", bullet_line.power_lv);
        PlayerPrefs.SetInt("bullet_line.bullet_lv", bullet_line.bullet_lv);
        PlayerPrefs.SetInt("bullet_line.lifespan_lv", bullet_line.lifespan_lv);
        PlayerPrefs.SetInt("bullet_line.power", (int)bullet_line.power);
        PlayerPrefs.SetInt("bullet_line.bullet", (int)bullet_line.bullet);
        PlayerPrefs.SetInt("bullet_line.lifespan", (int)bullet_line.lifespan);
        PlayerPrefs.SetInt("bullet_remain.Lv", bullet_remain.Lv);
        PlayerPrefs.SetInt("bullet_remain.power_lv", bullet_remain.power_lv);
        PlayerPrefs.SetInt("bullet_remain.bullet_lv", bullet_remain.bullet_lv);
        PlayerPrefs.SetInt("bullet_remain.lifespan_lv", bullet_remain.lifespan_lv);
        PlayerPrefs.SetInt("bullet_remain.power", (int)bullet_remain.power);
        PlayerPrefs.SetInt("bullet_remain.bullet", (int)bullet_remain.bullet);
        PlayerPrefs.SetInt("bullet_remain.lifespan", (int)bullet_remain.lifespan);
        PlayerPrefs.SetInt("bullet_avatar.Lv", bullet_avatar.Lv);
        PlayerPrefs.SetInt("bullet_avatar.bullet_lv", bullet_avatar.bullet_lv);
        PlayerPrefs.SetInt("bullet_avatar.lifespan_lv", bullet_avatar.lifespan_lv);
        PlayerPrefs.SetInt("bullet_avatar.interval_lv", bullet_avatar.interval_lv);
        PlayerPrefs.SetInt("bullet_avatar.bullet", (int)bullet_avatar.bullet);
        PlayerPrefs.SetInt("bullet_avatar.lifespan", (int)bullet_avatar.lifespan);
        PlayerPrefs.SetInt("bullet_avatar.interval", (int)bullet_avatar.interval);
    }

    /// <summary>
    /// Each GetInt uses the field's current value as its default, so any key never saved keeps the
    /// value from Start.
    /// </summary>
    public void load_bullet_status_Manager() {
        // The int read is stored into a float field; the comparisons against nowBP work the same
        // either way.
        needBP_normal = PlayerPrefs.GetInt("needBP_normal", (int)needBP_normal);
        for (int i = 0; i < 3; i++) {
            needBP_player[i] = PlayerPrefs.GetInt("needBP_player[" + i + "]", (int)needBP_player[i]);
            needBP_explosion[i] = PlayerPrefs.GetInt("needBP_explosion[" + i + "]", (int)needBP_explosion[i]);
            needBP_line[i] = PlayerPrefs.GetInt("needBP_line[" + i + "]", (int)needBP_line[i]);
            needBP_remain[i] = PlayerPrefs.GetInt("needBP_remain[" + i + "]", (int)needBP_remain[i]);
            needBP_avatar[i] = PlayerPrefs.GetInt("needBP_avatar[" + i + "]", (int)needBP_avatar[i]);
        }
        needBP_explosion[2] = PlayerPrefs.GetInt("needBP_explosion[2]", (int)needBP_explosion[2]);
        player_state.Lv = PlayerPrefs.GetInt("player_state.Lv", player_state.Lv);
        player_state.power_lv = PlayerPrefs.GetInt("player_state.power_lv", player_state.power_lv);
        player_state.Durability_lv = PlayerPrefs.GetInt("player_state.Durability_lv", player_state.Durability_lv);
        player_state.repair_lv = PlayerPrefs.GetInt("player_state.repair_lv", player_state.repair_lv);
        player_state.power = PlayerPrefs.GetInt("player_state.power", (int)player_state.power);
        player_state.Durability = PlayerPrefs.GetInt("player_state.Durability", (int)player_state.Durability);
        player_state.repair = PlayerPrefs.GetInt("player_state.repair", (int)player_state.repair);
        bullet_normal.Lv = PlayerPrefs.GetInt("bullet_normal.Lv", bullet_normal.Lv);
        bullet_normal.power_lv = PlayerPrefs.GetInt("bullet_normal.power_lv", bullet_normal.power_lv);
        bullet_normal.power = PlayerPrefs.GetInt("bullet_normal.power", (int)bullet_normal.power);
        bullet_explosion.Lv = PlayerPrefs.GetInt("bullet_explosion.Lv", bullet_explosion.Lv);
        bullet_explosion.power_lv = PlayerPrefs.GetInt("bullet_explosion.power_lv", bullet_explosion.power_lv);
        bullet_explosion.bullet_lv = PlayerPrefs.GetInt("bullet_explosion.bullet_lv", bullet_explosion.bullet_lv);
        bullet_explosion.times_lv = PlayerPrefs.GetInt("bullet_explosion.times_lv", bullet_explosion.times_lv);
        bullet_explosion.power = PlayerPrefs.GetInt("bullet_explosion.power", (int)bullet_explosion.power);
        bullet_explosion.bullet = PlayerPrefs.GetInt("bullet_explosion.bullet", (int)bullet_explosion.bullet);
        bullet_explosion.times = PlayerPrefs.GetInt("bullet_explosion.times", (int)bullet_explosion.times);
        bullet_line.Lv = PlayerPrefs.GetInt("bullet_line.Lv", bullet_line.Lv);
        bullet_line.power_lv = PlayerPrefs.GetInt("bullet_line.power_lv", bullet_line.power_lv);
        bullet_line.bullet_lv = PlayerPrefs.GetInt("bullet_line.bullet_lv", bullet_line.bullet_lv);
        bullet_line.lifespan_lv = PlayerPrefs.GetInt("bullet_line.lifespan_lv", bullet_line.lifespan_lv);
        bullet_line.power = PlayerPrefs.GetInt("bullet_line.power", (int)bullet_line.power);
        bullet_line.bullet = PlayerPrefs.GetInt("bullet_line.bullet", (int)bullet_line.bullet);
        bullet_line.lifespan = PlayerPrefs.GetInt("bullet_line.lifespan", (int)bullet_line.lifespan);
        bullet_remain.Lv = PlayerPrefs.GetInt("bullet_remain.Lv", bullet_remain.Lv);
        bullet_remain.power_lv = PlayerPrefs.GetInt("bullet_remain.power_lv", bullet_remain.power_lv);
        bullet_remain.bullet_lv = PlayerPrefs.GetInt("bullet_remain.bullet_lv", bullet_remain.bullet_lv);
        bullet_remain.lifespan_lv = PlayerPrefs.GetInt("bullet_remain.lifespan_lv", bullet_remain.lifespan_lv);
        bullet_remain.power = PlayerPrefs.GetInt("bullet_remain.power", (int)bullet_remain.power);
        bullet_remain.bullet = PlayerPrefs.GetInt("bullet_remain.bullet", (int)bullet_remain.bullet);
        bullet_remain.lifespan = PlayerPrefs.GetInt("bullet_remain.lifespan", (int)bullet_remain.lifespan);
        bullet_avatar.Lv = PlayerPrefs.GetInt("bullet_avatar.Lv", bullet_avatar.Lv);
        bullet_avatar.bullet_lv = PlayerPrefs.GetInt("bullet_avatar.bullet_lv", bullet_avatar.bullet_lv);
        bullet_avatar.lifespan_lv = PlayerPrefs.GetInt("bullet_avatar.lifespan_lv", bullet_avatar.lifespan_lv);
        bullet_avatar.interval_lv = PlayerPrefs.GetInt("bullet_avatar.interval_lv", bullet_avatar.interval_lv);
        bullet_avatar.bullet = PlayerPrefs.GetInt("bullet_avatar.bullet", (int)bullet_avatar.bullet);
        bullet_avatar.lifespan = PlayerPrefs.GetInt("bullet_avatar.lifespan", (int)bullet_avatar.lifespan);
        bullet_avatar.interval = PlayerPrefs.GetInt("bullet_avatar.interval", (int)bullet_avatar.interval);

        // プレイヤーレベルアップ
        GameObject.Find("PlayerLv").GetComponent<Text>().text = "Player Lv." + player_state.Lv;
        // Labels use the same "-name Lv.n :BPcost" text as the purchase methods, so a loaded game
        // shows what a purchase would have shown.
        GameObject.Find("PlayerLv-powerLv").GetComponent<Text>().text = "-power Lv." + player_state.power_lv + " :BP" + needBP_player[0];
        GameObject.Find("PlayerLv").GetComponent<Text>().text = "Player Lv." + player_state.Lv;
        GameObject.Find("PlayerLv-durabilityLv").GetComponent<Text>().text = "-durability Lv." + player_state.Durability_lv + " :BP" + needBP_player[1];
        GameObject.Find("PlayerLv").GetComponent<Text>().text = "Player Lv." + player_state.Lv;
        GameObject.Find("PlayerLv-repairLv").GetComponent<Text>().text = "-repair Lv." + player_state.repair_lv + " :BP" + needBP_player[2];

        // ノーマルバレットレベルアップ
        GameObject.Find("NormalLv").GetComponent<Text>().text = "Normal Lv." + bullet_normal.Lv;
        // needBP_normal is a float, so it is printed in float format; whole costs print without a
        // decimal part.
        GameObject.Find("NormalLv-powerLv").GetComponent<Text>().text = "-power Lv." + bullet_normal.power_lv + " :BP" + needBP_normal;

        // 爆発3次元バーストレベルアップ
        GameObject.Find("ExplosionLv").GetComponent<Text>().text = "Explosion Lv." + bullet_explosion.Lv;
        // Slot 0 of the explosion costs belongs to power, slot 1 to bullet count and slot 2 to
        // times.
        GameObject.Find("ExplosionLv-powerLv").GetComponent<Text>().text = "-power Lv." + bullet_explosion.power_lv + " :BP" + needBP_explosion[0];
        GameObject.Find("ExplosionLv").GetComponent<Text>().text = "Explosion Lv." + bullet_explosion.Lv;
        GameObject.Find("ExplosionLv-bulletLv").GetComponent<Text>().text = "-bullet Lv." + bullet_explosion.bullet_lv + " :BP" + needBP_explosion[1];
        GameObject.Find("ExplosionLv").GetComponent<Text>().text = "Explosion Lv." + bullet_explosion.Lv;

        // At times_lv 3 explosion_LvUp_times refuses further purchases, so the label shows MAX
        // instead of a price.
        if (bullet_explosion.times_lv < 3)
        {
            GameObject.Find("ExplosionLv-timesLv").GetComponent<Text>().text = "-times Lv." + bullet_explosion.times_lv + " :BP" + needBP_explosion[2];
        }
        else {
            GameObject.Find("ExplosionLv-timesLv").GetComponent<Text>().text = "-times Lv.MAX :BP - ";
        }

        // 直線弾道レベルアップ
        GameObject.Find("LineLv").GetComponent<Text>().text = "Line Lv." + bullet_line.Lv;
        // Slot order for line costs is power, bullet count, lifespan, matching the line purchase
        // methods.
        GameObject.Find("LineLv-powerLv").GetComponent<Text>().text = "-power Lv." + bullet_line.power_lv + " :BP" + needBP_line[0];
        GameObject.Find("LineLv").GetComponent<Text>().text = "Line Lv." + bullet_line.Lv;
        GameObject.Find("LineLv-bulletLv").GetComponent<Text>().text = "-bullet Lv." + bullet_line.bullet_lv + " :BP" + needBP_line[1];
        GameObject.Find("LineLv").GetComponent<Text>().text = "Line Lv." + bullet_line.Lv;
        GameObject.Find("LineLv-lifespanLv").GetComponent<Text>().text = "-lifespan Lv." + bullet_line.lifespan_lv + " :BP" + needBP_line[2];

        // 残留バレットレベルアップ
        GameObject.Find("RemainLv").GetComponent<Text>().text = "Remain Lv." + bullet_remain.Lv;
        // Slot order for remain costs is power, bullet count, lifespan, matching the remain
        // purchase methods.
        GameObject.Find("RemainLv-powerLv").GetComponent<Text>().text = "-power Lv." + bullet_remain.power_lv + " :BP" + needBP_remain[0];
        GameObject.Find("RemainLv").GetComponent<Text>().text = "Remain Lv." + bullet_remain.Lv;
        GameObject.Find("RemainLv-bulletLv").GetComponent<Text>().text = "-bullet Lv." + bullet_remain.bullet_lv + " :BP" + needBP_remain[1];
        GameObject.Find("RemainLv").GetComponent<Text>().text = "Remain Lv." + bullet_remain.Lv;
        GameObject.Find("RemainLv-lifespanLv").GetComponent<Text>().text = "-lifespan Lv." + bullet_remain.lifespan_lv + " :BP" + needBP_remain[2];

        // アバターレベルアップ
        GameObject.Find("AvatarLv").GetComponent<Text>().text = "Avatar Lv." + bullet_avatar.Lv;
        // Avatar slots are bullet count, lifespan and interval; there is no power label for this
        // kind.
        GameObject.Find("AvatarLv-bulletLv").GetComponent<Text>().text = "-bullet Lv." + bullet_avatar.bullet_lv + " :BP" + needBP_avatar[0];
        GameObject.Find("AvatarLv").GetComponent<Text>().text = "Avatar Lv." + bullet_avatar.Lv;
        GameObject.Find("AvatarLv-lifespanLv").GetComponent<Text>().text = "-lifespan Lv." + bullet_avatar.lifespan_lv + " :BP" + needBP_avatar[1];
        GameObject.Find("AvatarLv").GetComponent<Text>().text = "Avatar Lv." + bullet_avatar.Lv;

        // 45 matches the cap in avatar_LvUp_interval; interval 60 minus 45 purchases leaves 15.
        if (bullet_avatar.interval_lv < 45)
        {
            GameObject.Find("AvatarLv-intervalLv").GetComponent<Text>().text = "-interval Lv." + bullet_avatar.interval_lv + " :BP" + needBP_avatar[2];
        }
        else {
            GameObject.Find("AvatarLv-intervalLv").GetComponent<Text>().text = "-interval Lv.MAX :BP - ";
        }

        // The purchase methods only unlock a kind when its Lv becomes exactly 1, so a loaded state
        // needs these calls; 1 to 4 are the explosion, line, remain and avatar kinds, as in those
        // methods.
        if (bullet_explosion.Lv >= 1) {
            GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(1);
        }
        if (bullet_line.Lv >= 1)
        {
            GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(2);
        }
        if (bullet_remain.Lv >= 1)
        {
            GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(3);
        }
        if (bullet_avatar.Lv >= 1)
        {
            GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(4);
        }
    }

    /// <summary>
    /// Writes into the caller's variable the base power times the player multiplier, floored in
    /// float; with base 121 and multiplier 1 the result is 121.
    /// </summary>
    public void set_bullet_normal(ref double power)
	{
        power = Mathf.Floor((float)bullet_normal.power * (float)player_state.power);
    }

	/// <summary>
	/// Removes a tenth of base power per times_lv, floors, applies the player multiplier and floors
	/// again. Example: base 15000 with times_lv 2 gives 15000 - 1500 × 2 = 12000, times 1.0 is
	/// 12000; at times_lv 3 each explosion keeps 70% of base.
	/// </summary>
	public void set_bullet_explosion_power(ref double power)
	{
		power = Mathf.Floor(Mathf.Floor((float)bullet_explosion.power - (float)bullet_explosion.power / 10f * bullet_explosion.times_lv) * (float)player_state.power);
	}
    // バレット数
	public void set_bullet_explosion_bullet(ref int bullet)
	{
		// Purchases only add whole steps to this double, so the int cast drops nothing.
		bullet = (int)bullet_explosion.bullet;
	}
    //爆発回数
	public void set_bullet_explosion_times(ref double times)
    {
        // Ranges from 1 to 4, following times_lv + 1.
        times = bullet_explosion.times;
	} 

	public void set_bullet_line_power(ref double power)
	{
		// Same scaling as set_bullet_normal: line power times the player multiplier, floored.
		power = Mathf.Floor((float)bullet_line.power * (float)player_state.power);
	}
	// バレット数
	public void set_bullet_line_bullet(ref int bullet)
	{
		// The count is bullet_lv + 1 after any bullet purchase, and 0 before one.
		bullet = (int)bullet_line.bullet;
	}
    //発射後の移動秒数
	public void set_bullet_linelifespan(ref float lifespan)
	{
		// Ranges upward from 10, one more per lifespan purchase.
		lifespan = (float)bullet_line.lifespan;
	}
	public void set_bullet_remain_power(ref double power)
	{
		// Remain power times the player multiplier, floored; remain power starts at 10 and gains 1
		// per purchase.
		power = Mathf.Floor((float)bullet_remain.power * (float)player_state.power);
	}
	// バレット数
	public void set_bullet_remain_bullet(ref int bullet)
	{
		// Unlike the line kind, this count rises by one per purchase from 0: 1, 2, 3.
		bullet = (int)bullet_remain.bullet;
	}
    //消えるまでの秒数
	public void set_bullet_remain_lifespan(ref float lifespan)
	{
		// Starts at 10 and gains 10, 9, 8 and so on per purchase, then 1 each after the tenth.
		lifespan = (float)bullet_remain.lifespan;
	}
	// バレット数
	public void set_bullet_avatar_bullet(ref int bullet)
	{
		// Starts at 0 and rises by one per avatar bullet purchase.
		bullet = (int)bullet_avatar.bullet;
	}
    //消えるまでの秒数
	public void set_bullet_avatar_lifespan(ref int lifespan)
	{
		// This one is handed out as an int, unlike the float lifespans of the line and remain
		// kinds.
		lifespan = (int)bullet_avatar.lifespan;
	}
    //発射間隔
	public void set_bullet_avatar_interval(ref float interval)
	{
        // Between 15 and 60, one lower per interval purchase.
        interval = (float)bullet_avatar.interval;
	}

    public void player_LvUp_power() {
        // Each purchase method follows the same order: compare the cost with nowBP, play the
        // sound, charge BP, raise the sub-level, recompute Lv as the sum of sub-levels, change the
        // stat, then raise and round up the cost so the label shows the next price. Nothing
        // happens when BP is short.
        if (needBP_player[0] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_player[0]);
            player_state.power_lv++;
            player_state.Lv = player_state.power_lv + player_state.Durability_lv + player_state.repair_lv;
            player_state.power = 1 + player_state.power_lv / 100;
            // Rounding up after the factor of 1.1 gives 10, 11, 13 (from 12.1), 15 (from 14.3).
            needBP_player[0] *= 1.1f;
            needBP_player[0] = Mathf.Ceil(needBP_player[0]);
            GameObject.Find("PlayerLv").GetComponent<Text>().text = "Player Lv." + player_state.Lv;
            GameObject.Find("PlayerLv-powerLv").GetComponent<Text>().text = "-power Lv." + player_state.power_lv + " :BP" + needBP_player[0];
        }
    }

    public void player_LvUp_durability() {
        if (needBP_player[1] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_player[1]);
            player_state.Durability_lv++;
            player_state.Lv = player_state.power_lv + player_state.Durability_lv + player_state.repair_lv;
            // Adds 200 per level on a base of 1000: level 3 gives 1600.
            player_state.Durability = 1000 + player_state.Durability_lv * 200;
            needBP_player[1] *= 1.1f;
            needBP_player[1] = Mathf.Ceil(needBP_player[1]);
            GameObject.Find("PlayerLv").GetComponent<Text>().text = "Player Lv." + player_state.Lv;
            GameObject.Find("PlayerLv-durabilityLv").GetComponent<Text>().text = "-durability Lv." + player_state.Durability_lv + " :BP" + needBP_player[1];

            // Pushes the new value to player_control at once, so the upgrade takes effect in play
            // without waiting for a reload.
            GameObject.Find("player").GetComponent<player_control>().set_Player_state_dur(player_state.Durability);
        }
    }

    public void player_LvUp_repair() {
        if (needBP_player[2] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_player[2]);
            player_state.repair_lv++;
            player_state.Lv = player_state.power_lv + player_state.Durability_lv + player_state.repair_lv;
            player_state.repair = Mathf.Floor(100 + (player_state.repair_lv / 10));
            needBP_player[2] *= 1.1f;
            // Same cost growth as the other player upgrades: a factor of 1.1, rounded up.
            needBP_player[2] = Mathf.Ceil(needBP_player[2]);
            GameObject.Find("PlayerLv").GetComponent<Text>().text = "Player Lv." + player_state.Lv;
            GameObject.Find("PlayerLv-repairLv").GetComponent<Text>().text = "-repair Lv." + player_state.repair_lv + " :BP" + needBP_player[2];

            // Hands the recomputed repair value to player_control at once, as the durability
            // upgrade does.
            GameObject.Find("player").GetComponent<player_control>().set_Player_state_rep(player_state.repair);
        }
    }

    public void normal_LvUp_power() {
        if (needBP_normal <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_normal);
            bullet_normal.power_lv++;
            bullet_normal.Lv = bullet_normal.power_lv;
            // The product is rounded up through float, so 121 × 1.1 = 133.1 becomes 134.
            bullet_normal.power *= 1.1;
            bullet_normal.power = Mathf.Ceil((float)bullet_normal.power);
            needBP_normal *= 1.1f;
            needBP_normal = Mathf.Ceil(needBP_normal);
            GameObject.Find("NormalLv").GetComponent<Text>().text = "Normal Lv." + bullet_normal.Lv;
            GameObject.Find("NormalLv-powerLv").GetComponent<Text>().text = "-power Lv." + bullet_normal.power_lv + " :BP" + needBP_normal;
        }
    }

    public void explosion_LvUp_power() {
        if (needBP_explosion[0] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_explosion[0]);
            bullet_explosion.power_lv++;
            bullet_explosion.Lv = bullet_explosion.power_lv + bullet_explosion.bullet_lv + bullet_explosion.times_lv;
            // The first three purchases add 10000 halved once per level, so power goes 10000,
            // 15000, 17500, 18750; from the fourth on each adds 1000.
            if (bullet_explosion.power_lv <= 3)
            {
                bullet_explosion.power += 10000 / Mathf.Pow(2f, bullet_explosion.power_lv);
            }
            else {
                 bullet_explosion.power += 1000;
            }
            // Tenfold growth: 200, 2000, 20000.
            needBP_explosion[0] *= 10.0f;
            needBP_explosion[0] = Mathf.Ceil(needBP_explosion[0]);
            // Lv is the sum of three sub-levels, so it equals 1 only right after the kind's first
            // purchase of any sub-stat; the unlock fires once here.
            if (bullet_explosion.Lv == 1) {
                GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(1);
            }
            GameObject.Find("ExplosionLv").GetComponent<Text>().text = "Explosion Lv." + bullet_explosion.Lv;
            GameObject.Find("ExplosionLv-powerLv").GetComponent<Text>().text = "-power Lv." + bullet_explosion.power_lv + " :BP" + needBP_explosion[0];
        }
    }

    public void explosion_LvUp_bullet() {
        if (needBP_explosion[1] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_explosion[1]);
            bullet_explosion.bullet_lv++;
            bullet_explosion.Lv = bullet_explosion.power_lv + bullet_explosion.bullet_lv + bullet_explosion.times_lv;
            // One more explosion bullet per purchase, starting from 0.
            bullet_explosion.bullet++;
            // Doubling growth: 200, 400, 800.
            needBP_explosion[1] *= 2.0f;
            needBP_explosion[1] = Mathf.Ceil(needBP_explosion[1]);
            if (bullet_explosion.Lv == 1)
            {
                GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(1);
            }
            GameObject.Find("ExplosionLv").GetComponent<Text>().text = "Explosion Lv." + bullet_explosion.Lv;
            GameObject.Find("ExplosionLv-bulletLv").GetComponent<Text>().text = "-bullet Lv." + bullet_explosion.bullet_lv + " :BP" + needBP_explosion[1];
        }
    }

    public void explosion_LvUp_times() {
        // The times_lv bound of 3 caps times at 4, which the labels below show as MAX.
        if (needBP_explosion[2] <= nowBP && bullet_explosion.times_lv < 3) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_explosion[2]);
            bullet_explosion.times_lv++;
            bullet_explosion.Lv = bullet_explosion.power_lv + bullet_explosion.bullet_lv + bullet_explosion.times_lv;
            // Derived from the level rather than incremented, so times stays times_lv + 1: 2, 3,
            // 4.
            bullet_explosion.times = bullet_explosion.times_lv + 1 ;
            // Starting at 100 this gives 1000, then 10000; after the third purchase the cost is no
            // longer shown.
            needBP_explosion[2] *= 10.0f;
            needBP_explosion[2] = Mathf.Ceil(needBP_explosion[2]);
            if (bullet_explosion.Lv == 1)
            {
                GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(1);
            }
            GameObject.Find("ExplosionLv").GetComponent<Text>().text = "Explosion Lv." + bullet_explosion.Lv;
            if (bullet_explosion.times_lv < 3)
            {
                GameObject.Find("ExplosionLv-timesLv").GetComponent<Text>().text = "-times Lv." + bullet_explosion.times_lv + " :BP" + needBP_explosion[2];
            }
            else {
                GameObject.Find("ExplosionLv-timesLv").GetComponent<Text>().text = "-times Lv.MAX :BP - ";
            }
        }
    }

    public void line_LvUp_power() {
        if (needBP_line[0] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_line[0]);
            bullet_line.power_lv++;
            bullet_line.Lv = bullet_line.power_lv + bullet_line.bullet_lv + bullet_line.lifespan_lv;
            // The first ten purchases add 10, 9, ... 1, for a total of 55, so power reaches 65 at
            // power_lv 10; later purchases add 1 each.
            if (bullet_line.power_lv <= 10)
            {
                bullet_line.power = bullet_line.power + (11 - bullet_line.power_lv) ;
            }
            else {
                 bullet_line.power += 1;
            }
            // Grows by a tenth and rounds up: 30, 33, 37, 41.
            needBP_line[0] *= 1.1f;
            needBP_line[0] = Mathf.Ceil(needBP_line[0]);
            if (bullet_line.Lv == 1)
            {
                GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(2);
            }
            GameObject.Find("LineLv").GetComponent<Text>().text = "Line Lv." + bullet_line.Lv;
            GameObject.Find("LineLv-powerLv").GetComponent<Text>().text = "-power Lv." + bullet_line.power_lv + " :BP" + needBP_line[0];
        }
    }

    public void line_LvUp_bullet() {
        if (needBP_line[1] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_line[1]);
            bullet_line.bullet_lv++;
            bullet_line.Lv = bullet_line.power_lv + bullet_line.bullet_lv + bullet_line.lifespan_lv;
            // Set from the level, so the first purchase jumps from 0 to 2 and later ones go 3, 4
            // and so on.
            bullet_line.bullet = bullet_line.bullet_lv + 1;
            needBP_line[1] *= 1.1f;
            needBP_line[1] = Mathf.Ceil(needBP_line[1]);
            if (bullet_line.Lv == 1)
            {
                GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(2);
            }
            GameObject.Find("LineLv").GetComponent<Text>().text = "Line Lv." + bullet_line.Lv;
            GameObject.Find("LineLv-bulletLv").GetComponent<Text>().text = "-bullet Lv." + bullet_line.bullet_lv + " :BP" + needBP_line[1];
        }
    }

    public void line_LvUp_lifespan() {
        if (needBP_line[2] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_line[2]);
            bullet_line.lifespan_lv++;
            bullet_line.Lv = bullet_line.power_lv + bullet_line.bullet_lv + bullet_line.lifespan_lv;
            // Lifespan becomes lifespan_lv + 10: 11, 12, 13.
            bullet_line.lifespan = bullet_line.lifespan_lv + 10;
            needBP_line[2] *= 1.1f;
            needBP_line[2] = Mathf.Ceil(needBP_line[2]);
            if (bullet_line.Lv == 1)
            {
                GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(2);
            }
            GameObject.Find("LineLv").GetComponent<Text>().text = "Line Lv." + bullet_line.Lv;
            GameObject.Find("LineLv-lifespanLv").GetComponent<Text>().text = "-lifespan Lv." + bullet_line.lifespan_lv + " :BP" + needBP_line[2];
        }
    }

    public void remain_LvUp_power() {
        if (needBP_remain[0] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_remain[0]);
            bullet_remain.power_lv++;
            bullet_remain.Lv = bullet_remain.power_lv + bullet_remain.bullet_lv + bullet_remain.lifespan_lv;
            // Flat gain of 1 per purchase on a base of 10.
            bullet_remain.power += 1;
            needBP_remain[0] *= 1.1f;
            needBP_remain[0] = Mathf.Ceil(needBP_remain[0]);
            if (bullet_remain.Lv == 1)
            {
                GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(3);
            }
            GameObject.Find("RemainLv").GetComponent<Text>().text = "Remain Lv." + bullet_remain.Lv;
            GameObject.Find("RemainLv-powerLv").GetComponent<Text>().text = "-power Lv." + bullet_remain.power_lv + " :BP" + needBP_remain[0];
        }
    }

    public void remain_LvUp_bullet() {
        if (needBP_remain[1] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_remain[1]);
            bullet_remain.bullet_lv++;
            bullet_remain.Lv = bullet_remain.power_lv + bullet_remain.bullet_lv + bullet_remain.lifespan_lv;
            // Flat gain of 1 per purchase, from 0.
            bullet_remain.bullet += 1;
            needBP_remain[1] *= 1.1f;
            needBP_remain[1] = Mathf.Ceil(needBP_remain[1]);
            if (bullet_remain.Lv == 1)
            {
                GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(3);
            }
            GameObject.Find("RemainLv").GetComponent<Text>().text = "Remain Lv." + bullet_remain.Lv;
            GameObject.Find("RemainLv-bulletLv").GetComponent<Text>().text = "-bullet Lv." + bullet_remain.bullet_lv + " :BP" + needBP_remain[1];
        }
    }

    public void remain_LvUp_lifespan() {
        if (needBP_remain[2] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_remain[2]);
            bullet_remain.lifespan_lv++;
            bullet_remain.Lv = bullet_remain.power_lv + bullet_remain.bullet_lv + bullet_remain.lifespan_lv;
            // Same shrinking-gain rule as line power: 10 goes to 20, 29, 37 and reaches 65 at
            // lifespan_lv 10, then gains 1 per purchase.
            if (bullet_remain.lifespan_lv <= 10)
            {
                bullet_remain.lifespan = bullet_remain.lifespan + (11 - bullet_remain.lifespan_lv);
            }
            else {
                 bullet_remain.lifespan += 1;
            }
            needBP_remain[2] *= 1.1f;
            needBP_remain[2] = Mathf.Ceil(needBP_remain[2]);
            if (bullet_remain.Lv == 1)
            {
                GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(3);
            }
            GameObject.Find("RemainLv").GetComponent<Text>().text = "Remain Lv." + bullet_remain.Lv;
            GameObject.Find("RemainLv-lifespanLv").GetComponent<Text>().text = "-lifespan Lv." + bullet_remain.lifespan_lv + " :BP" + needBP_remain[2];
        }
    }

    public void avatar_LvUp_bullet() {
        if (needBP_avatar[0] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_avatar[0]);
            bullet_avatar.bullet_lv++;
            bullet_avatar.Lv = bullet_avatar.bullet_lv + bullet_avatar.lifespan_lv + bullet_avatar.interval_lv;
            // Flat gain of 1 per purchase, from 0.
            bullet_avatar.bullet += 1;
            needBP_avatar[0] *= 1.1f;
            needBP_avatar[0] = Mathf.Ceil(needBP_avatar[0]);
            if (bullet_avatar.Lv == 1)
            {
                GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(4);
            }
            GameObject.Find("AvatarLv").GetComponent<Text>().text = "Avatar Lv." + bullet_avatar.Lv;
            GameObject.Find("AvatarLv-bulletLv").GetComponent<Text>().text = "-bullet Lv." + bullet_avatar.bullet_lv + " :BP" + needBP_avatar[0];
        }
    }

    public void avatar_LvUp_lifespan() {
        if (needBP_avatar[1] <= nowBP) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_avatar[1]);
            bullet_avatar.lifespan_lv++;
            bullet_avatar.Lv = bullet_avatar.bullet_lv + bullet_avatar.lifespan_lv + bullet_avatar.interval_lv;
            // Flat gain of 1 per purchase on a base of 10.
            bullet_avatar.lifespan += 1;
            needBP_avatar[1] *= 1.1f;
            needBP_avatar[1] = Mathf.Ceil(needBP_avatar[1]);
            if (bullet_avatar.Lv == 1)
            {
                GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(4);
            }
            GameObject.Find("AvatarLv").GetComponent<Text>().text = "Avatar Lv." + bullet_avatar.Lv;
            GameObject.Find("AvatarLv-lifespanLv").GetComponent<Text>().text = "-lifespan Lv." + bullet_avatar.lifespan_lv + " :BP" + needBP_avatar[1];
        }
    }

    public void avatar_LvUp_interval() {
        // The cap of 45 keeps interval, which starts at 60 and drops by 1 per purchase, at 15 or
        // above.
        if (needBP_avatar[2] <= nowBP && bullet_avatar.interval_lv < 45) {
            seAudioControl.sePlay(2);
            bp_Manager_getBP.subBP(needBP_avatar[2]);
            bullet_avatar.interval_lv++;
            bullet_avatar.Lv = bullet_avatar.bullet_lv + bullet_avatar.lifespan_lv + bullet_avatar.interval_lv;
            // Lower means more frequent firing for whatever reads set_bullet_avatar_interval.
            bullet_avatar.interval -= 1;
            needBP_avatar[2] *= 1.1f;
            needBP_avatar[2] = Mathf.Ceil(needBP_avatar[2]);
            if (bullet_avatar.Lv == 1)
            {
                GameObject.Find("player").GetComponent<player_control>().canShotFlagChange(4);
            }
            GameObject.Find("AvatarLv").GetComponent<Text>().text = "Avatar Lv." + bullet_avatar.Lv;
            // After the 45th purchase the level equals the cap, so the label switches to MAX in
            // the same call.
            if (bullet_avatar.interval_lv < 45)
            {
                GameObject.Find("AvatarLv-intervalLv").GetComponent<Text>().text = "-interval Lv." + bullet_avatar.interval_lv + " :BP" + needBP_avatar[2];
            }
            else {
                GameObject.Find("AvatarLv-intervalLv").GetComponent<Text>().text = "-interval Lv.MAX :BP - ";
            }
        }
    }

}
