/*
 * Uses reflection to check two string tables. Tables supplies each table type, so every test runs
 * once per table. The tests check that each public static string property gives non-blank text,
 * and that each public static method whose name ends in "Format" puts every argument into its
 * result.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace RcCopy.Tests
{
    /// <summary>The RcCopy and RcData string tables.</summary>
    public class StringTableTests
    {
        public static TheoryData<Type> Tables()
        {
            return new TheoryData<Type> { typeof(Valletra.RCPlugin.Copy.Properties.Resources), typeof(RcData.Properties.Resources) };
        }

        [Theory]
        [MemberData(nameof(Tables))]
        public void EveryNameGivesAText(Type table)
        {
            PropertyInfo[] names = table.GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(string)).ToArray();

            // Guards against a pass with nothing checked if the filter matches no property.
            Assert.NotEmpty(names);
            // The property name is the failure message, so a failure names the blank entry.
            Assert.All(names, name => Assert.False(string.IsNullOrWhiteSpace((string)name.GetValue(null)), name.Name));
        }

        [Theory]
        [MemberData(nameof(Tables))]
        public void EveryFormatPutsEachArgumentIntoItsText(Type table)
        {
            MethodInfo[] formats = table.GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.Name.EndsWith("Format")).ToArray();

            Assert.NotEmpty(formats);
            Assert.All(formats, format =>
            {
                // Each parameter gets its own marker, for example "<copy>" and "<copies>". A text
                // that drops a placeholder or uses one twice in place of another then lacks a
                // marker.
                object[] arguments = format.GetParameters().Select(p => (object)("<" + p.Name + ">")).ToArray();
                string text = (string)format.Invoke(null, arguments);
                Assert.All(arguments, argument => Assert.Contains((string)argument, text));
            });
        }
    }
}
