// Stand-in for MonoGame's Android parts that the game calls: the activity base class, Game.Activity
// and the store page (written to standard output; no app store answers anything more here).
using System;
using Android.App;

namespace Microsoft.Xna.Framework
{
	public class AndroidGameActivity : Activity
	{
		internal static AndroidGameActivity Current;

		public AndroidGameActivity ()
		{
			Current = this;
		}
	}

	public static class GameActivityExtensions
	{
		extension (Game)
		{
			/// <summary>The activity the game runs in.</summary>
			public static AndroidGameActivity Activity => AndroidGameActivity.Current;
		}
	}
}

namespace Microsoft.Xna.Framework.GamerServices
{
	public static class Guide
	{
		public static void ShowMarketplace (PlayerIndex player)
		{
			Console.WriteLine ("Guide.ShowMarketplace: store page for " + player);
		}
	}
}
