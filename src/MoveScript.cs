/*
 * Drives the player's speed, velocity_ plus acceleration_, and turns the avatar around the pipe.
 * Requests queued by AddVeclocityControll run one at a time. VeclocityControll takes the head of
 * the queue only while m_isSpeedChange is clear. Each change is a chain of steps that alter a
 * value by 1, each step scheduling the next through Wait after lateTime_ seconds. The last step
 * clears the flag and pulls the next request. ChageVelocityLimit moves the target
 * currentAccelLimit_ in steps of accelLimit_ divided by accelMaxStep_.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveScript : MonoBehaviour {

    public enum VelocityState {
        UP, DOWN, VELOCITY_ZERO, VELOCITY_OVER,
    }

    [SerializeField, Range(1f, 100f)]
    private float rotationAccelRate_ = 6.0f;
    [SerializeField]
    private float rotationVelocity_ = 0.0f;
    [SerializeField, Range(0.1f, 1.0f)]
    private float lateTime_ = 0.1f;
    [SerializeField, Range(0, 40)]
    private float velocity_ = 5.0f;
    /// <summary>
    /// The inspector range holds it at 0; only the speed-change steps alter it at run time.
    /// </summary>
    [SerializeField, Range(0, 0)]
    private float acceleration_ = 0.0f;
    [SerializeField]
    private int accelMaxStep_ = 3;
    [Range(5f, 100f)]
    public float accelLimit_ = 20;
    /// <summary>
    /// The acceleration that UP, DOWN and VELOCITY_OVER settle on.
    /// </summary>
    public float currentAccelLimit_ = 0f;

    private float avatarRotation_;
    private Transform rotater_;
    private bool isUpLock = false;
    private bool m_isSpeedChange = false;
    private List<VelocityState> m_velocityStates = new List<VelocityState>();

    public float Velocity {
        get { return velocity_ + acceleration_; }
    }

    public bool IsVelocityOver { get; set; }
    
    private void VeclocityControll() {

        // A request that arrives during a change stays queued; the running chain calls back here
        // when it ends.
        if (m_velocityStates.Count == 0 || m_isSpeedChange == true)
            return;

        //先頭を参照
        switch (m_velocityStates[0]) {

            case VelocityState.UP:
                m_isSpeedChange = true;
                m_velocityStates.RemoveAt(0);
                Accelerate();
                break;
            case VelocityState.DOWN:
                m_isSpeedChange = true;
                m_velocityStates.RemoveAt(0);
                Decelerate();
                break;
            case VelocityState.VELOCITY_OVER:
                m_isSpeedChange = true;
                m_velocityStates.RemoveAt(0);
                Accelerate();
                break;
            case VelocityState.VELOCITY_ZERO:
                m_isSpeedChange = true;
                // Zero overrides all queued requests.
                m_velocityStates.Clear();
                SpeedZeroAtSlow();
                break;
        }
    }

    private void VelocitySlow() {
        if(velocity_ > 0) {
            velocity_--;
            // velocity_ falls by 1 per lateTime_, so 5 reaches 0 in five steps, 0.5 s at 0.1.
            StartCoroutine("Wait", "VelocitySlow");
        }
        else {
            m_isSpeedChange = false;
            VeclocityControll();
        }
    }

    private void VelocityOver()  {
        float accelStep = accelLimit_ / accelMaxStep_;

        if (acceleration_ < (currentAccelLimit_ + accelStep) && isUpLock == false) {
            acceleration_++;
            StartCoroutine("Wait", "VelocityOver");
        }
        else if (acceleration_ >= currentAccelLimit_) {
            isUpLock = true;
            acceleration_--;
            StartCoroutine("Wait", "VelocityOver");
        }
        else {
            isUpLock = false;
            m_isSpeedChange = false;
            VeclocityControll();
        }
        Debug.Log("O_END");
    }

    private void Accelerate() {

        int isVelocityOvor = IsVelocityOver ? 1 : 0;

        if (acceleration_ < currentAccelLimit_ + isVelocityOvor * (accelLimit_ / accelMaxStep_)) {
            acceleration_++;
            StartCoroutine("Wait", "Accelerate");
        }
        else {
            acceleration_ = currentAccelLimit_;
            m_isSpeedChange = false;
            // Clears the overshoot so the next Accelerate stops at the plain limit.
            IsVelocityOver = false;
            VeclocityControll();
        }
        Debug.Log("A_END");
    }

    private void Decelerate() {
        // Steps down by 1 until at or below the limit, then lands on the limit exactly.
        if (acceleration_ > currentAccelLimit_) {
            acceleration_--;
            StartCoroutine("Wait", "Decelerate");
        }
        else {
            acceleration_ = currentAccelLimit_;
            m_isSpeedChange = false;
            VeclocityControll();
        }
        Debug.Log("D_END");
    }

    private void SpeedZeroAtSlow() {
        VelocitySlow();

        if (acceleration_ > 0) {
            currentAccelLimit_ = 0;
            // A second chain lowers acceleration to 0 alongside VelocitySlow, starting one delay
            // later.
            StartCoroutine("Wait", "Decelerate");
        }
        Debug.Log("S_END");
    }

    public void ChageVelocityLimit(bool plus) {
        if (plus) {
            // The step uses integer division, so 20/3 gives 6, and the limits run 6, 12, 18, then
            // 24 capped to 20.
            currentAccelLimit_ += (int)accelLimit_ / accelMaxStep_;

            if (currentAccelLimit_ > accelLimit_)
                currentAccelLimit_ = (int)accelLimit_;
        }
        else {
            currentAccelLimit_ -= (int)accelLimit_ / accelMaxStep_;

            // Never below one step: from 6, lowering gives 0, which is under 6.67, so the limit
            // returns to 6.
            if (currentAccelLimit_ < accelLimit_ / accelMaxStep_)
                currentAccelLimit_ = (int)accelLimit_ / accelMaxStep_;
        }
    }

    private IEnumerator Wait(string funcName) {
        yield return new WaitForSeconds(lateTime_);
        // SendMessage calls the named method on this object's components; WaitForSeconds uses
        // scaled time, so a paused game also pauses speed changes.
        SendMessage(funcName);
    }

    //パブリック関数---------------------------------------
    public void AddVeclocityControll(VelocityState state) {
        m_velocityStates.Add(state);
        VeclocityControll();
    }

    public void UpdateAvatarRotation(float dirX) {
        // Turn rate is the base rate plus acceleration times rotationAccelRate_: acceleration 6 at
        // rate 6 with base 0 turns 36 degrees a second at full input.
        avatarRotation_ += (rotationVelocity_ + acceleration_ * rotationAccelRate_) * Time.deltaTime * dirX;

        //avatarRotation_の角度を調整　360度の位置が微収されない対策
        if (avatarRotation_ < 0.0f) {
            // Keeps the angle in [0, 360), for example -5 becomes 355.
            avatarRotation_ += 360.0f;
        }
        else if (avatarRotation_ >= 360.0f) {
            avatarRotation_ -= 360.0f;
        }

        rotater_.localRotation = Quaternion.Euler(avatarRotation_, 0.0f, 0.0f);
    }

    /// <summary>
    /// Resets the angle, acceleration and target, but not velocity_ or the request queue.
    /// </summary>
    public void ParametarClear() {
        avatarRotation_ = 0.0f;
        acceleration_ = 0.0f;
        currentAccelLimit_ = 0.0f;
    }

    void Awake() {
        ParametarClear();

        rotater_ = transform.GetChild(0);
    }
}
