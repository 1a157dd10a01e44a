/*
 * Shows Content through two stacked template parts so that a change of Content is animated. The
 * old and new values go into the bottom and top parts, and each part runs its own clone of a
 * storyboard found in resources. The part holding the outgoing value is emptied when that
 * storyboard completes. AnimateOut decides which part gets the old value. Until the template is
 * applied the parts are null, so a change only updates Content and nothing is animated.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace TeltaLix.Controls
{
    /// <summary>
    /// A template may leave out either part; that part's half of each transition is then skipped.
    /// </summary>
    [TemplatePart(Name = "PART_BottomContent", Type = typeof(ContentControl))]
    [TemplatePart(Name = "PART_TopContent", Type = typeof(ContentControl))]
    public class AnimatedContentControl : ContentControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty AnimateOutProperty =
            DependencyProperty.Register(nameof(AnimateOut), typeof(bool), typeof(AnimatedContentControl),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, AnimateOutChanged));

        #endregion

        private readonly Storyboard _fadeLeftTopInStoryboard;
        private readonly Storyboard _fadeLeftTopOutStoryboard;
        private readonly Storyboard _fadeLeftBottomInStoryboard;
        private readonly Storyboard _fadeLeftBottomOutStoryboard;
        private ContentControl _bottomContentControl;
        private ContentControl _topContentControl;
        /// <summary>
        /// The latest transition's outgoing storyboard; only its Completed clears a part, since
        /// each transition sets both parts anew.
        /// </summary>
        private Storyboard _outgoingStoryboard;

        public AnimatedContentControl()
        {
            DefaultStyleKey = typeof(AnimatedContentControl);

            // FindResource throws when no resource has the key, and the as cast leaves the field
            // null when the resource is not a Storyboard.
            _fadeLeftTopInStoryboard = FindResource("fadeLeftTopInStoryboard") as Storyboard;
            _fadeLeftTopOutStoryboard = FindResource("fadeLeftTopOutStoryboard") as Storyboard;
            _fadeLeftBottomInStoryboard = FindResource("fadeLeftBottomInStoryboard") as Storyboard;
            _fadeLeftBottomOutStoryboard = FindResource("fadeLeftBottomOutStoryboard") as Storyboard;
        }

        #region Properties

        public bool AnimateOut
        {
            get => (bool)GetValue(AnimateOutProperty);
            set => SetValue(AnimateOutProperty, value);
        }

        #endregion

        #region Static Methods

        private static void AnimateOutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        { }

        #endregion

        #region Method Overrides

        public override void OnApplyTemplate()
        {
            _bottomContentControl = (ContentControl)GetTemplateChild("PART_BottomContent");
            _topContentControl = (ContentControl)GetTemplateChild("PART_TopContent");

            if (_bottomContentControl != null)
            {
                // Content set before the template was applied appears in the bottom part at once,
                // with no storyboard, and the top part starts empty.
                _bottomContentControl.Content = Content;
            }

            base.OnApplyTemplate();
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            // With AnimateOut true, the new value goes to the bottom part and the old value to the
            // top part, whose storyboard is the tracked outgoing one. Otherwise the old value goes
            // to the bottom part and the new value to the top.
            if (AnimateOut)
            {
                if (_bottomContentControl != null)
                {
                    _bottomContentControl.Content = newContent;
                    // Each run begins a clone rather than the shared resource, so the Completed
                    // handlers added below belong to that run alone and never build up on the
                    // resource.
                    _fadeLeftBottomOutStoryboard.Clone().Begin(_bottomContentControl);
                }

                if (_topContentControl != null)
                {
                    _topContentControl.Content = oldContent;
                    var storyboard = _fadeLeftTopOutStoryboard.Clone();
                    _outgoingStoryboard = storyboard;
                    storyboard.Completed += (sender, e) =>
                    {
                        // Outgoing content is cleared only after its animation ends, so it stays
                        // visible while it runs, and not once a later change has begun.
                        if (_outgoingStoryboard == storyboard)
                        {
                            _topContentControl.Content = null;
                        }
                    };
                    storyboard.Begin(_topContentControl);
                }
            }
            else
            {
                if (_bottomContentControl != null)
                {
                    // Example: Content A changes to B with AnimateOut false. A goes in the bottom
                    // part and B in the top, and A is cleared when the bottom storyboard
                    // completes. If Content changes to C first, the bottom part now holds B and a
                    // newer storyboard is recorded, so the first storyboard's Completed leaves B
                    // in place.
                    _bottomContentControl.Content = oldContent;
                    var storyboard = _fadeLeftBottomInStoryboard.Clone();
                    _outgoingStoryboard = storyboard;
                    storyboard.Completed += (sender, e) =>
                    {
                        if (_outgoingStoryboard == storyboard)
                        {
                            _bottomContentControl.Content = null;
                        }
                    };
                    storyboard.Begin(_bottomContentControl);
                }

                if (_topContentControl != null)
                {
                    _topContentControl.Content = newContent;
                    _fadeLeftTopInStoryboard.Clone().Begin(_topContentControl);
                }
            }
        }

        #endregion
    }
}
