namespace ZenbeNia.Ord.Control.SmoothListBox
{
    /// <summary>
    /// The list that ListItemClickedHandler reports on.
    /// </summary>
    public class SmoothListbox : System.Windows.Forms.UserControl
    {
    }
}
