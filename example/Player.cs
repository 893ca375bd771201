// Stands in for the device and the player: steps frames and delivers touches, keys and button
// clicks to the engine as a phone would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Player
    {
        public const float FrameTime = 1f / 60;

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Host.Step(FrameTime);
        }

        public static void Key(KeyCode key, int frames)
        {
            Input.SetKey(key, true);
            Frames(frames);
            Input.SetKey(key, false);
        }

        // One finger moving dx, dy pixels a frame.
        public static void Swipe(float dx, float dy, int frames)
        {
            var position = new Vector2(Screen.width / 2f, Screen.height / 2f);
            var delta = new Vector2(dx, dy);
            for (int i = 0; i < frames; i++)
            {
                position += delta;
                Input.SetTouches(new Touch { position = position, deltaPosition = delta, phase = TouchPhase.Moved });
                Host.Step(FrameTime);
            }
            Input.SetTouches();
        }

        // Two fingers moving apart by distance pixels a frame (together when negative).
        public static void Pinch(float distance, int frames)
        {
            float gap = 200;
            var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            var delta = new Vector2(distance / 2, 0);
            for (int i = 0; i < frames; i++)
            {
                gap += distance;
                Input.SetTouches(
                    new Touch { fingerId = 0, position = centre - new Vector2(gap / 2, 0), deltaPosition = delta * -1, phase = TouchPhase.Moved },
                    new Touch { fingerId = 1, position = centre + new Vector2(gap / 2, 0), deltaPosition = delta, phase = TouchPhase.Moved });
                Host.Step(FrameTime);
            }
            Input.SetTouches();
        }

        /// <summary>
        /// Clicks the named button if it is active and interactable, with every CanvasGroup above
        /// it; returns what happened.
        /// </summary>
        public static string Click(string name)
        {
            UiController ui = Object.FindObjectOfType<UiController>();
            Button button = ui?.GetComponentsInChildren<Button>(true).FirstOrDefault(b => b.name == name);
            if (button == null) return "no button " + name;
            if (!button.gameObject.activeInHierarchy) return name + " is not shown";
            for (Transform t = button.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.interactable) return name + " is not interactable";
            }
            if (!button.interactable) return name + " is not interactable";
            button.onClick.Invoke();
            return "clicked " + name;
        }

        public static string State()
        {
            LevityInitialiser game = Object.FindObjectOfType<LevityInitialiser>();
            Text ftueText = game.UiManager.uiController.ftueController.GetComponentsInChildren<Text>(true)[0];
            Transform camera = game.StateMachineManager.cameraControl.activeCamera.transform;
            Transform answer = game.AnswerCameraManager.answerCamera.answerCameraCamera.transform;
            return $"state {game.StateMachineManager.state} level {game.Profile.currentLevel} highest {game.Profile.highestLevelReached}"
                + $" part {game.ShapeManager.activePuzzleIndex} ftue \"{ftueText.text}\"\n"
                + $"camera position {camera.position} rotation {camera.rotation.eulerAngles}\n"
                + $"answer position {answer.position} rotation {answer.rotation.eulerAngles}";
        }
    }
}
