using System.Windows;
using System.Windows.Threading;

namespace XMLBHYT.Misc
{
    /// <summary>
    /// Interaction logic for LoadingAnimation.xaml
    /// </summary>
    public partial class LoadingAnimation
    {
        /// <summary>
        /// The spinner starts rotating from its own Loaded trigger; no code is needed here.
        /// </summary>
        public LoadingAnimation()
        {
            InitializeComponent();
        }
    }
}
