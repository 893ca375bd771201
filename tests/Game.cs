using System;
using Example;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The game as the example starts it: prefabs registered, the LevityInitialiser created.
    /// </summary>
    public sealed class Game : IDisposable
    {
        public readonly LevityInitialiser levity;

        public Game(Action beforeStart = null)
        {
            Host.Reset();
            DetectTouchMovement.SetInteration(true);
            Prefabs.RegisterAll();
            beforeStart?.Invoke();
            levity = new GameObject("Levity").AddComponent<LevityInitialiser>();
        }

        public void Dispose() => Host.Reset();

        /// <summary>
        /// Starts with the level saved, solves the start level 0, which leads back to it, and
        /// clicks on to it, as a returning player does.
        /// </summary>
        public static Game AtLevel(int level, bool play = true)
        {
            var game = new Game(() => PlayerPrefs.SetInt("currentLevel", level));
            game.SolvePart();
            game.RunUntil(() => game.State == PuzzleStateMachine.PuzzleState.InMenus, 3);
            Assert.Equal("clicked NextLevelButton", Player.Click("NextLevelButton"));
            Player.Frames(1);
            if (play) game.RunUntil(() => game.State == PuzzleStateMachine.PuzzleState.Playing);
            return game;
        }

        public void SolvePart()
        {
            RunUntil(() => State == PuzzleStateMachine.PuzzleState.Playing && levity.AnswerCameraManager.canComplete);
            SteerToAnswer();
            RunUntil(() => State != PuzzleStateMachine.PuzzleState.Playing, 10);
        }

        public PuzzleStateMachine.PuzzleState State => levity.StateMachineManager.state;
        public Transform PlayerCamera => levity.StateMachineManager.cameraControl.activeCamera.transform;
        public Transform AnswerCamera => levity.AnswerCameraManager.answerCamera.answerCameraCamera.transform;
        public UiController Ui => levity.UiManager.uiController;

        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);

        public void RunUntil(Func<bool> condition, int maxFrames = 1200)
        {
            for (int i = 0; i < maxFrames && !condition(); i++) Player.Frames(1);
            Assert.True(condition(), "condition not reached in " + maxFrames + " frames; state " + State);
        }

        /// <summary>
        /// Steers the player's camera onto the answer camera's pose with swipes, then keys for the
        /// roll, as a player would.
        /// </summary>
        public void SteerToAnswer()
        {
            for (int i = 0; i < 40 && Vector3.Distance(PlayerCamera.position, AnswerCamera.position) > 0.3f; i++)
            {
                Vector3 target = Quaternion.Inverse(PlayerCamera.rotation) * AnswerCamera.position;
                float yaw = (float)Math.Atan2(-target.x, -target.z) * Mathf.Rad2Deg;
                float pitch = (float)Math.Atan2(target.y, -target.z) * Mathf.Rad2Deg;
                Player.Swipe(Mathf.Clamp(2 * yaw, -90, 90), Mathf.Clamp(-2 * pitch, -90, 90), 1);
            }
            Vector3 up = Quaternion.Inverse(PlayerCamera.rotation) * (AnswerCamera.rotation * Vector3.up);
            int roll = (int)Math.Round(Math.Atan2(-up.x, up.y) * Mathf.Rad2Deg);
            for (int i = 0; i < Math.Abs(roll) && State == PuzzleStateMachine.PuzzleState.Playing; i++)
            {
                Player.Key(roll > 0 ? KeyCode.A : KeyCode.D, 1);
            }
        }
    }
}
