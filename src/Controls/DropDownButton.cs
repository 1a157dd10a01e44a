/*
 * Makes a toggle button that opens the Popup named PART_popup in its template when the button
 * becomes checked, and unchecks itself when that popup closes. A right mouse release flips
 * IsChecked, which can open the popup through the same Checked path. The button also unchecks
 * itself when its Visibility stops being Visible. It watches Visibility through a property
 * descriptor whose handler is detached while the button is unloaded.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace TeltaLix.Controls
{
    public class DropDownButton : ToggleButton
    {
        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register(nameof(PopupContent), typeof(FrameworkElement), typeof(DropDownButton),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, PopupContentChanged));

        private bool _ignoreToggleCheckedEvent;
        private Popup _popupControl;

        static DropDownButton()
        {
            // Lets a theme style keyed by this type supply the template that holds PART_popup.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DropDownButton), new FrameworkPropertyMetadata(typeof(DropDownButton)));
        }

        public DropDownButton()
        {
            Checked += ToggleButton_Checked;
            MouseRightButtonUp += ToggleButton_MouseRightButtonUp;
            var dpd = DependencyPropertyDescriptor.FromProperty(UIElement.VisibilityProperty, typeof(DropDownButton));
            dpd.AddValueChanged(this, OnVisibilityChanged);
            // The shared descriptor holds its handlers strongly, so the handler is released while
            // the button is unloaded and taken back when it loads (removed first, as the
            // constructor already took it).
            Unloaded += (sender, e) => dpd.RemoveValueChanged(this, OnVisibilityChanged);
            Loaded += (sender, e) =>
            {
                dpd.RemoveValueChanged(this, OnVisibilityChanged);
                dpd.AddValueChanged(this, OnVisibilityChanged);
            };
        }

        private void OnVisibilityChanged(object sender, EventArgs e)
        {
            if (Visibility != Visibility.Visible)
            {
                // Hidden and Collapsed both count, so a button hidden while checked ends up
                // unchecked.
                IsChecked = false;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _popupControl = (Popup)GetTemplateChild("PART_popup");
            if (_popupControl != null)
            {
                // Whatever closes the popup, such as a click outside it, the button returns to
                // unchecked through Popup_Closed.
                _popupControl.Closed += Popup_Closed;
            }
        }

        #region Properties

        public FrameworkElement PopupContent
        {
            get => (FrameworkElement)GetValue(PopupContentProperty);
            set => SetValue(PopupContentProperty, value);
        }

        #endregion

        private static void PopupContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        { }

        #region Event Handlers

        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            if (!_ignoreToggleCheckedEvent)
            {
                // Checked is raised only on a change to true, so the popup opens only on that
                // change.
                _popupControl.IsOpen = true;
            }
        }

        private void Popup_Closed(object sender, EventArgs e)
        {
            _ignoreToggleCheckedEvent = true;
            IsChecked = false;
            _ignoreToggleCheckedEvent = false;
        }

        private void ToggleButton_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var toggleButton = (ToggleButton)sender;
            // Flipping null gives null and flipping false gives true, which raises Checked and
            // opens the popup.
            toggleButton.IsChecked = !toggleButton.IsChecked;
        }

        #endregion
    }
}
