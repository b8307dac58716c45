/*
 * Scrolls this object left at a constant speed and moves it back one loop width after it has
 * travelled that far.
 */
using UnityEngine;

public class ScrollingLoopingText : MonoBehaviour
{
    public float m_speed;
    public float m_loopWidth;

    Vector3 m_start;

    void Awake()
    {
        m_start = transform.localPosition;
    }

    public void Initialize()
    {
        transform.localPosition = m_start;
    }

    void Update()
    {
        Vector3 pos = transform.localPosition;
        pos.x -= m_speed * Time.deltaTime;
        if (pos.x <= m_start.x - m_loopWidth)
        {
            // Adding keeps the overshoot: with start 0 and width 50, x = -51 becomes -1.
            pos.x += m_loopWidth;
        }
        transform.localPosition = pos;
    }
}
