// Stand-in for Microsoft.Windows.Shell's SystemParameters2 (a plain class, not a WPF object): the desktop theme
// settings. There is no Windows visual-styles (UxTheme) engine here, so the theme is the classic one.
namespace Microsoft.Windows.Shell
{
    public class SystemParameters2
    {
        private static readonly SystemParameters2 current = new SystemParameters2();

        private SystemParameters2()
        {
        }

        public static SystemParameters2 Current
        {
            get { return current; }
        }

        /// <summary>The name of the visual style in use ("Classic" when none).</summary>
        public string UxThemeName
        {
            get { return "Classic"; }
        }
    }
}
