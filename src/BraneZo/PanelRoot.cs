using BraneZo.UI;

namespace BraneZo
{
    public class PanelRoot
    {
        /// <summary>
        /// The root panel that every screen is opened under.
        /// </summary>
        public static UiPanel WinPanel;
    }
}
