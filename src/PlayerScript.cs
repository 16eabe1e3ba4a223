using UnityEngine;

/// <summary>
/// On the player's root beside MoveScript and InputScript: steers the avatar and counts the
/// distance travelled until Die.
/// </summary>
public class PlayerScript : MonoBehaviour {
    private MoveScript moveController_;
    private InputScript input_;
    private float distanceTraveled_ = 0.0f;
    private bool isDead_ = false;

    public MoveScript MoveController {
        get { return moveController_; }
    }

    public float DitanceTraveled {
        get { return distanceTraveled_; }
    }

    public void Die() {
        isDead_ = true;
    }

    void Awake() {
        moveController_ = GetComponent<MoveScript>();
        input_ = GetComponent<InputScript>();
    }

    void Update() {
        if (isDead_) return;

        input_.DividePerPlatform();
        moveController_.UpdateAvatarRotation(input_.inputDirX_);
        distanceTraveled_ += moveController_.Velocity * Time.deltaTime;
    }
}
