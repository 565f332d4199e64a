/*
 * Main creates a Game1, runs it until Run returns, then disposes it; Track holds a song with its
 * name and BPM.
 */
#region Using Statements
using Microsoft.Xna.Framework;

#endregion

namespace GameJam
{
	public struct Track
	{ 
		public Microsoft.Xna.Framework.Media.Song track;
		public string trackName;
		/// <summary>
		/// As a byte, BPM can only range from 0 to 255.
		/// </summary>
		public byte BPM;
	}

	public static class Program
	{
		static void Main()
		{
			using (var game = new Game1())
				game.Run();
		}
	}
}
