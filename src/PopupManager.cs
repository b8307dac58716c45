/// <summary>
/// Closes every registered popup page, so none stays open.
/// </summary>
public class PopupManager : SingletonBehaviour<PopupManager>
{
    public UIPage[] m_popups;

    public void ClearPopupStack()
    {
        for (int i = 0; i < m_popups.Length; i++)
        {
            m_popups[i].Close();
        }
    }
}
