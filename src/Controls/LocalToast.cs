using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace TeltaLix.Controls
{
    /// <summary>
    /// Alert banner to display problems or important information.
    /// </summary>
    public class LocalToast : ContentControl
    {
        /// <summary>
        /// Derived types without their own override inherit this key and use the LocalToast style.
        /// </summary>
        static LocalToast()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LocalToast), new FrameworkPropertyMetadata(typeof(LocalToast)));
        }

        public LocalToast()
        {
            // Observes Visibility changes on every instance.
            var dpd = DependencyPropertyDescriptor.FromProperty(UIElement.VisibilityProperty, typeof(DropDownButton));
            dpd.AddValueChanged(this, OnVisibilityChanged);
            // The shared descriptor holds its handlers strongly, so the handler is released while
            // the toast is unloaded and taken back when it loads (removed first, as the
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
        }
    }
}
