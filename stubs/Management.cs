// Замена WMI (System.Management) там, где его нет (Mono): принтеры и принтер по умолчанию берутся из CUPS
using System.Collections;
using System.Diagnostics;
using System.Drawing.Printing;

namespace System.Management
{
	// На запрос программы (SELECT * FROM Win32_Printer) отвечает списком принтеров CUPS
	public class ManagementObjectSearcher
	{
		public ManagementObjectSearcher(string queryString)
		{
		}

		public ManagementObjectCollection Get()
		{
			ArrayList printers = new ArrayList();
			foreach (string name in PrinterSettings.InstalledPrinters)
			{
				printers.Add(new ManagementObject(name));
			}
			return new ManagementObjectCollection(printers);
		}
	}

	public class ManagementObjectCollection : IEnumerable
	{
		private ArrayList items;

		internal ManagementObjectCollection(ArrayList items)
		{
			this.items = items;
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	// Принтер CUPS; из свойств Win32_Printer есть только Name
	public class ManagementObject
	{
		private string name;

		internal ManagementObject(string name)
		{
			this.name = name;
		}

		public object this[string propertyName]
		{
			get { return propertyName == "Name" ? name : null; }
		}

		// SetDefaultPrinter: lpoptions -d делает принтер принтером по умолчанию; возвращает код завершения
		public object InvokeMethod(string methodName, object[] args)
		{
			ProcessStartInfo info = new ProcessStartInfo("lpoptions", "-d " + name);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process process = Process.Start(info))
			{
				process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return (uint)process.ExitCode;
			}
		}
	}
}
