// Делает то же, что и Web-страница: создает элемент управления и вызывает Print через его интерфейс по умолчанию
using Active2;

class Program
{
	static void Main(string[] args)
	{
		Active control = new Active();
		((IObjectSafety)control).Print(args.Length > 0 ? args[0] : "");
	}
}
