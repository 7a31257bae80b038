using Android.App;
using Flat;

namespace SuperPixelQuest
{
    /// <summary>
    /// Does Android's part for the launcher activity: create it, start and resume it, run the game
    /// loop until the window closes (leaving and coming back to the window pauses and resumes it),
    /// then pause and stop it.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var activity = new Activity();
            ActivityLauncher.Create(activity);
            ActivityLauncher.Start(activity);
            ActivityLauncher.Resume(activity);
            Engine.Game.Deactivated += (sender, args) => ActivityLauncher.Pause(activity);
            Engine.Game.Activated += (sender, args) => ActivityLauncher.Resume(activity);
            ((Microsoft.Xna.Framework.Game)Engine.Game).Run();
            ActivityLauncher.Pause(activity);
            ActivityLauncher.Stop(activity);
        }
    }
}
