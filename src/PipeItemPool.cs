/*
 * Builds every item once and hands out an inactive copy by activating it. Deactivating an item
 * returns it to the pool. In particles_, the first half holds ally copies and the second half
 * enemy copies. Rings and large items each get half the count, so 100 gives 50 of each of the four
 * kinds. All copies are children of the pool object.
 */
using UnityEngine;

public class PipeItemPool : Singleton<PipeItemPool> {

    public enum ITEMTYPE { ALLY, ENEMY, LARGE_ITEM, RING }

    GameObject[] particles_;
    PipeItem[] m_largeItems;
    GameObject[] m_rings;

    public void Pool(int itemCount, GameObject ally, GameObject enemy, GameObject ring,PipeItem largeItem) {
        particles_ = new GameObject[itemCount];
        m_largeItems = new PipeItem[itemCount / 2];
        m_rings = new GameObject[itemCount / 2];

        for (int i = 0; i < itemCount; i++) {
            // The first half of the loop also builds the rings and large items; with an odd count
            // such as 101, there are 50 allies and 51 enemies.
            if(i < itemCount/ 2) {
                particles_[i] = Instantiate(ally, transform);
                m_largeItems[i] = Instantiate(largeItem, transform);
                m_rings[i] = Instantiate(ring, transform);
                m_rings[i].SetActive(false);

                m_largeItems[i].gameObject.SetActive(false);
            }
            else {
                particles_[i] = Instantiate(enemy, transform);
            }
            
            // Every copy starts inactive, so all are free.
            particles_[i].gameObject.SetActive(false);

        }
    }

    public GameObject InstantiateGameObject(ITEMTYPE type) {

        int offSet = 0;
        int offSetMax = 0;
        // Only ALLY and ENEMY set a range; other types keep 0 to 0 and get null.
        switch (type) {

            case ITEMTYPE.ALLY:
                offSet = 0;
                offSetMax = particles_.Length / 2;
                break;

            case ITEMTYPE.ENEMY:
                offSet = particles_.Length / 2;
                offSetMax = particles_.Length;
                break;
        }

        for (int i = offSet; i < offSetMax; i++) {
            // Takes the first inactive copy in the type's range.
            if (particles_[i].gameObject.activeSelf == false) {
                particles_[i].gameObject.SetActive(true);
                return particles_[i];
            }
        }

        print("オブジェクト足りません");
        // When the range is used up, a message is logged and callers get null.
        return null;
    }

    public GameObject InstantiateRing() {

        for (int i = 0; i < m_rings.Length; i++) {
            // Same first-free scan over the rings.
            if (m_rings[i].activeSelf == false) {
                m_rings[i].gameObject.SetActive(true);
                return m_rings[i];
            }
        }

        print("オブジェクト足りません");
        return null;
    }

    public PipeItem InstatiatePipeItem() {

        for (int i = 0; i < m_largeItems.Length; i++) {
            // Same first-free scan over the large items.
            if (m_largeItems[i].gameObject.activeSelf == false) {
                m_largeItems[i].gameObject.SetActive(true);
                return m_largeItems[i];
            }
        }

        print("オブジェクト足りません");
        return null;
    }
}
