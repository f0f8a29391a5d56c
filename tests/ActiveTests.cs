/*
 * Runs Active.Print against real CUPS queues and reads the outcome back through lpstat, so the
 * tests change the machine's default printer and expect queues named Office and PDF. The first
 * test also calls the control's queried interface through its raw vtable before printing.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Active2;
using Xunit;

// Результат печати читается из CUPS (lpstat)
public class ActiveTests
{
	static string Lpstat(string args)
	{
		ProcessStartInfo info = new ProcessStartInfo("lpstat", args);
		info.UseShellExecute = false;
		info.RedirectStandardOutput = true;
		using (Process process = Process.Start(info))
		{
			// Trimming lets assertions compare exact text.
			return process.StandardOutput.ReadToEnd().Trim();
		}
	}

	static int Jobs(string queue)
	{
		// With -W all, finished jobs stay listed, so each print adds one line.
		return Lpstat("-W all -o " + queue).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
	}

	delegate int SafetyOptions(IntPtr self, ref Guid riid, out int supported, out int enabled);

	[Fact]
	public void PrintMakesPrinterDefaultAndPrintsOnIt()
	{
		Active control = new Active();
		Guid iid = new Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064");
		IntPtr safety;
		Assert.Equal(0, Marshal.QueryInterface(Marshal.GetIUnknownForObject(control), ref iid, out safety));
		// Slot 3 follows IUnknown's three methods, so this is the interface's first method.
		IntPtr method = Marshal.ReadIntPtr(Marshal.ReadIntPtr(safety), 3 * IntPtr.Size);
		int supported, enabled;
		((SafetyOptions)Marshal.GetDelegateForFunctionPointer(method, typeof(SafetyOptions)))(safety, ref iid, out supported, out enabled);
		Assert.Equal(3, enabled);

		int jobs = Jobs("Office");
		control.Print("Office");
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

		// Unlike an empty name, an unknown one throws, yet the default stays.
		Assert.ThrowsAny<Exception>(() => new Active().Print("Nowhere"));
		Assert.Equal(before, Lpstat("-d"));
	}
}
