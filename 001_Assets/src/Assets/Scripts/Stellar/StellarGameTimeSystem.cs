using System.Collections;
using UnityEngine;

    /// <summary>
    /// The flow of Unity's time: pause and frame by frame.
    /// </summary>
    public class StellarGameTimeSystem : StellarMonoBehaviour
    {
        private float defaultTimeScale = 1f;
        private bool frameByFrameActive;
        private Coroutine nextFrameRoutine;

        public void Initialize()
        {
            defaultTimeScale = Time.timeScale;
        }

        public void Pause()
        {
            Time.timeScale = 0f;
        }

        public void Unpause()
        {
            Time.timeScale = frameByFrameActive ? 0f : defaultTimeScale;
        }

        public void RestoreDefaultTime()
        {
            DisableFrameByFrame();
        }

        public bool IsFrameByFrameActive()
        {
            return frameByFrameActive;
        }

        public void EnableFrameByFrame()
        {
            frameByFrameActive = true;
            Time.timeScale = 0f;
        }

        public void DisableFrameByFrame()
        {
            frameByFrameActive = false;
            if (nextFrameRoutine != null)
            {
                StopCoroutine(nextFrameRoutine);
                nextFrameRoutine = null;
            }

            Time.timeScale = defaultTimeScale;
        }

        /// <summary>
        /// In frame by frame, lets one frame run.
        /// </summary>
        public void NextFrame()
        {
            if (!frameByFrameActive || nextFrameRoutine != null)
            {
                return;
            }

            nextFrameRoutine = StartCoroutine(NextFrameRoutine());
        }

        private IEnumerator NextFrameRoutine()
        {
            Time.timeScale = defaultTimeScale;
            yield return null;

            if (frameByFrameActive)
            {
                Time.timeScale = 0f;
            }

            nextFrameRoutine = null;
        }
    }
