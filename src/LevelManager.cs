/*
 * Defines the levels and steps through them on a timer. Once GameStart sets isStart_, Update adds
 * frame time until the background reports the game's end. When the time passes the current level's
 * m_changeBorderTime, the level moves to that entry's m_nextLevel, the timer restarts and the
 * background fades. Awake also fills the item pool, and pausing the app freezes time.
 */
using UnityEngine;

public enum LEVEL {
    /// <summary>
    /// A LEVEL cast to int indexes level_data_, so the seven members match the seven entries of
    /// that array.
    /// </summary>
    LEVEL1, LEVEL2, LEVEL3, LEVEL4, LEVEL5, LEVEL6, LEVEL_EX,
}

[System.Serializable]
public class LEVEL_DATA {
    public LEVEL m_nextLevel = LEVEL.LEVEL_EX;
    [Range(0, 5), Tooltip("空チューブの個数")]
    public int      empty_count_;
    [Tooltip("ジェネレータの選択(配置の種類)")]
    public PipeItemGenerator[] itemGenerator_;
    /// <summary>
    /// Seconds of play the level lasts before Update moves on.
    /// </summary>
    public float    m_changeBorderTime;
}

public class LevelManager : MonoBehaviour {
    [SerializeField,Tooltip("Cameraの中にある")]
    private BackGroundManager backGroundManager_;
    [SerializeField]
    private PlayerScript playerScript_;
    [SerializeField]
    private GameObject pause_;    
    [SerializeField]
    private GameObject ally_;
    [SerializeField]
    private GameObject enemy_;
    [SerializeField]
    private GameObject m_ring;
    [SerializeField]
    private PipeItem m_largeItem;
    [SerializeField]
    private int poolCount_ = 100;

    private float time_count_ = 0;
    public bool isStart_ = false;

    public LEVEL current_level_ = LEVEL.LEVEL1;
    public LEVEL_DATA[] level_data_ = new LEVEL_DATA[7];

    public LEVEL CurrentLevel {
        get { return current_level_; }
    }

    private void LevelChanger(LEVEL nextLevel) {        
        current_level_ = nextLevel;
    }

    public void GameStart() {

        isStart_ = true;
        // Raises the limit from 0 to its first step and accelerates to it.
        playerScript_.MoveController.ChageVelocityLimit(true);
        playerScript_.MoveController.AddVeclocityControll(MoveScript.VelocityState.UP);
    }

    void Awake() {
        // The background fades step once every few frames, so a fixed frame rate keeps their
        // length steady.
        Application.targetFrameRate = 60;

        //PipeItemPoolの初期化
        PipeItemPool.Instance.Pool(poolCount_, ally_, enemy_, m_ring, m_largeItem);
    }


    // Update is called once per frame
    void Update() {

        if (isStart_ && !backGroundManager_.IsGameEnd) {
            time_count_ += Time.deltaTime;
        }

        // With a border time of 30, the level changes after 30 s of play, and the timer counts the
        // next level from 0.
        if (level_data_[(int)current_level_].m_changeBorderTime < time_count_) {
            time_count_ = 0;
            LevelChanger(level_data_[(int)current_level_].m_nextLevel);

            backGroundManager_.Fade();
        }
    }

    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus && isStart_) {
            // Leaving the app freezes time; on return the pause UI is shown, and its button sets
            // the time scale back to 1.
            Time.timeScale = 0f;
        }
        else if(isStart_){
            pause_.SetActive(true);
        }
    }
}
