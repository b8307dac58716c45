/// <summary>
/// A UI page with no behaviour beyond opening and closing; TutorialViewer holds one per tutorial.
/// </summary>
public class TutorialPage : UIPage
{
}
