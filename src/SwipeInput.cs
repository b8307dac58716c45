/*
 * Turns a press and release of the first mouse button into a left or right swipe when the
 * horizontal travel exceeds 100 pixels, and reports the swipe to the in-game UI.
 */
using UnityEngine;

public class SwipeInput : MonoBehaviour
{
    public enum Direction { Left, Right }

    Vector3 m_pressPosition;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_pressPosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            float delta = Input.mousePosition.x - m_pressPosition.x;
            if (Mathf.Abs(delta) > 100f)
            {
                IngameUIManager.Instance.OnSwipe(delta > 0f ? Direction.Right : Direction.Left);
            }
        }
    }
}
