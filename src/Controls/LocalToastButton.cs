/*
 * A toast whose template button, PART_button, runs the toast's Command with its CommandParameter.
 * Clicking that button also collapses the toast. Both values are copied to the button when the
 * template is applied and again by the change callbacks later on, so they can be set before or
 * after the template exists.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TeltaLix.Controls
{
    public partial class LocalToastButton : LocalToast
    {
        /// <summary>
        /// Forwarded to PART_button when the template is applied and whenever it changes while the
        /// button exists.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(LocalToastButton),
                                    new PropertyMetadata(OnCommandChanged));

        /// <summary>
        /// The metadata supplies only a callback, so the default value is null.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(LocalToastButton),
                                            new PropertyMetadata(OnCommandParameterChanged));

        private Button _button;

        static LocalToastButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LocalToastButton), new FrameworkPropertyMetadata(typeof(LocalToastButton)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A template without PART_button leaves _button null; the callbacks then only store
            // the values in the properties until a later template supplies a button.
            _button = (Button)GetTemplateChild("PART_button");
            if (_button != null)
            {
                _button.Click += Button_Click;
                // Command and its parameter may be set before the template exists.
                _button.Command = Command;
                _button.CommandParameter = CommandParameter;
            }
        }

        #region Properties

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        #endregion

        #region Methods

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and registered for this type, so d is a LocalToastButton or a
            // subclass of it.
            var This = (LocalToastButton)d;

            if (This._button != null)
            {
                This._button.Command = This.Command;
            }
        }

        /// <summary>
        /// PART_button runs Command itself; the click also dismisses the toast.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Collapsed takes the toast out of layout as well as out of view.
            Visibility = Visibility.Collapsed;
        }

        #endregion

        #region Properties

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        #endregion

        #region Static Methods

        private static void OnCommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var This = (LocalToastButton)d;
            if (This._button != null)
            {
                This._button.CommandParameter = This.CommandParameter;
            }
        }

        #endregion
    }
}
