/*
 * Reusable WPF user control that takes a tower's diagnostic commands, type flags and display
 * strings as dependency properties, so a parent view can bind them in. Each property pairs a
 * public static DependencyProperty field registered against this control type with a CLR wrapper
 * that only forwards to GetValue and SetValue. The code-behind keeps no state beyond these values
 * and invokes none of the commands itself.
 */
using Belrador.MVVM.Commands;
using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for TowerDiagnosticControl.xaml
    /// </summary>
    public partial class TowerDiagnosticControl : UserControl
    {
        public TowerDiagnosticControl()
        {
            InitializeComponent();
        }

        #region Dependency Properties
        /// <summary>
        /// The wrapper only forwards to the property store because WPF bindings and XAML setters
        /// call SetValue directly and bypass the wrapper, so logic added here would not run for
        /// bound values.
        /// </summary>
        public BelradorCommand GoToPositionCommand
        {
            get { return (BelradorCommand)GetValue(GoToPositionCommandProperty); }
            set { SetValue(GoToPositionCommandProperty, value); }
        }
        /// <summary>
        /// The registered name must match the wrapper name exactly, since XAML resolves the
        /// property by that string; the null default leaves the command empty until something is
        /// bound.
        /// </summary>
        public static readonly DependencyProperty GoToPositionCommandProperty =
           DependencyProperty.Register("GoToPositionCommand",
           typeof(BelradorCommand),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(null)); // Default Value

        /// <summary>
        /// Typed as BelradorCommand, so the property system rejects a value of any other command
        /// type.
        /// </summary>
        public BelradorCommand Toggle7032LValveCommand
        {
            get { return (BelradorCommand)GetValue(Toggle7032LValveCommandProperty); }
            set { SetValue(Toggle7032LValveCommandProperty, value); }
        }
        public static readonly DependencyProperty Toggle7032LValveCommandProperty =
           DependencyProperty.Register("Toggle7032LValveCommand",
           typeof(BelradorCommand),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(null));

        /// <summary>
        /// The tower-type flags are independent booleans, each defaulting to false; nothing in this
        /// class keeps them mutually exclusive, so more than one can be true at once.
        /// </summary>
        public bool IsTower7016D
        {
            get { return (bool)GetValue(IsTower7016DProperty); }
            set { SetValue(IsTower7016DProperty, value); }
        }
        public static readonly DependencyProperty IsTower7016DProperty =
           DependencyProperty.Register("IsTower7016D",
           typeof(bool),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(false));

        public bool IsTower7032
        {
            get { return (bool)GetValue(IsTower7032Property); }
            set { SetValue(IsTower7032Property, value); }
        }
        public static readonly DependencyProperty IsTower7032Property =
           DependencyProperty.Register("IsTower7032",
           typeof(bool),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(false));

        public bool IsTower7032L
        {
            get { return (bool)GetValue(IsTower7032LProperty); }
            set { SetValue(IsTower7032LProperty, value); }
        }
        public static readonly DependencyProperty IsTower7032LProperty =
           DependencyProperty.Register("IsTower7032L",
           typeof(bool),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(false));

        /// <summary>
        /// False by default, so a control placed without a binding starts with this flag off.
        /// </summary>
        public bool IsTowerVisible
        {
            get { return (bool)GetValue(IsTowerVisibleProperty); }
            set { SetValue(IsTowerVisibleProperty, value); }
        }
        public static readonly DependencyProperty IsTowerVisibleProperty =
           DependencyProperty.Register("IsTowerVisible",
           typeof(bool),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(false));

        /// <summary>
        /// Negative and positive manual-control commands are registered separately and each
        /// defaults to null independently; binding one does not supply the other.
        /// </summary>
        public BelradorCommand ManualTowerControlNegativeCommand
        {
            get { return (BelradorCommand)GetValue(ManualTowerControlNegativeCommandProperty); }
            set { SetValue(ManualTowerControlNegativeCommandProperty, value); }
        }
        public static readonly DependencyProperty ManualTowerControlNegativeCommandProperty =
           DependencyProperty.Register("ManualTowerControlNegativeCommand",
           typeof(BelradorCommand),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(null));

        public BelradorCommand Set7032TwoPositionValveCommand
        {
            get { return (BelradorCommand)GetValue(Set7032TwoPositionValveCommandProperty); }
            set { SetValue(Set7032TwoPositionValveCommandProperty, value); }
        }
        public static readonly DependencyProperty Set7032TwoPositionValveCommandProperty =
           DependencyProperty.Register("Set7032TwoPositionValveCommand",
           typeof(BelradorCommand),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(null));

        public BelradorCommand ManualTowerControlPositiveCommand
        {
            get { return (BelradorCommand)GetValue(ManualTowerControlPositiveCommandProperty); }
            set { SetValue(ManualTowerControlPositiveCommandProperty, value); }
        }
        public static readonly DependencyProperty ManualTowerControlPositiveCommandProperty =
           DependencyProperty.Register("ManualTowerControlPositiveCommand",
           typeof(BelradorCommand),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(null));

        /// <summary>
        /// Position is carried as display text, not a number; the control does no parsing or
        /// formatting, so the bound source decides units and precision.
        /// </summary>
        public string Position
        {
            get { return (string)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }
        /// <summary>
        /// Text "0" is used when Position has neither a binding nor a local value.
        /// </summary>
        private const string DEFAULT_POSITION = "0";
        public static readonly DependencyProperty PositionProperty =
           DependencyProperty.Register("Position",
           typeof(string),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(DEFAULT_POSITION));

        /// <summary>
        /// TC1 through TC4 test commands follow one pattern: four separate properties rather than
        /// one indexed command, each null until bound.
        /// </summary>
        public BelradorCommand TC1TestCommand
        {
            get { return (BelradorCommand)GetValue(TC1TestCommandProperty); }
            set { SetValue(TC1TestCommandProperty, value); }
        }
        public static readonly DependencyProperty TC1TestCommandProperty =
           DependencyProperty.Register("TC1TestCommand", 
           typeof(BelradorCommand),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(null));

        public BelradorCommand TC2TestCommand
        {
            get { return (BelradorCommand)GetValue(TC2TestCommandProperty); }
            set { SetValue(TC2TestCommandProperty, value); }
        }
        public static readonly DependencyProperty TC2TestCommandProperty =
           DependencyProperty.Register("TC2TestCommand",
           typeof(BelradorCommand),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(null));

        public BelradorCommand TC3TestCommand
        {
            get { return (BelradorCommand)GetValue(TC3TestCommandProperty); }
            set { SetValue(TC3TestCommandProperty, value); }
        }
        public static readonly DependencyProperty TC3TestCommandProperty =
           DependencyProperty.Register("TC3TestCommand",
           typeof(BelradorCommand),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(null));

        public BelradorCommand TC4TestCommand
        {
            get { return (BelradorCommand)GetValue(TC4TestCommandProperty); }
            set { SetValue(TC4TestCommandProperty, value); }
        }
        public static readonly DependencyProperty TC4TestCommandProperty =
           DependencyProperty.Register("TC4TestCommand",
           typeof(BelradorCommand),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(null));

        /// <summary>
        /// Null by default; the code-behind never reads it, so it matters only to markup bindings
        /// that consume it.
        /// </summary>
        public string TowerCommandParameter
        {
            get { return (string)GetValue(TowerCommandParameterProperty); }
            set { SetValue(TowerCommandParameterProperty, value); }
        }
        public static readonly DependencyProperty TowerCommandParameterProperty =
           DependencyProperty.Register("TowerCommandParameter",
           typeof(string),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(null));

        private const BelradorCommand DEFAULT_COMMAND = null;

        /// <summary>
        /// Default voltage text "0.0", distinct from the position default "0", so an unbound
        /// control shows a decimal reading for voltage.
        /// </summary>
        private const string DEFAULT_VOLTAGE = "0.0";
        public string Voltage
        {
            get { return (string)GetValue(VoltageProperty); }
            set { SetValue(VoltageProperty, value); }
        }
        public static readonly DependencyProperty VoltageProperty =
           DependencyProperty.Register("Voltage",
           typeof(string),
           typeof(TowerDiagnosticControl),
           new UIPropertyMetadata(DEFAULT_VOLTAGE)); // Default Value


        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        /// <summary>
        /// The cast selects the UIPropertyMetadata overload taking a change callback; an uncast
        /// null would match both that and the default-value overload and fail to compile. The
        /// result is no callback and a null default.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = 
            DependencyProperty.Register("Description", typeof(string),
            typeof(TowerDiagnosticControl), new UIPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Uses the same null-default, no-callback metadata as Description and holds preformatted
        /// text.
        /// </summary>
        public string RotaryTemp
        {
            get { return (string)GetValue(RotaryTempProperty); }
            set { SetValue(RotaryTempProperty, value); }
        }
        public static readonly DependencyProperty RotaryTempProperty = 
            DependencyProperty.Register("RotaryTemp", typeof(string),
            typeof(TowerDiagnosticControl), new UIPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Like RotaryTemp, it is plain text with a null default and no change callback.
        /// </summary>
        public string TransferLineTemp
        {
            get { return (string)GetValue(TransferLineTempProperty); }
            set { SetValue(TransferLineTempProperty, value); }
        }
        public static readonly DependencyProperty TransferLineTempProperty = 
            DependencyProperty.Register("TransferLineTemp", typeof(string), 
            typeof(TowerDiagnosticControl), new UIPropertyMetadata((PropertyChangedCallback)null));
        #endregion
    }
}
