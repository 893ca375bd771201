/*
 * Runs a whole game until it reaches play and then checks the camera input. A swipe orbits the
 * player camera about the origin and leaves no drift, the D key turns the camera in place, and
 * pinches change only its distance from the origin. Matching the answer pose cannot finish the
 * level while the parts are still arriving, but solving a part sends the game to the menus at
 * level 1.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlayingTests
    {
        [Fact]
        public void SwipesKeysAndPinchesMoveTheCameraAndTheAnswerPoseCompletesOnlyOnceThePartsHaveArrived()
        {
            using var game = new Game();
            game.RunUntil(() => game.State == PuzzleStateMachine.PuzzleState.Playing);
            Vector3 start = game.PlayerCamera.position;
            Quaternion startRotation = game.PlayerCamera.rotation;

            Player.Swipe(20, 0, 1);
            Vector3 swiped = game.PlayerCamera.position;
            // The orbit is measured as the angle between the normalized start and end positions:
            // Swipe(20, 0, 1) must give 10 degrees.
            Assert.Equal(10, System.Math.Acos(Vector3.Dot(start.normalized, swiped.normalized)) * Mathf.Rad2Deg, 1);
            Player.Frames(5);
            Assert.Equal(swiped, game.PlayerCamera.position);

            Quaternion before = game.PlayerCamera.rotation;
            Player.Key(KeyCode.D, 10);
            Assert.Equal(10, Quaternion.Angle(before, game.PlayerCamera.rotation), 1);
            Assert.True(Vector3.Distance(swiped, game.PlayerCamera.position) < 0.01f);

            Player.Pinch(20, 5);
            // A pinch of 20 brings the camera to 45 from the origin, and the opposite pinch
            // returns it to 50.
            Assert.Equal(45, game.PlayerCamera.position.magnitude, 1);
            Player.Pinch(-20, 5);
            Assert.Equal(50, game.PlayerCamera.position.magnitude, 1);

            // Standing on the answer pose does nothing while the parts are still gliding in.
            Assert.False(game.levity.AnswerCameraManager.canComplete);
            game.PlayerCamera.position = game.AnswerCamera.position;
            game.PlayerCamera.rotation = game.AnswerCamera.rotation;
            Player.Frames(2);
            Assert.Equal(PuzzleStateMachine.PuzzleState.Playing, game.State);

            // The camera goes back to its start pose before the part is solved, so the change to
            // the menus cannot come from the pose.
            game.PlayerCamera.position = start;
            game.PlayerCamera.rotation = startRotation;
            game.SolvePart();
            Player.Frames(2);
            Assert.Equal(PuzzleStateMachine.PuzzleState.InMenus, game.State);
            Assert.Equal(1, game.levity.Profile.currentLevel);
        }
    }
}
