/*
 * Declares four routed commands that views bind to buttons and handlers. All four share the same
 * text and name, so they are told apart only by which static instance a binding references.
 */
using System.Windows;
using System.Windows.Input;

namespace Evdania.Kostra.KostraSOLNEREX
{
	/// <summary>
	/// Defines all KOSTRA Commands.
	/// </summary>
	public class KostraCommands
	{
		public static RoutedUICommand Apply = new RoutedUICommand(
			"KostraCommands",
			"KostraCommands",
			typeof(KostraCommands));

		public static RoutedUICommand Reset = new RoutedUICommand(
			"KostraCommands",
			"KostraCommands",
			typeof(KostraCommands));

		public static RoutedUICommand XMLOutput = new RoutedUICommand(
			"KostraCommands",
			"KostraCommands",
			typeof(KostraCommands));

		public static RoutedUICommand Grundwerte = new RoutedUICommand(
			"KostraCommands",
			"KostraCommands",
			typeof(KostraCommands));
	}
}
