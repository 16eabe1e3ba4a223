/*
 * Handles the avatar's trigger contacts and its death. A contact tagged "Enemy" costs life through
 * the LifeScript base and lowers the speed limit one step. Any other contact restores life and
 * either raises the limit or, at the top limit, makes the speed overshoot. When life reaches zero,
 * BurstStart swaps the avatar for a particle burst, orders the speed to zero and starts the
 * background's end fade. Update then counts down the burst's lifetime before calling player_.Die,
 * saving the distance as the score and clearing the play flag.
 */
using UnityEngine;

public class Avater : LifeScript {
    /// <summary>
    /// A negative value means no countdown is running; Update ticks it only while it is zero or
    /// more.
    /// </summary>
    float death_count_down_ = -1.0f;
    bool playGameFlg = true;

    //インスペクタ--------------------------------------------------------------
    [SerializeField]
    private ParticleSystem burst_;
    [SerializeField]
    private ScoreScript score_;
    [SerializeField]
    private GameObject m_allyCollisionEffect;
    [SerializeField]
    private GameObject m_enemyCollisionEffect;
    [SerializeField]
    private SoundScript sound_;

    /// <summary>
    /// Seconds gathered by FixedUpdate while the cooldown is on; set back to 0 when the cooldown
    /// ends.
    /// </summary>
    private float coolTimeCount_ = 0;
    //----------------------------------------------------------------------------
    private bool is_burst_ = false;
    /// <summary>
    /// Set after each handled contact; while it is true, OnTriggerEnter ignores new triggers.
    /// </summary>
    private bool isCool_;
    private PlayerScript player_;
    //backGroundManager---------------------------------------------
    private BackGroundManager backGroundManager_;

    public bool PlayGameFlag {
        get; set;
    }

    //----------------------------------------------------------------------------
    public VibrationScript vib;

    void Awake() { 
        // The BackGroundManager has to sit on the first child of the camera tagged MainCamera.
        backGroundManager_ = Camera.main.transform.GetChild(0).GetComponent<BackGroundManager>();
        // The PlayerScript is looked up on the hierarchy's root object, not on this object.
        player_ = transform.root.GetComponent<PlayerScript>();
    }

    void FixedUpdate() {
        if (isCool_ == true) {
            CoolCountClock();
        }
    }

    public bool IsBurst {
        get { return is_burst_; }
    }

    public BackGroundManager BackGroundManager {
        get { return backGroundManager_; }
    }

    // Update is called once per frame
    void Update() {
        // Runs only after BurstStart has set the countdown.
        if(death_count_down_ >= 0) {
            death_count_down_ -= Time.deltaTime;
            if(death_count_down_ <= 0) {
                player_.Die();
                // Setting it back to -1 makes the death, score write and flag change happen once.
                death_count_down_ = -1.0f;

                // The distance is truncated to an int, so 123.9 is saved as 123.
                score_.WriteScore((int)player_.DitanceTraveled);
                SetPlayGameFlg(false);
            }
        }
    }

    private void BurstStart() {
        is_burst_ = true;
        // Hides the first three children, leaving the burst as the only visible avatar.
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);
        burst_.gameObject.SetActive(true);
        var force = burst_.forceOverLifetime;
        // Particle drift along x is the negative of half the current speed, so a speed of 20 gives
        // a force of -10.
        force.x = -player_.MoveController.Velocity / 2;
        burst_.Emit(burst_.main.maxParticles);
        // Death waits exactly one particle lifetime, so Die runs when the emitted burst has played
        // out.
        death_count_down_ = burst_.main.startLifetime.constant;

        // VELOCITY_ZERO drops any queued speed changes and slows both speed parts to zero.
        player_.MoveController.AddVeclocityControll(MoveScript.VelocityState.VELOCITY_ZERO);
        // Also sets IsGameEnd, which stops LevelManager's level timer.
        backGroundManager_.GameEndProcess();
    }

    /// <summary>
    /// Returns true only for the "Enemy" tag, so untagged colliders count as life gains just as
    /// "Ally" ones do.
    /// </summary>
    private bool ItemJudge(Collider other) {

        //コリジョン判定がtrueだと終了
        if(other.tag == "Enemy") {
            return true;   
        }

        if(other.tag == "Ally") {
            return false;
        }
        return false;
    }

    private void CoolCountClock() {
        coolTimeCount_ += Time.deltaTime;
        // In FixedUpdate, deltaTime is the fixed step, so with a step of 0.02 the first call gives
        // 0.02 (not greater) and the second 0.04: the cooldown lasts two physics steps.
        if (coolTimeCount_ > Time.deltaTime) {
            isCool_ = false;
            coolTimeCount_ = 0;
        }
    }


    /// <summary>
    /// Enemy contacts play sound 2 and ally contacts play sound 1. The sound plays even after the
    /// burst, but the visual effect does not.
    /// </summary>
    private void ExplosionEffect(bool deadJudge) {

        if (deadJudge) {
            if (!IsBurst) {
                // The effect is parented to the avatar itself, after the three parts that the burst
                // hides, so it keeps showing when they are hidden.
                Instantiate(m_enemyCollisionEffect, transform.GetChild(0).position, transform.GetChild(0).rotation, transform.GetChild(0).parent);
            }
            sound_.SoundPlay(2);
        }
        else {
            if (!IsBurst) {
                Instantiate(m_allyCollisionEffect, transform.GetChild(0).position, transform.GetChild(0).rotation, transform.GetChild(0).parent);
            }
            sound_.SoundPlay(1);
        }

    }



    //アバターのオブジェクト生成の扱い
    private void OnTriggerEnter(Collider other) {
        // Ignores contacts after the burst and during the cooldown.
        if (IsBurst || isCool_ == true) return;

        bool deadJudge = ItemJudge(other);
        if (deadJudge)  {
            DecreaseLife();
            vib.SwitchingConfig();

            // Lowers the target limit one step, and DOWN then eases acceleration toward it.
            player_.MoveController.ChageVelocityLimit(false);
            player_.MoveController.AddVeclocityControll(MoveScript.VelocityState.DOWN);

            // Checking that no countdown is running keeps a second fatal contact from restarting
            // the burst.
            if (death_count_down_ < 0 && deadLimit_ <= 0) {
                BurstStart();
            }
        }
        else  {
            IncreaseLife();

            // At the top limit, VELOCITY_OVER pushes acceleration one step past the limit, and the
            // queued DOWN runs after it.
            if (player_.MoveController.accelLimit_ == player_.MoveController.currentAccelLimit_) {
                player_.MoveController.IsVelocityOver = true;
                player_.MoveController.AddVeclocityControll(MoveScript.VelocityState.VELOCITY_OVER);
                player_.MoveController.AddVeclocityControll(MoveScript.VelocityState.DOWN);
            }
            else if (player_.MoveController.accelLimit_ > player_.MoveController.currentAccelLimit_) {
                // Below the top, the limit rises one step and UP accelerates to it.
                player_.MoveController.ChageVelocityLimit(true);
                player_.MoveController.AddVeclocityControll(MoveScript.VelocityState.UP);
            }
        }
        // Runs after the burst check, so a contact that starts the burst shows no hit effect.
        ExplosionEffect(deadJudge);
        // The cooldown starts after every handled contact, the fatal one included.
        isCool_ = true;
    }

    public void SetPlayGameFlg(bool flg) {
        this.playGameFlg = flg;
    }
    public bool GetPlayGameFlg() {
        return this.playGameFlg;
    }
}
