/*
 * Checks that Themes/Generic.xaml and the built assembly supply everything the library's C# source
 * asks for by name. The source and assembly paths come from AssemblyMetadata attributes on the
 * test assembly. Regexes run over every .cs file and pull out style types, template part names,
 * resource keys and image names. The counts are fixed, so a regex that stops matching fails the
 * test instead of checking nothing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Resources;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace TeltaLix.Tests
{
    /// <summary>
    /// Checks the theme against what the controls' code looks up in it.
    /// </summary>
    public class ThemeTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// Single throws unless exactly one attribute has the key, so a missing or duplicated entry
        /// breaks the static setup of the whole class.
        /// </summary>
        private static string Metadata(string key) =>
            typeof(ThemeTests).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == key).Value;

        private static readonly string Source = Metadata("Source");

        private static readonly XDocument Theme = XDocument.Load(Path.Combine(Source, "Themes", "Generic.xaml"));

        private static IEnumerable<(string File, string Text)> Code() =>
            Directory.GetFiles(Source, "*.cs", SearchOption.AllDirectories)
                .Where(f => !f.Contains(Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar))
                .Select(f => (Path.GetFileName(f), File.ReadAllText(f)));

        private static IEnumerable<string> Matches(string text, string pattern) =>
            Regex.Matches(text, pattern).Select(m => m.Groups[1].Value);

        [Fact]
        public void EachControlHasAStyleWithEveryPartItsCodeLooksUp()
        {
            var controls = 0;
            foreach (var (file, text) in Code())
            {
                // Captures X from both DefaultStyleKeyProperty.OverrideMetadata(typeof(X) and
                // DefaultStyleKey = typeof(X).
                foreach (var type in Matches(text, @"DefaultStyleKey(?:Property\.OverrideMetadata\(| = )typeof\((\w+)\)"))
                {
                    controls++;
                    // Only top-level Style elements whose TargetType is exactly {x:Type prefix:X}
                    // count, and SingleOrDefault throws if two of them match.
                    var style = Theme.Root.Elements().SingleOrDefault(e => e.Name.LocalName == "Style"
                        && Regex.IsMatch((string)e.Attribute("TargetType") ?? "", @"^\{x:Type \w+:" + type + @"\}$"));
                    Assert.True(style != null, $"no style for {type}");
                    var names = style.Descendants().Select(e => (string)e.Attribute(Xaml + "Name")).ToHashSet();
                    // Part names are gathered from the whole file, so a file that declares two
                    // controls checks both styles against all of its parts.
                    foreach (var part in Matches(text, @"GetTemplateChild\(""(\w+)""\)"))
                    {
                        Assert.True(names.Contains(part), $"{file}: the style of {type} has no {part}");
                    }
                }
            }
            Assert.Equal(7, controls);
        }

        [Fact]
        public void EveryStoryboardThatIsLookedUpIsThere()
        {
            // A key looked up twice is counted twice.
            var keys = Code().SelectMany(c => Matches(c.Text, @"FindResource\(""(\w+)""\)")).ToList();
            Assert.Equal(4, keys.Count);
            foreach (var key in keys)
            {
                var storyboard = Theme.Root.Elements().SingleOrDefault(e => (string)e.Attribute(Xaml + "Key") == key);
                Assert.True(storyboard?.Name.LocalName == "Storyboard", $"no storyboard {key}");
                // Rejects the text TargetName anywhere in the storyboard markup, including nested
                // animations.
                Assert.DoesNotContain("TargetName", storyboard.ToString());
            }
        }

        [Fact]
        public void TheAssemblyHoldsTheThemeAndEveryImage()
        {
            // Names come from GetImageSource calls in Images.cs and from pack URIs in the theme,
            // and are lowercased under resources/ to match the resource keys.
            var images = Code().Where(c => c.File == "Images.cs").SelectMany(c => Matches(c.Text, @"GetImageSource\(""([\w.]+)""\)"))
                .Concat(Matches(Theme.ToString(), @"/TeltaLix;component/Resources/([\w.]+)"))
                .Select(name => "resources/" + name.ToLowerInvariant())
                .ToList();
            Assert.Equal(6, images.Count);

            using var pe = new PEReader(File.OpenRead(Metadata("Assembly")));
            var reader = pe.GetMetadataReader();
            // The data of TeltaLix.g.resources starts at its offset in the CLI resources section
            // as a 4-byte length followed by that many bytes of a .resources stream.
            var handle = reader.ManifestResources.Single(h => reader.GetString(reader.GetManifestResource(h).Name) == "TeltaLix.g.resources");
            var resource = reader.GetManifestResource(handle);
            var section = pe.GetSectionData(pe.PEHeaders.CorHeader.ResourcesDirectory.RelativeVirtualAddress);
            var blob = section.GetReader((int)resource.Offset, section.Length - (int)resource.Offset);
            var bytes = blob.ReadBytes(blob.ReadInt32());
            var keys = new HashSet<string>();
            using (var resources = new ResourceReader(new MemoryStream(bytes)))
            {
                var entries = resources.GetEnumerator();
                while (entries.MoveNext())
                {
                    keys.Add((string)entries.Key);
                }
            }

            Assert.Contains("themes/generic.baml", keys);
            Assert.All(images, image => Assert.Contains(image, keys));
        }
    }
}
