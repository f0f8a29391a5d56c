using System;
using System.Diagnostics;
using Active2;
using Xunit;

// Результат печати читается из самого CUPS: принтер по умолчанию (lpstat -d) и задания очередей (lpstat -W all -o)
public class ActiveTests
{
	static string Lpstat(string args)
	{
		ProcessStartInfo info = new ProcessStartInfo("lpstat", args);
		info.UseShellExecute = false;
		info.RedirectStandardOutput = true;
		using (Process process = Process.Start(info))
		{
			return process.StandardOutput.ReadToEnd().Trim();
		}
	}

	static int Jobs(string queue)
	{
		return Lpstat("-W all -o " + queue).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
	}

	[Fact]
	public void PrintMakesPrinterDefaultAndPrintsOnIt()
	{
		int jobs = Jobs("Office");
		new Active().Print("Office");
		Assert.Equal("system default destination: Office", Lpstat("-d"));
		Assert.Equal(jobs + 1, Jobs("Office"));

		new Active().Print("PDF");
		Assert.Equal("system default destination: PDF", Lpstat("-d"));
	}

	[Fact]
	public void EmptyOrUnknownNameLeavesDefault()
	{
		string before = Lpstat("-d");
		string jobs = Lpstat("-W all -o");
		new Active().Print("");
		Assert.Equal(before, Lpstat("-d"));
		Assert.Equal(jobs, Lpstat("-W all -o"));

		Assert.ThrowsAny<Exception>(() => new Active().Print("Nowhere"));
		Assert.Equal(before, Lpstat("-d"));
	}
}
