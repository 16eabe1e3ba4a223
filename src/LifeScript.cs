using UnityEngine;

/// <summary>
/// Life is a float; its integer part minus one selects which player particle object is active.
/// </summary>
public class LifeScript : MonoBehaviour {
    [SerializeField]
    private GameObject[] m_stdPlayerParticle;
    [SerializeField]
    protected float deadLimit_ = 3.0f;
    [SerializeField, Range(0.1f, 1.0f),Tooltip("Lifeの増加率")]
    private float increaseRate_ = 0.5f;

    private float m_startDeadLimit;
    private const int PARTICLE_COUNT = 2;
    private ParticleSystem[] m_particles;

    private int m_currentPlayerIndex;
    //パーティクルのチェンジ
    private void PlayerChange() {
        // For example, 2.5 life gives index 1; m_stdPlayerParticle needs one entry for each whole
        // life point.
        int changeIndex = (int)deadLimit_ - 1;

        if(changeIndex != m_currentPlayerIndex) {            
            m_stdPlayerParticle[m_currentPlayerIndex].gameObject.SetActive(false);
            m_stdPlayerParticle[changeIndex].gameObject.SetActive(true);
            m_currentPlayerIndex = changeIndex;
        }
    }

    protected void DecreaseLife() {
        deadLimit_--;
        // Any life under one whole point, or at or below increaseRate_, counts as dead and becomes
        // 0, so that PlayerChange never receives index -1.
        if (deadLimit_ < 1 || deadLimit_ <= increaseRate_) {
            deadLimit_ = 0;
            return;
        }

        PlayerChange();     
    }

    protected void IncreaseLife() {
        deadLimit_ += increaseRate_;

        // Life is capped at its starting value; the particle follows the capped value.
        if(m_startDeadLimit < deadLimit_) {
            deadLimit_ = m_startDeadLimit;
        }

        PlayerChange();
    }

    // Start is called before the first frame update
    void Start() {
        // The starting life is read in Start, so any Inspector change before Start becomes the
        // maximum.
        m_startDeadLimit = deadLimit_;
        m_currentPlayerIndex = (int)m_startDeadLimit - 1;          
    }  
}
