/*
 * Plays the game through its UI. Player.Click reports whether a button was clicked, was not
 * interactable or was not shown. The tests cover the start and menu buttons, pausing with level
 * stepping limited by the stored highest level, muting that is saved and read back, the first-time
 * tutorial texts, the in-game buttons that are hidden on the first level, the store link, and the
 * canvases and shape parts that fade toward their targets.
 */
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class UiTests
    {
        /// <summary>
        /// Searches inactive children as well, and Single fails unless exactly one component has
        /// that name.
        /// </summary>
        private static T Named<T>(Game game, string name) where T : Component =>
            game.Ui.GetComponentsInChildren<T>(true).Single(c => c.name == name);

        /// <summary>
        /// Reads a CanvasGroup kept in a private field of the UI.
        /// </summary>
        private static CanvasGroup Canvas(Game game, string field) => Game.Field<CanvasGroup>(game.Ui, field);

        [Fact]
        public void TheStartButtonShowsTheLevelAndOpensTheGameOnceFadedInAndTheMenuButtonOpensTheMenus()
        {
            using var game = new Game();
            Player.Frames(2);
            Assert.Equal("clicked StartButton", Player.Click("StartButton"));
            Text levelText = Named<Text>(game, "LevelText");
            // The level text shows "0" at once on the start screen, before the level loads.
            Assert.Equal("0", levelText.text);
            Assert.False(Named<Button>(game, "StartButton").gameObject.activeSelf);

            // Waits for LoadingShape, giving up after 300. By then the level text has faded in and
            // the hint canvas is still hidden.
            game.RunUntil(() => game.State == PuzzleStateMachine.PuzzleState.LoadingShape, 300);
            Assert.True(levelText.color.a >= 0.9f);
            Assert.Equal(0, Canvas(game, "hintCanvas").alpha);
            // The start level loaded again replaces its first copy and hint.
            Player.Frames(1);
            // After the next frame there must be exactly one shape under the answer camera and one
            // hint image clone, so the second load replaced the first copy instead of adding to
            // it.
            Assert.Single(game.levity.AnswerCameraManager.answerCamera.GetComponentsInChildren<Similarity.Shape>());
            Assert.Single(game.Ui.GetComponentsInChildren<RawImage>(), image => image.name == "HintImage(Clone)");

            // Opening the menus makes only the menu canvas interactable at once, while its alpha
            // is still fading in.
            Assert.Equal("clicked MenuButton", Player.Click("MenuButton"));
            Assert.True(Canvas(game, "menuCanvas").interactable);
            Assert.False(Canvas(game, "inGameCanvas").interactable);
            Player.Frames(30);
            Assert.True(Canvas(game, "menuCanvas").alpha > 0.8f);
        }

        [Fact]
        public void PauseDimsTheShapesBlocksInputAndItsLevelButtonsKeepToTheirBounds()
        {
            using var game = Game.AtLevel(2);
            // The highest level is stored only after the game is built, so the Next button's limit
            // is read when it is clicked.
            PlayerPrefs.SetInt("highestLevel", 3);
            // Before pausing, the pause canvas cannot be clicked.
            Assert.Equal("PauseNextButton is not interactable", Player.Click("PauseNextButton"));
            Assert.Equal("clicked PauseButton", Player.Click("PauseButton"));
            Vector3 position = game.PlayerCamera.position;
            // While paused, a swipe leaves the camera in place and the shape's parts are dimmed.
            Player.Swipe(40, 0, 3);
            Assert.Equal(position, game.PlayerCamera.position);
            Material part = game.levity.ShapeManager.shape.partList[0].GetComponent<MeshRenderer>().material;
            Assert.True(part.color.a < 0.9f);

            // Starting from level 2 with a highest level of 3, Next goes to level 3 and then
            // stops. Previous goes down to level 1, and at level 1 it stops too.
            Assert.Equal("clicked PauseNextButton", Player.Click("PauseNextButton"));
            Player.Frames(1);
            Assert.Equal("Level3(Clone)", game.levity.ShapeManager.shape.name);
            Assert.Equal("PauseNextButton is not interactable", Player.Click("PauseNextButton"));
            Assert.Equal("clicked PausePreviousButton", Player.Click("PausePreviousButton"));
            Player.Frames(1);
            Assert.Equal("clicked PausePreviousButton", Player.Click("PausePreviousButton"));
            Player.Frames(1);
            Assert.Equal("Level1(Clone)", game.levity.ShapeManager.shape.name);
            Assert.Equal("PausePreviousButton is not interactable", Player.Click("PausePreviousButton"));

            Assert.Equal("clicked PauseCloseButton", Player.Click("PauseCloseButton"));
            Assert.False(game.Ui.paused);
            Player.Swipe(40, 0, 1);
            Assert.NotEqual(position, game.PlayerCamera.position);

            // Once the level change's countdown has closed the pause menu, pause again.
            Player.Frames(120);
            Player.Click("PauseButton");
            Assert.Equal("clicked SettingsButton", Player.Click("SettingsButton"));
            Assert.True(Canvas(game, "settingsCanvas").interactable);

            // The menu opened from there leaves neither overlay in the way, and starting the game
            // from it resumes play.
            Assert.Equal("clicked MenuButton", Player.Click("MenuButton"));
            // With the menus open, the pause and settings controls are not interactable and do not
            // block raycasts.
            Assert.Equal("PauseCloseButton is not interactable", Player.Click("PauseCloseButton"));
            Assert.Equal("MuteButton is not interactable", Player.Click("MuteButton"));
            Assert.False(Canvas(game, "pauseCanvas").blocksRaycasts || Canvas(game, "settingsCanvas").blocksRaycasts);
            Player.Click("StartButton");
            // Starting again goes through LoadingShape into Playing with the pause cleared, so a
            // swipe moves the camera again.
            game.RunUntil(() => game.State == PuzzleStateMachine.PuzzleState.LoadingShape, 300);
            game.RunUntil(() => game.State == PuzzleStateMachine.PuzzleState.Playing);
            Assert.False(game.Ui.paused);
            position = game.PlayerCamera.position;
            Player.Swipe(40, 0, 1);
            Assert.NotEqual(position, game.PlayerCamera.position);
        }

        [Fact]
        public void MuteTogglesTheAudioIsRememberedAndCloseReturnsToPause()
        {
            using (var game = Game.AtLevel(1))
            {
                Player.Click("PauseButton");
                Player.Click("SettingsButton");
                AudioSource audio = game.Ui.GetComponentsInChildren<AudioSource>().Single();
                Assert.False(audio.mute);
                // Each click flips the mute, and muting stores 1 under muteKey. The third click
                // leaves the game muted.
                Assert.Equal("clicked MuteButton", Player.Click("MuteButton"));
                Assert.True(audio.mute);
                Assert.Equal(1, PlayerPrefs.GetInt("muteKey"));
                Player.Click("MuteButton");
                Assert.False(audio.mute);
                Player.Click("MuteButton");

                // Closing settings hands interactivity back to the pause canvas.
                Assert.Equal("clicked SettingsCloseButton", Player.Click("SettingsCloseButton"));
                Assert.False(Canvas(game, "settingsCanvas").interactable);
                Assert.True(Canvas(game, "pauseCanvas").interactable);
            }
            // The second game sets muteKey to 1 before it starts, and one frame later its audio
            // source is muted, so the stored setting is applied at start-up.
            using var again = new Game(() => PlayerPrefs.SetInt("muteKey", 1));
            Player.Frames(1);
            Assert.True(again.Ui.GetComponentsInChildren<AudioSource>().Single().mute);
        }

        [Fact]
        public void TheFtueShowsEachLevelsTextAndItsTapClosesIt()
        {
            using var game = Game.AtLevel(1);
            Text text = Named<Text>(game, "FtueText");
            Assert.Equal("Swipe to find the circle", text.text);
            // The text follows the profile's current level each time ChangeFtueState is called,
            // and level 0 clears it.
            foreach (var (level, expected) in new[] { (2, "Zoom to find the square"), (3, "Swipe. Rotate. Pinch. Zoom."), (4, "This puzzle has two stages"), (0, "") })
            {
                game.levity.Profile.currentLevel = level;
                game.Ui.ftueController.ChangeFtueState();
                Assert.Equal(expected, text.text);
            }

            // Level 3 shows the tutorial at its end, when no shape is left: a tap starts the next.
            game.levity.Profile.currentLevel = 3;
            Player.Click("NextLevelButton");
            game.RunUntil(() => game.State == PuzzleStateMachine.PuzzleState.Playing);
            // Solving the level started from level 3 ends in the menus with the tap prompt. The
            // tap sets the tutorial canvas's target alpha to 0, and one frame later Level4 is
            // loaded.
            game.SolvePart();
            Player.Frames(3);
            Assert.Equal(PuzzleStateMachine.PuzzleState.InMenus, game.State);
            Assert.Equal("Tap to continue", text.text);
            Assert.Equal("clicked FtueButton", Player.Click("FtueButton"));
            Assert.Equal(0f, Game.Field<float>(game.Ui, "ftueCanvasAlphaTarget"));
            Player.Frames(1);
            Assert.Equal("Level4(Clone)", game.levity.ShapeManager.shape.name);
        }

        [Fact]
        public void TheInGameButtonsHideOnALevelThatAsksAndFeedbackOpensTheStore()
        {
            using var game = new Game();
            Player.Frames(2);
            // At start-up neither in-game button is shown. After the first part is solved and the
            // next level is opened, the feedback button can be clicked.
            Assert.Equal("PauseButton is not shown", Player.Click("PauseButton"));
            Assert.Equal("FeedbackButton is not shown", Player.Click("FeedbackButton"));
            game.SolvePart();
            Player.Frames(2);
            Player.Click("NextLevelButton");
            Player.Frames(2);

            // Console output is captured so that the printed OpenURL call can be checked; the
            // finally block restores standard output even if the click fails.
            var output = new StringWriter();
            System.Console.SetOut(output);
            try
            {
                Assert.Equal("clicked FeedbackButton", Player.Click("FeedbackButton"));
            }
            finally
            {
                System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
            }
            // The feedback button must print an OpenURL line with the app's store page.
            Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.similarity", output.ToString());
        }

        [Fact]
        public void CanvasesAndShapesEaseTowardTheirTargets()
        {
            using var game = Game.AtLevel(1);
            CanvasGroup pause = Canvas(game, "pauseCanvas");
            Material part = game.levity.ShapeManager.shape.partList[0].GetComponent<MeshRenderer>().material;
            // The last part starts nearer the pause alpha, as one a depth fader has dimmed would.
            game.levity.ShapeManager.shape.partList[^1].GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.25f);
            Player.Click("PauseButton");
            // For 60 frames the pause alpha must rise every frame and stay below 1, which shows an
            // ease rather than a jump; it ends above 0.9.
            float previous = pause.alpha;
            for (int i = 0; i < 60; i++)
            {
                Player.Frames(1);
                Assert.True(pause.alpha > previous && pause.alpha < 1);
                previous = pause.alpha;
            }
            Assert.True(previous > 0.9f);
            // While paused, the first part's alpha settles at 0.2 to one decimal place.
            Assert.Equal(0.2f, part.color.a, 1);
            Player.Click("PauseCloseButton");
            // After the pause is closed and 120 frames have run, the pause canvas has faded out
            // and the part's alpha is back at 1.
            Player.Frames(120);
            Assert.True(pause.alpha < 0.01f);
            Assert.Equal(1f, part.color.a, 1);
        }
    }
}
