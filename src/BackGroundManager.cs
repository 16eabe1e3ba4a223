/*
 * Cross-fades two stacked background quads, front on child 0 and back on child 1, and darkens a
 * black overlay when the game ends. Fade moves the front quad's alpha fully in or out 0.01 per
 * step. Each step reschedules itself with Invoke. When a fade ends, the quad just hidden gets the
 * next texture in a round-robin over m_textures. GameEndProcess sets IsGameEnd and raises the
 * overlay's alpha to m_blackOpcity in the same step-wise way.
 */
using UnityEngine;

public class BackGroundManager : MonoBehaviour {

    [SerializeField]
    private Texture[] m_textures;
    [SerializeField]
    private float m_blackOpcity = 0.8f;
    [SerializeField]
    private SpriteRenderer m_blackSprite;
    [SerializeField]
    private float m_recursiveTime = 3.0f;

    private MeshRenderer m_frontMeshRenderer;
    private MeshRenderer m_backMeshRenderer;
    private int m_currentIndex = 0;
    private bool isGameEnd_ = false;

    public bool IsGameEnd {
        get { return isGameEnd_; }
    }

    void FrontFadeOut() {

        // 100 steps of 0.01 go from opaque to clear; at 60 fps with m_recursiveTime 3 each step
        // waits 3/60 = 0.05 s, so a fade takes about 5 s.
        m_frontMeshRenderer.material.color = new Color(1, 1, 1, m_frontMeshRenderer.material.color.a - 0.01f);

        if (m_frontMeshRenderer.material.color.a > 0) { 
            Invoke("FrontFadeOut", m_recursiveTime * Time.deltaTime);
        }
        else {
            // The front is now clear, so its texture can change without being seen.
            SpriteChange(m_frontMeshRenderer);
        }

    }

    void FronFadeIn() {
        m_frontMeshRenderer.material.color = new Color(1, 1, 1, m_frontMeshRenderer.material.color.a + 0.01f);

        if (m_frontMeshRenderer.material.color.a < 1.0f) {
            Invoke("FronFadeIn", m_recursiveTime * Time.deltaTime);
        } 
        else {
            // The front now covers the back, so the back gets the next texture out of sight.
            SpriteChange(m_backMeshRenderer);
        }
    }

    public void Fade() {

        // While the alpha is between 0 and 1, a call starts nothing.
        if (m_frontMeshRenderer.material.color.a <= 0) {  
            FronFadeIn();
        }
        else if (m_frontMeshRenderer.material.color.a >=1 ) {
            FrontFadeOut();
        }
    }

    private void SpriteChange(MeshRenderer meshRenderer) {
        meshRenderer.material.mainTexture = m_textures[m_currentIndex];
        // With three textures, the index runs 0, 1, 2, 0.
        m_currentIndex = (m_currentIndex + 1) % m_textures.Length;
    }

    private void RecursiveBlackFadeOut() {
        // The colour is forced to black; with m_blackOpcity 0.8, the rise takes 80 steps.
        m_blackSprite.color = new Color(0, 0, 0, m_blackSprite.color.a + 0.01f);

        if (m_blackSprite.color.a < m_blackOpcity) {
            Invoke("RecursiveBlackFadeOut", m_recursiveTime * Time.deltaTime);
        }
    }

    public void GameEndProcess() {

        isGameEnd_ = true;
        RecursiveBlackFadeOut();
    }

    public void RetryProcess() {
        // Alpha 0 hides the overlay; the next black fade turns its colour black again.
        m_blackSprite.color = new Color(1, 1, 1, 0);
    }

    void Awake() {
        m_frontMeshRenderer = transform.GetChild(0).GetComponent<MeshRenderer>();
        m_backMeshRenderer = transform.GetChild(1).GetComponent<MeshRenderer>();
        m_blackSprite.color = new Color(1, 1, 1, 0);
    }
}
