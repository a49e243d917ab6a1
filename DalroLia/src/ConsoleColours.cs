using System;

namespace DalroLia
{
	/// <summary>
	/// Helpers that run an action under a temporary console colour and then put the previous colour
	/// back.
	/// </summary>
	public class ConsoleColours
	{
		///<summary>
		///Writes the text to the console using specified <see cref="ConsoleColor"/>.
		///</summary>
		///<param name="colour">New console backround color.</param>
		///<param name="action">Method, performing actual logging.</param>
		public static void Background(System.ConsoleColor colour, Action action)
		{
			System.ConsoleColor oldColour = Console.BackgroundColor;
			Console.BackgroundColor = colour;
            // If the action throws, the old colour is not restored, since there is no finally.
            action.Invoke();
			Console.BackgroundColor = oldColour;
		}

		///<summary>
		///Writes the text to the console using specified <see cref="ConsoleColor"/>.
		///</summary>
		///<param name="colour">New console foreground color.</param>
		///<param name="action">Method, performing actual logging.</param>
		public static void Foreground(System.ConsoleColor colour, Action action)
		{
			System.ConsoleColor oldColour = Console.ForegroundColor;
			Console.ForegroundColor = colour;
            action.Invoke();
			Console.ForegroundColor = oldColour;
		}

        public delegate void Action();
	}
}
