using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Management;
using System.Drawing.Printing;
using System.Windows.Forms;


namespace Active2
{
	// Інтерфейс IObjectSafety, який потрібен для використання елемента керування із Web-сторінки
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("5C00ED54-81B9-4A92-A351-582F1B4FD215")]
	public interface IObjectSafety
	{
		/// <summary>
		/// PreserveSig keeps the exported signature as declared instead of rewriting it to return
		/// an HRESULT.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		void Print (string printerName);
	}

	// IObjectSafety из objsafe.h, который спрашивает браузер
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
	public interface IObjectSafetyOptions
	{
		/// <summary>
		/// Members stay in this order because a ComImport interface is called through the native
		/// vtable, so reordering would route calls to the wrong method.
		/// </summary>
		void GetInterfaceSafetyOptions(ref Guid riid, out int supported, out int enabled);
		void SetInterfaceSafetyOptions(ref Guid riid, int mask, int enabled);
	}

	[ProgId("Active2.IObjectSafety")]
	[Guid("4A44CF4E-F859-4328-AA22-3E9D7AFFF1AB")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IObjectSafety))]
	[ComVisible(true)]
	public class Active : System.Windows.Forms.UserControl, IObjectSafety, IObjectSafetyOptions
		{
		private ManagementObjectSearcher query;
		/// <summary>
		/// Replaced on every Print call.
		/// </summary>
		private ManagementObjectCollection queryCollection;
		private string _printersQuery = "SELECT * FROM Win32_Printer";

		/// <summary>
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

#region Windows Forms Designer generated code

		public Active()
		{
			InitializeComponent();

		}

		// Основная функция, которая устанавливает принтер по умолчанию и запускает печать документа на компьютере пользователя
		public void Print(string printerName)
		{
			// A null or empty name returns before the default printer is touched or anything is
			// printed.
			if (string.IsNullOrEmpty(printerName))
			{
				return;
			}

			// Создаем новый запрос для получения списка установленных принтеров
			query = new ManagementObjectSearcher(_printersQuery);
			queryCollection = query.Get();

			// Перебираем все принтеры и проверяем, есть такой принтер в списке или нет
			// если Да, то устанавливаем его как принетер по умолчанию
			foreach (ManagementObject mo in queryCollection)
			{
				// The match ignores case, and only the first printer with that name is made the
				// default.
				if (string.Compare(mo["Name"].ToString(), printerName, true) == 0)
				{
					// This changes the user's default printer, which stays in effect after this
					// call; if no name matches, the default is left as it was.
					mo.InvokeMethod("SetDefaultPrinter", null);
					break;
				}
			}

			// Создаем документ, который будем печатать, устанавливаем использование на весь лист бумаги А4 
			PrintDocument printDocument = new PrintDocument();
			// Устанавливаем альбомную ориентацию печати документа
			printDocument.DefaultPageSettings.Landscape = true;
			// отступ от краев страницы. Для более эстетичного вида устанавливаем Top и Bottom в ноль
			printDocument.DefaultPageSettings.Margins = new Margins(3, 3, 0, 0);
			// Указываем размер формата бумаги A4 (ширина и высота в сотых долях дюйма)
			// Более подробно посмотреть это здесь  https://stackoverflow.com/questions/4261967/how-to-set-the-papersize-of-the-default-printer
			printDocument.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);

			// Устанавливаем по умолчанию принтер, который мы получили от страницы
			printDocument.PrinterSettings.PrinterName = printerName;
			// Запускаем печать документа на принтере, который установлен по умолчанию
			printDocument.Print();
		}

		// Безопасен для скриптов и данных: INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA
		void IObjectSafetyOptions.GetInterfaceSafetyOptions(ref Guid riid, out int supported, out int enabled)
		{
			supported = enabled = 3;
		}

		void IObjectSafetyOptions.SetInterfaceSafetyOptions(ref Guid riid, int mask, int enabled)
		{
		}

		/// <summary>
		/// Очистить ресурсы.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so this guard keeps Dispose from
			// touching a null field.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Active
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "Active";
			this.ResumeLayout(false);

		}
#endregion
	}
}
