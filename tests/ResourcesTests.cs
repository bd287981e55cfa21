// The resources the jobs read (VnaApplication's Properties/Resources.resx with the menu tree, the shortcuts and the layouts),
// read from the built VnaApplication assembly through a ResourceManager of the name the designer class uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using VnaApplication.Services.VnaApiInterface;
using Xunit;

namespace VnaApplication.Tests
{
    public class ResourcesTests
    {
        static readonly ResourceManager Res = new ResourceManager("VnaApplication.Properties.Resources", Assembly.Load("VnaApplication"));

        static string Source(string path, [CallerFilePath] string self = "") =>
            File.ReadAllText(Path.Combine(Path.GetDirectoryName(self), "..", "VnaApplication", "src", path));

        /// <summary>J11 / J26: the key EnumViewModel builds for a value, ENUM_&lt;TYPE&gt;_&lt;VALUE&gt; upper-cased.</summary>
        [Fact]
        public void Every_value_of_the_api_enums_has_its_text()
        {
            var missing = from t in typeof(SweepType).Assembly.GetTypes()
                          where t.IsEnum && t.Namespace == typeof(SweepType).Namespace
                          from v in Enum.GetValues(t).Cast<object>()
                          let key = string.Format("ENUM_{0}_{1}", t.Name.ToUpper(), v.ToString().ToUpper())
                          where Res.GetString(key) == null
                          select key;
            Assert.Empty(missing);
        }

        /// <summary>J01 / J07: every element of the menu tree names a command key ViewModelLocator registers and a
        /// title text; every shortcut names an item of the tree (eight keys a menu, the rest in COMMAND_MORE).</summary>
        [Fact]
        public void Menu_tree_and_shortcuts_name_what_the_program_knows()
        {
            var registered = Regex.Matches(Source("ViewModel/ViewModelLocator.cs"), "_CommandBaseFactory\\.Register\\(\"(\\w+)\"")
                .Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            var root = XElement.Parse(Res.GetString("Commands"));
            Assert.Equal("Menu", root.Name.LocalName);
            foreach (var e in root.DescendantsAndSelf())
            {
                Assert.Contains(e.Name.LocalName, registered);
                Assert.NotNull(Res.GetString((string)e.Attribute("CommandName")));
            }

            var paths = new HashSet<string>();
            void Walk(XElement menu, string path)
            {
                var children = menu.Elements().ToList();
                for (int i = 0; i < children.Count; i++)
                {
                    var more = children.Count > 8 ? string.Concat(Enumerable.Repeat("COMMAND_MORE/", Math.Min(i, children.Count - 2) / 7)) : "";
                    var childPath = path + more + (string)children[i].Attribute("CommandName");
                    paths.Add(childPath);
                    Walk(children[i], childPath + "/");
                }
            }
            Walk(root, "");
            foreach (var group in XElement.Parse(Res.GetString("CommandsShortcuts")).Elements())
                foreach (var item in group.Elements())
                {
                    var parent = (string)item.Attribute("ParentKey") ?? (string)group.Attribute("GroupName");
                    Assert.Contains(string.Join("/", parent.Split(',').Select(p => p.Trim())) + "/" + (string)item.Attribute("ShortcutName"), paths);
                }
        }

        /// <summary>J13: each display layout places each window of its name once, as the panes w0..w15.</summary>
        [Fact]
        public void Layouts_place_their_windows_once()
        {
            foreach (var name in new[] { "D1", "D1_2", "D12", "D1_2_3", "D12_34", "D12_34_56", "D1_1_2", "D112", "D12_33", "D13_23",
                "D123", "D1234_5678", "D123_456", "D123_456_789", "D11_23", "D12_13", "D1234", "D1_2_3_4", "D12_34_56_78",
                "D1234__9ABC", "D1234__DEFG", "D123__ABC" })
            {
                var tags = XDocument.Parse(Res.GetString(name)).Descendants("RadPane").Select(p => (string)p.Attribute("SerializationTag")).ToList();
                var windows = name.Contains("__") ? "0123456789ABCDEFG".IndexOf(name.Last()) : name.Substring(1).Replace("_", "").Distinct().Count();
                Assert.Equal(Enumerable.Range(0, windows).Select(i => "w" + i), tags.OrderBy(t => int.Parse(t.Substring(1))));
            }
        }
    }
}
