/*
 * Tests the crash-report library: a logged exception produces exactly one report through the
 * ReportBuilt event, and PacketBuilder is driven directly to check line-number extraction,
 * appending of user logs, the texture listing, the language-to-country table and the orientation
 * codes. Tests that touch shared state (the event, Texture.Loaded, Screen.orientation) undo it in
 * finally blocks so later tests see it unchanged.
 */
using System;
using System.Collections.Generic;
using TELRIFEN;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The crash-report library: the report a logged exception builds, and the rules PacketBuilder fills it by.
    public class TelrifenTests
    {
        [Fact]
        public void LoggedExceptionBuildsOneReport()
        {
            var reports = new List<string>();
            TELRIFENLogger.Init("key-1", "1.2");
            // Subscribed after Init; the handler is removed in finally so a failing assertion
            // cannot leave it attached for later tests.
            TELRIFENLogger.ReportBuilt += reports.Add;
            try
            {
                // Plain log lines must not produce a report, so Single only holds if the exception
                // alone was reported.
                Debug.Log("plain lines are not reported");
                Debug.LogException(new InvalidOperationException("boom"));
            }
            finally { TELRIFENLogger.ReportBuilt -= reports.Add; }
            Assert.Single(reports);
            Assert.Contains("\"apikey\":\"key-1\"", reports[0]);
            Assert.Contains("\"appversion\":\"1.2\"", reports[0]);
            Assert.Contains("\"errorname\":\"InvalidOperationException: boom\"", reports[0]);
            Assert.Contains("===== Device Info =====", reports[0]);
        }

        [Fact]
        public void LineNumberComesFromTheFirstFrameThatHasOne()
        {
            var builder = new PacketBuilder(1);
            // The first frame has no ":number" after its path, so the second frame's 42 is taken
            // and the third frame's 7 is never used.
            builder.SetErrorLog("err", "A.B () (at Assets/A.cs)\nC.D () (at Assets/C.cs:42)\nE.F () (at Assets/E.cs:7)", "", "Exception");
            PacketProtocol p = builder.GetPacketData();
            Assert.Equal(42, p.exception.linenum);
            // The call stack is reformatted: "A.B () (at" becomes "A.B : (at".
            Assert.StartsWith("A.B : (at", p.exception.callstack);

            var none = new PacketBuilder(1);
            none.SetErrorLog("err", "no frames", "", "Error");
            // A trace with no frame at all yields -1.
            Assert.Equal(-1, none.GetPacketData().exception.linenum);
        }

        [Fact]
        public void UserLogsAreAppendedOnlyWhenPresent()
        {
            var with = new PacketBuilder(1);
            with.SetErrorLog("err", "trace", "clicked start", "Error");
            // A non-empty user log is appended after the trace behind a separator line; an empty
            // one leaves the trace exactly as given.
            Assert.Equal("trace\n\t ===== USER LOGS ===== \n\tclicked start", with.GetPacketData().exception.callstack);

            var without = new PacketBuilder(1);
            without.SetErrorLog("err", "trace", "", "Error");
            Assert.Equal("trace", without.GetPacketData().exception.callstack);
        }

        [Fact]
        public void TexturesListLargestFirstWithoutEditorTexturesAndTotalInKB()
        {
            // Sizes are width × height × 4 bytes: 16×16×4 = 1024 B and 512×512×4 = 1048576 B,
            // totalling 1049600 B = 1025 KB; the d_-prefixed editor texture is left out of both
            // the list and the total.
            var small = new Texture { name = "small", width = 16, height = 16 };
            var big = new Texture { name = "big", width = 512, height = 512 };
            var editor = new Texture { name = "d_icon", width = 1024, height = 1024 };
            Texture.Loaded.AddRange(new[] { small, big, editor });
            try
            {
                // A fresh builder already fills console_log.data with the device sections,
                // including the texture list.
                string data = new PacketBuilder(1).GetPacketData().console_log.data;
                string section = data.Substring(data.IndexOf("===== Texture Info ====="));
                Assert.True(section.IndexOf("big Size:1048576B") < section.IndexOf("small Size:1024B"));
                Assert.DoesNotContain("d_icon", section);
                Assert.EndsWith("Total:1025KB", section);
            }
            finally { Texture.Loaded.Clear(); }
        }

        [Fact]
        public void CountryComesFromTheSystemLanguage()
        {
            Assert.Equal("KR", SystemLanguageToCountryCode.GetCountryCode(SystemLanguage.Korean));
            // Basque maps to ES, so a language without its own country shares one, and Unknown
            // gets "??".
            Assert.Equal("ES", SystemLanguageToCountryCode.GetCountryCode(SystemLanguage.Basque));
            Assert.Equal("??", SystemLanguageToCountryCode.GetCountryCode(SystemLanguage.Unknown));
        }

        [Fact]
        public void OrientationCodes()
        {
            // AutoRotation falls back to 0, the same code as LandscapeLeft.
            var expected = new Dictionary<ScreenOrientation, int>
            {
                { ScreenOrientation.LandscapeLeft, 0 }, { ScreenOrientation.Portrait, 1 },
                { ScreenOrientation.LandscapeRight, 2 }, { ScreenOrientation.PortraitUpsideDown, 3 },
                { ScreenOrientation.AutoRotation, 0 },
            };
            // The orientation is restored in finally so other tests keep the original.
            ScreenOrientation before = Screen.orientation;
            try
            {
                foreach (var e in expected)
                {
                    Screen.orientation = e.Key;
                    Assert.Equal(e.Value, ScreenOrientationCode.GetOrientationCode());
                }
            }
            finally { Screen.orientation = before; }
        }
    }
}
