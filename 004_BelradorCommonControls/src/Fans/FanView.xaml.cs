/*
 * Runs a fan animation while IsOn is true and freezes it otherwise. The constructor looks up the
 * FanAnimation storyboard, starts it on the grid and pauses it at once; each later change of IsOn
 * resumes or pauses that same storyboard.
 */
namespace Belrador.Common.Controls.Fans
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for FanView.xaml
    /// </summary>
    public partial class FanView : UserControl
    {
        /// <summary>
        /// The default of false matches the paused state the constructor leaves the animation in.
        /// </summary>
        public static readonly DependencyProperty IsOnProperty =
            DependencyProperty.Register(nameof(IsOn), typeof(bool), typeof(FanView), new PropertyMetadata(false, new PropertyChangedCallback(OnIsOnPropertyChanged)));

        public FanView()
        {
            this.InitializeComponent();
            this.FanAnimationStoryBoard = this.TryFindResource("FanAnimation") as Storyboard;
            // Beginning as controllable lets the later Pause and Resume calls on the grid act on
            // this running storyboard.
            this.FanAnimationStoryBoard.Begin(this.grid, true);
            this.FanAnimationStoryBoard.Pause(this.grid);
        }

        public bool IsOn
        {
            get { return (bool)GetValue(IsOnProperty); }
            set { SetValue(IsOnProperty, value); }
        }

        internal Storyboard FanAnimationStoryBoard { get; private set; }

        private static void OnIsOnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is bool isOn && d is FanView fanView)
            {
                if (isOn)
                {
                    fanView.FanAnimationStoryBoard.Resume(fanView.grid);
                }
                else
                {
                    fanView.FanAnimationStoryBoard.Pause(fanView.grid);
                }
            }
        }
    }
}
