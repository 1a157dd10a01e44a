using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using System.Xml;
using System.Xml.Linq;

namespace TeltaLix.Controls
{
    /// <summary>Mini HTML like TextBlock.</summary>
    public class HyperTextBlock : TextBlock
    {
        #region Member Variables

        /// <summary>
        /// Stops this handler from re-entering while it rewrites Inlines.
        /// </summary>
        private bool _isInOnTextChanged;

        #endregion

        public HyperTextBlock()
        {
            var dpd = DependencyPropertyDescriptor.FromProperty(TextProperty, typeof(HyperTextBlock));
            dpd.AddValueChanged(this, OnTextChanged);
            // The shared descriptor holds its handlers strongly, so the handler is released while
            // the block is unloaded. Loading takes it back (removed first, as the constructor
            // already took it) and parses Text that changed meanwhile.
            Unloaded += (sender, e) => dpd.RemoveValueChanged(this, OnTextChanged);
            Loaded += (sender, e) =>
            {
                dpd.RemoveValueChanged(this, OnTextChanged);
                dpd.AddValueChanged(this, OnTextChanged);
                OnTextChanged(this, e);
            };
        }

        #region Event Handlers

        private void OnTextChanged(object sender, EventArgs e)
        {
            if (_isInOnTextChanged) { return; }

            try
            {
                _isInOnTextChanged = true;
                // ToList runs the whole lazy parse before Clear, so malformed text throws first
                // and the previous inlines are kept.
                IEnumerable<Inline> inlines = Parse(Text).ToList();
                Inlines.Clear();
                Inlines.AddRange(inlines);
            }
            catch
            { // eat it to avoid crash if editing text is malformed
            }
            finally
            {
                _isInOnTextChanged = false;
            }
        }

        private static IEnumerable<Inline> Parse(string hypertext)
        {
            // A single root lets mixed text and tags parse as one XML element; "a <b>b</b>" yields
            // two inlines. The text must be well-formed XML, so a bare "&" throws. Whitespace is
            // kept, so the space in "<b>a</b> <i>b</i>" stays a run of its own.
            hypertext = "<hypertext>" + hypertext + "</hypertext>";
            var e = XElement.Parse(hypertext, LoadOptions.PreserveWhitespace);
            foreach (XNode node in e.Nodes())
            {
                if (node.NodeType == XmlNodeType.Text)
                {
                    yield return new Run(((XText)node).Value);
                }
                else if (node.NodeType == XmlNodeType.Element)
                {
                    var n = (XElement)node;
                    if (n.Name == "b" || n.Name == "strong")
                    {
                        // Value joins all nested text, so "<b>x<i>y</i></b>" becomes one bold run
                        // "xy" with no italics.
                        var run = new Run(n.Value);
                        run.FontWeight = FontWeights.Bold;
                        yield return run;
                    }
                    else if (n.Name == "i" || n.Name == "em")
                    {
                        var run = new Run(n.Value);
                        run.FontStyle = FontStyles.Italic;
                        yield return run;
                    }
                    else if (n.Name == "a")
                    {
                        var run = new Run(n.Value);
                        var url = n.Attribute("href")?.Value;
                        if (url != null)
                        {
                            var hyperlink = new Hyperlink(run);
                            hyperlink.ToolTip = n.Attribute("alt")?.Value;
                            // Needs an absolute URI; a relative one throws, and the whole text is
                            // left unparsed.
                            hyperlink.NavigateUri = new Uri(url);
                            hyperlink.RequestNavigate += Hyperlink_RequestNavigate;
                            yield return hyperlink;
                        }
                        else
                        {
                            // A link without href renders as plain text.
                            yield return run;
                        }
                    }
                    else
                    {
                        // Any other tag, a comment or CDATA aborts the whole parse.
                        throw new ArgumentException();
                    }
                }
                else
                {
                    throw new ArgumentException();
                }
            }
        }

        private static void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var hyperlink = (Hyperlink)sender;
            // Opens the link through the shell's default handler; any failure is ignored.
            try { Process.Start(hyperlink.NavigateUri.AbsoluteUri); }
            catch
            {
            }
        }

        #endregion
    }
}
