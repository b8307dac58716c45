/*
 * Writes a label into the TextMesh on this slot. If the slot has none, it uses the first TextMesh
 * found among its children.
 */
using UnityEngine;

public class SpinnerSlot : MonoBehaviour
{
    TextMesh m_text;

    public void Initialize(string str)
    {
        m_text = GetComponent<TextMesh>();
        if (m_text == null)
        {
            m_text = GetComponentInChildren<TextMesh>();
        }

        m_text.text = str;
    }
}
