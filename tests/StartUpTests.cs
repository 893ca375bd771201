/*
 * Builds a game and checks the wiring at start-up. It checks the order of the manager objects
 * under the root, the UI clone parented under the UI manager, the cross-references between the
 * managers and the cloned objects, and an answer camera with an initialiser. The state machine
 * starts in LoadingShape and reaches MoveAnswerCamera one frame later, with a shape loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartUpTests
    {
        [Fact]
        public void StartAcquiresManagersInOrderClonesUiAndCamerasAndRunsTheStateMachine()
        {
            using var game = new Game();
            string[] managers = Enumerable.Range(0, game.levity.transform.childCount).Select(i => game.levity.transform.GetChild(i).name).ToArray();
            // The manager objects must appear in exactly this order as children of the root.
            Assert.Equal(new[] { "AnalyticsManager", "LevelManager", "DataManager", "DebrisGenerator", "ShapeController", "AnswerCameraController", "PuzzleStateMachine", "LevityUiManager", "Profile" }, managers);
            Assert.Same(game.levity.UiManager.transform, game.Ui.transform.parent);
            Assert.Same(game.levity.StateMachineManager, game.levity.StateMachineManager.cameraControl.Manager);
            Assert.Same(game.levity.UiManager, game.Ui.Manager);
            Assert.NotNull(game.levity.AnswerCameraManager.answerCamera.Initialiser);
            Assert.Equal(PuzzleStateMachine.PuzzleState.LoadingShape, game.State);

            // One frame is enough to load the shape and move the state machine on.
            Example.Player.Frames(1);
            Assert.Equal(PuzzleStateMachine.PuzzleState.MoveAnswerCamera, game.State);
            Assert.NotNull(game.levity.ShapeManager.shape);
        }
    }
}
