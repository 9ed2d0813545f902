/*
 * Each test writes a log into its own random temp folder, which Dispose deletes. The tests read
 * the file back without timestamps and check newest-first order, how line breaks are flattened,
 * reuse of an existing file, and trimming by MaxLines.
 */
using System;
using System.IO;
using Xunit;

namespace Toolbox.Tests
{
	public class BLogTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public void Dispose()
		{
			if (Directory.Exists(_folder))
			{
				Directory.Delete(_folder, true);
			}
		}

		private static string[] Messages(string file)
		{
			// Each line is "yyyy-MM-ddTHH:mm:ss - message".
			return Array.ConvertAll(File.ReadAllLines(file), line => line.Substring(22));
		}

		[Fact]
		public void WriteLineWritesFlattenedEntriesNewestFirstIntoNewFolder()
		{
			string file = Path.Combine(_folder, "toolbox.log");
			BLog log = new BLog(file);
			Assert.True(Directory.Exists(_folder));

			// As the expected "first line - end" shows, "\r\n" turns into a space and a tab into "
			// - ".
			log.WriteLine("first\r\nline\tend");
			log.WriteLine("{0} of {1}", 2, 3);

			Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d - 2 of 3$", File.ReadAllLines(file)[0]);
			Assert.Equal(new[] { "2 of 3", "first line - end" }, Messages(file));
		}

		[Fact]
		public void ExistingFileIsLoadedInOrderAndMaxLinesDropsOldest()
		{
			Directory.CreateDirectory(_folder);
			string file = Path.Combine(_folder, "toolbox.log");
			File.WriteAllLines(file, new[] { "2026-01-01T00:00:02 - c", "2026-01-01T00:00:01 - b", "2026-01-01T00:00:00 - a" });

			BLog log = new BLog(file);
			log.WriteLine("d");
			Assert.Equal(new[] { "d", "c", "b", "a" }, Messages(file));

			// The lower limit applies at the next write, which keeps only e and d.
			log.MaxLines = 2;
			log.WriteLine("e");
			Assert.Equal(new[] { "e", "d" }, Messages(file));
		}
	}
}
