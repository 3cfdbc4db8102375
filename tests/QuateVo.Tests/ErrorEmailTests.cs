/*
 * Checks that a ribbon action which throws shows one error dialog and writes exactly one report
 * file into the "mail" folder under the test run's base directory.
 */
using System;
using System.IO;
using Xunit;

namespace QuateVo.Tests
{
    [Collection("AddIn")]
    public class ErrorEmailTests
    {
        private readonly AddInFixture _fixture;

        public ErrorEmailTests(AddInFixture fixture)
        {
            _fixture = fixture;
            // xUnit builds a new instance for each test, so Connect runs before every test, while
            // the fixture itself is shared across the "AddIn" collection.
            _fixture.Connect();
        }

        [Fact]
        public void FailingRibbonActionLeavesOneReportNamingTheException()
        {
            string mail = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail");
            if (Directory.Exists(mail))
            {
                // The folder is removed first so that Assert.Single sees only the report this test
                // causes, not reports left by earlier runs.
                Directory.Delete(mail, true);
            }
            _fixture.OpenLocal("NoExtension", "<<mat.name>>");

            Dialogs dialogs = new Dialogs().Run(() => _fixture.Ribbon.btnTemplateSave_Click(null));

            // The message is split once, at the first ": ", so whatever comes before that
            // separator is ignored and only the rest must start with "Error: ".
            Assert.StartsWith("Error: ", Assert.Single(dialogs.Messages).Split(new[] { ": " }, 2, StringSplitOptions.None)[1]);
            string report = File.ReadAllText(Assert.Single(Directory.GetFiles(mail)));
            Assert.Contains("Save Template button", report);
            Assert.Contains("System.ArgumentOutOfRangeException", report);
            Assert.Contains("support@localhost", report);
        }
    }
}
