/*
 * Runs a one-off ad screen after a death. The constructor picks a random message and subscribes to
 * the AdHelper events. LoadContent requests an ad for the "Death Ad" or "Rewarded Ad" space and
 * pauses sounds. Each Update then waits half a second, shows the ad once the SDK reports it ready,
 * reacts to the flags the event handlers set, and leaves by time limit or callback. A plain ad
 * restarts the current story event, while a rewarded ad removes the screen. Draw paints a grey
 * backdrop, a corner icon and the message lines centred as a block.
 */
using Com.Talvivik.Android;
using Flat;
using Flat.Graphics;
using Flat.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace SuperPixelQuest
{
    /// <summary>
    /// Shown after a death: fetches and displays a full-screen Talvivik ad, or a rewarded video that
    /// adds 100 to DisableAdsCount, then restarts the level or closes itself.
    /// </summary>
    public class DeathAdScreen : GameScreen
    {
        /// <summary>
        /// The plain constructor makes one slot and the rewarded constructor makes two; the second
        /// stays null until Update writes a result, and Draw skips nulls.
        /// </summary>
        private string[] _text;

        private SpriteFont _font;

        private Texture2D _texture;

        private Texture2D _bitlessTexture;

        /// <summary>
        /// The delegates are kept in fields so that the same instances can be removed from the
        /// AdHelper events later.
        /// </summary>
        private EventHandler _adEventHandler;

        private EventHandler _rewardedAdEventHandler;

        private bool _rewardedAd;

        private bool _rewardEarned;

        //waittime is done (set time)
        private bool _done;

        /// <summary>
        /// Set by either handler; it stops further DisplayAd calls and lets the exit checks in
        /// Update fire.
        /// </summary>
        private bool _adShown;

        /// <summary>
        /// MinValue means "not started yet"; the first Update stores the real start time.
        /// </summary>
        private TimeSpan _start = TimeSpan.MinValue;

        private TimeSpan _rewardEarnedStart = TimeSpan.MinValue;

        /// <summary>
        /// This is the delay before the first display attempt, and it is also added to _minAdWait
        /// for the hard exit: 7 s + 0.5 s = 7.5 s after start.
        /// </summary>
        private TimeSpan _min = TimeSpan.FromSeconds(.5);

        /// <summary>
        /// This is how long the rewarded result text stays up before the screen removes itself.
        /// </summary>
        private TimeSpan _minRewardShown = TimeSpan.FromSeconds(1.5);

        //waiting for an ad
        private TimeSpan _minAdWait = TimeSpan.FromSeconds(7);

        /// <summary>
        /// The layout is built during field initialisation, so Game.Activity must already exist
        /// when the screen is constructed; FetchAd and DisplayAd both receive it as the ad
        /// container.
        /// </summary>
        private Android.Widget.FrameLayout _adLayout = new Android.Widget.FrameLayout(Game.Activity);

        /// <summary>
        /// The non-rewarded path: only OnAdClosed is subscribed, and _rewardedAdEventHandler stays
        /// null.
        /// </summary>
        public DeathAdScreen()
        {
            var random = new Random();

            int textCount = 6;

            _text = new string[1];
            // random.Next(6) returns 0 to 5, so the key is one of Death_Ad0 to Death_Ad5.
            _text[0] = Engine.ResourcesManager.GetString("Death_Ad" + random.Next(textCount));

            _adEventHandler = new System.EventHandler(AdShownHandler);

            SuperPixelQuest.AdHelper.OnAdClosed += _adEventHandler;
        }

        /// <summary>
        /// Two text slots are allocated even when rewardedAd is false.
        /// </summary>
        public DeathAdScreen(bool rewardedAd)
        {
            var random = new Random();

            _rewardedAd = rewardedAd;

            int textCount = 6;

            _text = new string[2];
            _text[0] = Engine.ResourcesManager.GetString("Death_Ad" + random.Next(textCount));

            _adEventHandler = new System.EventHandler(AdShownHandler);

            if (_rewardedAd)
            {
                _rewardedAdEventHandler = new System.EventHandler(RewardedAdShownHandler);

                // Only rewarded screens listen for video completion, which is what grants the
                // reward.
                SuperPixelQuest.AdHelper.OnVideoCompleted += _rewardedAdEventHandler;
            }

            SuperPixelQuest.AdHelper.OnAdClosed += _adEventHandler;
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            var screenSize = new Vector2(Engine.ScreenWidth, Engine.ScreenHeight);

            var rect = new Rectangle(0, 0, Engine.ScreenWidth, Engine.ScreenHeight);

            Engine.SpriteBatch.Draw(_texture, rect, new Color(55,55,55));

            //70 is the native size of the no bit man
            Vector2 bitPosition = new Vector2(Engine.ScreenWidth-70, Engine.ScreenHeight-70);

            // Placing the icon 70 px from the corner and drawing it at 64×64 leaves a 6 px margin
            // to the right and bottom edges.
            Engine.SpriteBatch.Draw(_bitlessTexture, new Rectangle((int)bitPosition.X,(int)bitPosition.Y,64,64), Color.White);

            for (int i = 0; i < _text.Length; i++)
            {
                var textEntry = _text[i];

                if (textEntry == null) { continue; }

                var textSize = _font.MeasureString(textEntry);

                // The whole block is centred by its total line count; with two lines, LineSpacing
                // 20 and a 320 px high screen, the top is (320 − 40) / 2 = 140, and the next line
                // moves the second entry to 160.
                var position = new Vector2((screenSize.X - textSize.X) / 2f, (screenSize.Y - _font.LineSpacing * _text.Length) / 2f);

                position = new Vector2(position.X, position.Y + (_font.LineSpacing * i));

                // Text alpha follows TransitionAlpha, so the words fade in and out with the
                // screen.
                var color = new Color(255, 255, 255, (int)TransitionAlpha);

                Engine.SpriteBatch.DrawString(_font, textEntry, position, color);
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // Update picks the same space name again; the two must match so that IsAdReady and
            // DisplayAd look at the space fetched here.
            var adSpaceName = "Death Ad";
            if (_rewardedAd)
            {
                adSpaceName = "Rewarded Ad";
            }

            _texture = Engine.Content.Load<Texture2D>("Graphics/blank");
            _bitlessTexture = Engine.Content.Load<Texture2D>("Graphics/HurtyBlack");
            _font = FontTransporter.Load(Engine.Content, "Fonts/Menu");

            // A fetch is requested only when no ad is ready; Update then polls IsAdReady every
            // frame.
            if (!TalvivikAds.IsAdReady(adSpaceName))
            {
                TalvivikAds.FetchAd(Game.Activity, adSpaceName, _adLayout, TalvivikAdSize.Fullscreen);
            }
            Engine.Sounds.Pause();
        }

        /// <summary>
        /// Called when an ad closes; it removes itself, so a later ad's close cannot reach this
        /// screen.
        /// </summary>
        private void AdShownHandler(object sender, EventArgs args)
        {
            _adShown = true;
            SuperPixelQuest.AdHelper.OnAdClosed -= _adEventHandler;
        }

        /// <summary>
        /// Called when the rewarded video finishes; it unsubscribes at once, so the 100 is added to
        /// DisableAdsCount only once per screen.
        /// </summary>
        private void RewardedAdShownHandler(object sender, EventArgs args)
        {
            _adShown = true;
            _rewardEarned = true;
            Settings.DisableAdsCount += 100;
            SuperPixelQuest.AdHelper.OnVideoCompleted -= _rewardedAdEventHandler;
        }

        /// <summary>
        /// The branches run in order each frame: timing, then text changes, then the exit checks,
        /// then the display attempt, so a frame that exits never shows an ad.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            var cannotShowAd = false;

            string adSpaceName = "Death Ad";
            if (_rewardedAd)
            {
                adSpaceName = "Rewarded Ad";
            }

            // On the first frame only the start time is recorded, and _done becomes true from 0.5
            // s onward.
            if (_start == TimeSpan.MinValue)
            {
                _start = gameTime.TotalGameTime;
            }
            else if ((gameTime.TotalGameTime - _start) >= _min)
            {
                _done = true;
            }

            // Setting _rewardEarnedStart makes this branch run once and starts the 1.5 s result
            // display.
            if (_rewardEarned && _rewardEarnedStart == System.TimeSpan.MinValue)
            {
                _rewardEarnedStart = gameTime.TotalGameTime;

                _text[0] = "Ads disabled for";
                _text[1] = "100 deaths!";
            }
            else if (_adShown && _rewardedAd && !_rewardEarned && _rewardEarnedStart == System.TimeSpan.MinValue)
            {
                _rewardEarnedStart = gameTime.TotalGameTime;

                _text[0] = "You didn't watch";
                _text[1] = "the video :(";
            }
            else if (!_adShown && (gameTime.TotalGameTime - _start) > _minAdWait)
            {
                cannotShowAd = true;
                SuperPixelQuest.AdHelper.OnAdClosed -= _adEventHandler;
                SuperPixelQuest.AdHelper.OnVideoCompleted -= _rewardedAdEventHandler;
                if (_rewardedAd)
                {
                    _text[0] = "Sorry, no ad found";
                }
                else
                {
                    _text[0] = "Lucky you! No ad found.";
                }
            }

            // A plain screen leaves as soon as its ad closes; either kind leaves at the 7.5 s hard
            // limit, which counts from _start and so takes priority over the 1.5 s result display.
            // The plain path stamps LastAdShown and restarts the event on both exits.
            if ((_adShown && !_rewardedAd) || ((gameTime.TotalGameTime - _start) > _minAdWait + _min))
            {
                if (_rewardedAd)
                {
                    Engine.Screens.RemoveScreen(this);
                }
                else
                {
                    Settings.LastAdShown = DateTime.Now;
                    Engine.StoryEvents.RestartEvent(PlayerIndex.One);
                }
            }
            else if (_rewardedAd && _rewardEarnedStart != TimeSpan.MinValue && gameTime.TotalGameTime - _rewardEarnedStart > _minRewardShown)
            {
                Engine.Screens.RemoveScreen(this);
            }


            // Checked every frame after the first 0.5 s until a callback sets _adShown or the 7 s
            // wait gives up.
            if (_done && !_adShown && !cannotShowAd && TalvivikAds.IsAdReady(adSpaceName))
            {
                TalvivikAds.DisplayAd(Game.Activity, adSpaceName, _adLayout);
            }
        }
    }
}
