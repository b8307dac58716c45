/*
 * Base page that opens and closes by activating or deactivating its content object.
 */
using UnityEngine;

public class UIPage : MonoBehaviour
{
    public GameObject m_content;

    public virtual void Open()
    {
        m_content.SetActive(true);
    }

    public virtual void Close()
    {
        m_content.SetActive(false);
    }
}
