/*
 * Plays whole levels through the Game harness and checks what loading, setting up, solving and
 * finishing a level do to the shape, cameras, debris, hints, profile and saved progress.
 * Game.AtLevel starts from a saved level number and clicks through the start level, and SolvePart
 * steers the player's camera onto the answer pose. The facts then step frames with Player.Frames
 * and read private fields through Game.Field. Screen positions come from the answer camera's
 * WorldToScreenPoint, whose z is depth along its forward axis.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Compares only the pixel x and y and ignores depth, so (100, 200, 5) and (103, 204, 9)
        /// are 5 pixels apart.
        /// </summary>
        private static float ScreenGap(Vector3 a, Vector3 b) => new Vector2(a.x - b.x, a.y - b.y).magnitude;

        [Fact]
        public void LoadingPlacesTheShapeBendsItsExtrusionsAndRendersAHintPerPart()
        {
            // With play false, AtLevel returns without waiting for the Playing state.
            using var game = Game.AtLevel(4, false);
            Similarity.Shape shape = game.levity.ShapeManager.shape;
            Camera answer = game.levity.AnswerCameraManager.answerCamera.answerCameraCamera;
            Assert.Equal("Level4(Clone)", shape.name);
            Assert.True(shape.transform.position.magnitude < 0.01f);

            foreach (Transform part in shape.partList)
            {
                Assert.True(part.GetComponent<ShiftExtrusionToPerspective>().extrusionComplete);
                // Projects every vertex of the part's mesh through the part's transform into the
                // answer camera's screen space.
                Vector3[] screen = part.GetComponent<MeshFilter>().sharedMesh.vertices.Select(v => answer.WorldToScreenPoint(part.TransformPoint(v))).ToArray();
                float front = screen.Min(p => p.z);
                // Each vertex more than one unit deeper than the nearest must have a front vertex,
                // within one unit of the nearest depth, lying within half a pixel of it on screen,
                // so from the answer camera the extruded back hides exactly behind the front.
                foreach (Vector3 back in screen.Where(p => p.z > front + 1))
                {
                    Assert.Contains(screen, p => p.z < front + 1 && ScreenGap(p, back) < 0.5f);
                }
            }
            // Exactly one DepthFader must exist in the shape, tied to the player's active camera
            // and to the answer camera.
            DepthFader fader = shape.GetComponentsInChildren<DepthFader>().Single();
            Assert.Same(game.PlayerCamera, fader.activeCamera.transform);
            Assert.Same(answer, fader.answerCamera);

            HintUiController hints = game.Ui.hintUiController;
            // Level 4 has two parts, so the UI must hold two hint images and two completion
            // images.
            Assert.Equal(2, game.Ui.GetComponentsInChildren<RawImage>().Count(image => image.name == "HintImage(Clone)"));
            Assert.Equal(2, Game.Field<List<RawImage>>(hints, "completeImages").Count);
        }

        [Fact]
        public void SettingThePuzzleTurnsTheAnswerCameraShiftsTheActivePartAlongItsSightLinesAndHidesSeenDebris()
        {
            using var game = Game.AtLevel(4, false);
            // Because play was false, the game still waits in MoveAnswerCamera.
            Assert.Equal(PuzzleStateMachine.PuzzleState.MoveAnswerCamera, game.State);
            AnswerCameraController answers = game.levity.AnswerCameraManager;
            Camera answer = answers.answerCamera.answerCameraCamera;
            // The answer camera is reset to identity, and one frame later it must have been turned
            // by more than a degree, so this state sets the pose itself.
            answers.answerCamera.transform.rotation = Quaternion.identity;
            Player.Frames(1);
            Assert.True(Quaternion.Angle(Quaternion.identity, answers.answerCamera.transform.rotation) > 1);

            Transform[] parts = game.levity.ShapeManager.shape.partList.ToArray();
            // Each part's screen position and x scale are recorded before the puzzle is set, for
            // comparison once its active part has been shifted.
            Vector3[] seen = parts.Select(p => answer.WorldToScreenPoint(p.position)).ToArray();
            float[] scales = parts.Select(p => p.localScale.x).ToArray();
            Player.Frames(2);
            Assert.Equal(PuzzleStateMachine.PuzzleState.Playing, game.State);
            Assert.Equal(5, game.levity.DebrisManager.debrisList.Count);
            foreach (Transform debris in game.levity.DebrisManager.debrisList)
            {
                // interpolationTarget, read by reflection, is the pose the debris is heading for;
                // any piece the answer camera would see at that pose must already be inactive.
                PartTransform target = Game.Field<PartTransform>(debris.GetComponent<DebrisPiece>(), "interpolationTarget");
                if (answers.MeshVisible(debris.GetComponent<MeshFilter>(), target.PositionFromPartTransform(), target.rotationWhenPointingAtOrigin(), debris.localScale, true))
                {
                    Assert.False(debris.gameObject.activeSelf);
                }
            }

            game.RunUntil(() => answers.canComplete);
            // Only the parts under part0 may be active, and each must stay within a pixel of where
            // the answer camera first saw it.
            for (int i = 0; i < parts.Length; i++)
            {
                bool active = parts[i].parent.name == "part0";
                Assert.Equal(active, parts[i].gameObject.activeSelf);
                if (!active) continue;
                Vector3 now = answer.WorldToScreenPoint(parts[i].position);
                Assert.True(ScreenGap(seen[i], now) < 1, $"part {i} moved on screen by {ScreenGap(seen[i], now)}");
                // Scale must follow depth to two decimal places: a part moved from depth 8 to 12
                // along its sight line must be scaled by 1.5, keeping its size on screen.
                Assert.Equal(now.z / seen[i].z, parts[i].localScale.x / scales[i], 2);
            }
            // Waits until every debris piece is either hidden or has reached its target, leaving
            // interpolationTarget null.
            game.RunUntil(() => game.levity.DebrisManager.debrisList.All(d => !d.gameObject.activeSelf || Game.Field<PartTransform>(d.GetComponent<DebrisPiece>(), "interpolationTarget") == null));
        }

        [Fact]
        public void ATwoStageLevelMovesOnToItsSecondPartThenOpensTheMenu()
        {
            using var game = Game.AtLevel(4);
            AnswerCameraController answers = game.levity.AnswerCameraManager;
            HintUiController hints = game.Ui.hintUiController;
            // Solving the first part must stop in CheckForNextPart rather than the menus, and two
            // frames later the second part becomes active.
            game.SolvePart();
            Assert.Equal(PuzzleStateMachine.PuzzleState.CheckForNextPart, game.State);
            Player.Frames(2);
            Assert.Equal(1, game.levity.ShapeManager.activePuzzleIndex);
            List<RawImage> hintImages = Game.Field<List<RawImage>>(hints, "hintImages");
            // The finished first hint is dimmed to an alpha of 0.25, while the current one stays
            // at 1.
            Assert.Equal(new[] { 0.25f, 1f }, hintImages.Select(image => image.material.color.a));

            Player.Frames(1);
            // One frame later every debris piece must sit 500 units from the origin, measured to
            // one decimal place.
            Assert.All(game.levity.DebrisManager.debrisList, debris => Assert.Equal(500, debris.position.magnitude, 1));
            Quaternion firstPose = answers.answerCamera.transform.rotation;
            // Within two more frames the answer camera must turn to a new pose, canComplete must
            // be cleared, and only part1's parts may be shown.
            Player.Frames(2);
            Assert.True(Quaternion.Angle(firstPose, answers.answerCamera.transform.rotation) > 1);
            Assert.False(answers.canComplete);
            Assert.All(game.levity.ShapeManager.shape.partList, part => Assert.Equal(part.parent.name == "part1", part.gameObject.activeSelf));

            game.SolvePart();
            // After the second part is solved, the debris manager holds five bounds, one for each
            // of the five debris pieces.
            Assert.Equal(5, Game.Field<List<Bounds>>(game.levity.DebrisManager, "debrisBoundList").Count);
            Player.Frames(2);
            Assert.Equal(PuzzleStateMachine.PuzzleState.InMenus, game.State);
            Assert.True(Game.Field<CanvasGroup>(game.Ui, "menuCanvas").interactable);
            // Single makes sure the two-part level sends one levelComplete event in all, carrying
            // level 4.
            Assert.Equal(4, UnityEngine.Analytics.Analytics.sentEvents.Single(e => e.name == "levelComplete").data["level"]);
        }

        [Fact]
        public void CompletingALevelMarksItAdvancesTellsAnalyticsAndTheUiAndTheButtonStartsTheNext()
        {
            using var game = Game.AtLevel(1);
            DataStorageLevel level = game.levity.LevelManager.GetCurrentLevel();
            // On level 1 the canvas read through ftueCanvasAlphaTarget is aimed at alpha 1, and
            // completing the level must set that target to 0.
            Assert.Equal(1f, Game.Field<float>(game.Ui, "ftueCanvasAlphaTarget"));
            RawImage hint = Game.Field<List<RawImage>>(game.Ui.hintUiController, "hintImages")[0];
            game.SolvePart();
            Player.Frames(2);
            Assert.True(level.completed);
            Assert.Equal(2, game.levity.Profile.currentLevel);
            Assert.Equal(2, game.levity.Profile.highestLevelReached);
            var sent = UnityEngine.Analytics.Analytics.sentEvents.Single(e => e.name == "levelComplete");
            Assert.Equal(1, sent.data["level"]);
            Assert.Equal(0f, Game.Field<float>(game.Ui, "ftueCanvasAlphaTarget"));
            RawImage complete = Game.Field<List<RawImage>>(game.Ui.hintUiController, "completeImages")[0];
            Assert.True(complete.gameObject.activeSelf);
            // The hint image, its texture and its material must all compare equal to null after
            // completion, so the hint is gone rather than hidden.
            Assert.True(hint == null && hint.texture == null && hint.material == null);

            Assert.Equal("clicked NextLevelButton", Player.Click("NextLevelButton"));
            // The click hides the completion image at once; the next level, Level2, loads only on
            // the following frame.
            Assert.False(complete.gameObject.activeSelf);
            Player.Frames(1);
            Assert.Equal("Level2(Clone)", game.levity.ShapeManager.shape.name);
            // The completion image and its texture must compare equal to null too, and its
            // material must no longer hold an _AlphaTex texture.
            Assert.True(complete == null && complete.texture == null && complete.material.GetTexture("_AlphaTex") == null);
        }

        [Fact]
        public void ProgressIsSavedTheStartLevelLeadsBackToItAndTheHighestLevelOnlyRises()
        {
            using var game = new Game(() => PlayerPrefs.SetInt("currentLevel", 3));
            Player.Frames(1);
            // A saved level of 3 still opens on the start level 0 first.
            Assert.Equal(0, game.levity.Profile.currentLevel);
            game.SolvePart();
            Player.Frames(2);
            // Solving the start level leads back to the saved level 3, which stays stored under
            // currentLevel.
            Assert.Equal(3, game.levity.Profile.currentLevel);
            Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));

            // Taps within one frame step back past level 1 onto the start level, which still leads
            // on to a level above it.
            Player.Click("NextLevelButton");
            game.RunUntil(() => game.State == PuzzleStateMachine.PuzzleState.Playing);
            Player.Click("PauseButton");
            for (int i = 0; i < 3; i++) Player.Click("PausePreviousButton");
            Player.Click("PauseCloseButton");
            Assert.Equal(0, game.levity.Profile.currentLevel);
            game.SolvePart();
            Player.Frames(2);
            Assert.Equal(1, game.levity.Profile.currentLevel);

            Profile profile = game.levity.Profile;
            // The setter ignores a lower value: 4 and then 2 leaves 4.
            profile.highestLevelReached = 4;
            profile.highestLevelReached = 2;
            Assert.Equal(4, profile.highestLevelReached);
            // A level number with no level behind it, here 42, comes back as 0 from both the level
            // manager and the profile.
            profile.currentLevel = 42;
            Assert.Equal(0, game.levity.LevelManager.GetCurrentLevel().levelId);
            Assert.Equal(0, profile.currentLevel);
        }

        [Fact]
        public void AMissingLevelPrefabFallsBackToTheStartLevel()
        {
            using var game = new Game();
            // Level 1's prefab is renamed to a name with no prefab behind it; solving the start
            // level leads there, so the start level loads again and the profile goes back to 0.
            game.levity.DataManager.levelList[1].prefabName = "Missing";
            game.SolvePart();
            Player.Click("NextLevelButton");
            Player.Frames(1);
            Assert.Equal("Level0(Clone)", game.levity.ShapeManager.shape.name);
            Assert.Equal(0, game.levity.Profile.currentLevel);
        }
    }
}
